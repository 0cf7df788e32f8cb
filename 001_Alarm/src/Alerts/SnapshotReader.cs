/*
 * Captures an EewInfo's version and its two report references, the reports read with
 * Volatile.Read, so later reads work on a fixed pair of objects.
 */
using System;

namespace Alerts
{
    public class SnapshotReader
    {
        public EarthquakeReport Primary = null;
        public EarthquakeReport2 Secondary = null;
        public int Version = 0;

        public SnapshotReader(EewInfo info)
        {
            Version = info.Version;
            Primary = System.Threading.Volatile.Read(ref info.PrimaryReport);
            Secondary = System.Threading.Volatile.Read(ref info.SecondaryReport);
        }

        /// <summary>
        /// Acts on the captured report object itself, the one the EewInfo held, so setting it
        /// changes Acknowledged there too; with no primary report it returns false and ignores
        /// writes.
        /// </summary>
        public bool IsMarked
        {
            get { if (Primary != null) { return Primary.Acknowledged; } else { return false; } }
            set { if (Primary != null) { Primary.Acknowledged = value; } }
        }
    }
}
