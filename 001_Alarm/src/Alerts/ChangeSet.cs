/*
 * Records which parts of an earthquake warning changed between two EewInfo instances, as six flags
 * that HasChanges combines. Compare reads both sides through a SourceSelector and sets each flag
 * from presence and value differences. Its list checks also look at length and order. A set can be
 * seeded from an earlier one, and Accumulate ORs in update flags carried by an EewInfo, so changes
 * can be gathered over several updates.
 */
namespace Alerts
{
    public class ChangeSet
    {
        /// <summary>
        /// True when any one of the six flags is set, so a default-constructed ChangeSet reports
        /// false.
        /// </summary>
        public bool HasChanges
        {
            get { return TypeChanged || KeyChanged || ValueChanged || AttributeChanged || ChildrenChanged || ItemsChanged; }
        }

        public bool TypeChanged = false;
        public bool KeyChanged = false;
        public bool ValueChanged = false;
        public bool AttributeChanged = false;
        public bool ChildrenChanged = false;
        public bool ItemsChanged = false;

        public ChangeSet()
        {

        }

        /// <summary>
        /// Copies the flags of previous, when given, before comparing, so earlier detections are
        /// carried into this set; a null previous behaves like the two-argument constructor.
        /// </summary>
        public ChangeSet(ChangeSet previous, EewInfo oldInfo, EewInfo newInfo)
        {
            if (previous != null)
            {
                TypeChanged |= previous.TypeChanged;
                KeyChanged |= previous.KeyChanged;
                ValueChanged |= previous.ValueChanged;
                AttributeChanged |= previous.AttributeChanged;
                ChildrenChanged |= previous.ChildrenChanged;
                ItemsChanged |= previous.ItemsChanged;
            }
            Compare(oldInfo, newInfo);
        }

        public ChangeSet(EewInfo oldInfo, EewInfo newInfo)
        {
            Compare(oldInfo, newInfo);
        }

        public void Compare(EewInfo oldInfo, EewInfo newInfo)
        {
            // With either side null no flag is touched, so the set stays all false or keeps what
            // it was seeded with.
            if (oldInfo == null || newInfo == null)
            {

            }
            else
            {
                SourceSelector oldSelector = new SourceSelector(oldInfo);
                SourceSelector newSelector = new SourceSelector(newInfo);

                // For type, key and attribute, a field present on only one side counts as a
                // change; present on both, the read values are compared with !=; absent on both,
                // the flag is left as it was.
                if (EewInfo.HasType(oldSelector) != EewInfo.HasType(newSelector)) TypeChanged = true;
                else if (EewInfo.HasType(oldSelector) && EewInfo.HasType(newSelector)) TypeChanged = (EewInfo.ReadType(oldSelector) != EewInfo.ReadType(newSelector));

                if (EewInfo.HasKey(oldSelector) != EewInfo.HasKey(newSelector)) KeyChanged = true;
                else if (EewInfo.HasKey(oldSelector) && EewInfo.HasKey(newSelector)) KeyChanged = (EewInfo.ReadKey(oldSelector) != EewInfo.ReadKey(newSelector));

                // Presence is checked through the selectors, but the values themselves are
                // compared on the EewInfo objects directly.
                if (EewInfo.HasValue(oldSelector) != EewInfo.HasValue(newSelector)) ValueChanged = true;
                else if (EewInfo.HasValue(oldSelector) && EewInfo.HasValue(newSelector)) ValueChanged = (oldInfo.Value != newInfo.Value);

                if (EewInfo.HasAttribute(oldSelector) != EewInfo.HasAttribute(newSelector)) AttributeChanged = true;
                else if (EewInfo.HasAttribute(oldSelector) && EewInfo.HasAttribute(newSelector)) AttributeChanged = (EewInfo.ReadAttribute(oldSelector) != EewInfo.ReadAttribute(newSelector));

                // Items are compared one by one only when both lists are non-null and the same
                // length; a null on either side, including both, or a different count sets
                // ChildrenChanged.
                if ((EewInfo.ReadAreaIntensities(oldSelector) != null) && (EewInfo.ReadAreaIntensities(newSelector) != null) && (EewInfo.ReadAreaIntensities(oldSelector).Count == EewInfo.ReadAreaIntensities(newSelector).Count))
                {
                    ChildrenChanged = false;

                    System.Collections.ArrayList oldAreas = EewInfo.ReadAreaIntensities(oldSelector);
                    System.Collections.ArrayList newAreas = EewInfo.ReadAreaIntensities(newSelector);
                    for (int index = 0; index < oldInfo.AreaIntensities.Count; index++)
                    {
                        EarthquakeReport.AreaIntensity oldArea = (EarthquakeReport.AreaIntensity)oldAreas[index];
                        EarthquakeReport.AreaIntensity newArea = (EarthquakeReport.AreaIntensity)newAreas[index];
                        // Comparison is by index, so order matters: [A:3, B:4] against [B:4, A:3]
                        // stops at index 0 with ChildrenChanged true.
                        if (oldArea.AreaCode != newArea.AreaCode || oldArea.IntensityLevel != newArea.IntensityLevel)
                        {
                            ChildrenChanged = true;
                            break;
                        }
                    }
                }
                else ChildrenChanged = true;

                if ((EewInfo.ReadWarnAreas(oldSelector) != null) && (EewInfo.ReadWarnAreas(newSelector) != null) && (EewInfo.ReadWarnAreas(oldSelector).Count == EewInfo.ReadWarnAreas(newSelector).Count))
                {
                    ItemsChanged = false;

                    System.Collections.ArrayList oldWarnAreas = EewInfo.ReadWarnAreas(oldSelector);
                    System.Collections.ArrayList newWarnAreas = EewInfo.ReadWarnAreas(newSelector);
                    for (int index = 0; index < oldInfo.WarnAreas.Count; index++)
                    {
                        EarthquakeReport2.WarnAreaCode oldWarnArea = (EarthquakeReport2.WarnAreaCode)oldWarnAreas[index];
                        EarthquakeReport2.WarnAreaCode newWarnArea = (EarthquakeReport2.WarnAreaCode)newWarnAreas[index];
                        // Warning areas match on AreaCode alone, with the same null, length and
                        // order rules as the intensity lists.
                        if (oldWarnArea.AreaCode != newWarnArea.AreaCode)
                        {
                            ItemsChanged = true;
                            break;
                        }
                    }
                }
                else ItemsChanged = true;
            }
        }

        /// <summary>
        /// Only ORs, so a flag once set is never cleared here, and ItemsChanged is not touched.
        /// </summary>
        public void Accumulate(EewInfo info)
        {
            TypeChanged |= info.TypeUpdated;
            KeyChanged |= info.KeyUpdated;
            ValueChanged |= info.ValueUpdated;
            AttributeChanged |= info.AttributeUpdated;
            ChildrenChanged |= info.ChildrenUpdated;
        }
    }
}
