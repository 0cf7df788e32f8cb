// Stand-in for SlimDX.DirectSound (the DirectSound output-device list that the EEW alarm's settings screen shows).
// Lists the primary sound driver first, as DirectSound does, then each sound card this machine reports in /proc/asound/cards.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace SlimDX.DirectSound
{
    public class DeviceInformation
    {
        public string Description { get; set; }
        public Guid DriverGuid { get; set; }
    }

    public static class DirectSound
    {
        public static string CardList = "/proc/asound/cards";

        public static List<DeviceInformation> GetDevices()
        {
            var devices = new List<DeviceInformation> { new DeviceInformation { Description = "Primary Sound Driver", DriverGuid = Guid.Empty } };
            if (!File.Exists(CardList)) return devices;
            foreach (string line in File.ReadAllLines(CardList))
            {
                Match card = Regex.Match(line, @"^\s*\d+\s+\[(\S+)\s*\]:\s*(?:.*? - )?(.+)$");
                if (!card.Success) continue;
                using (MD5 md5 = MD5.Create())
                {
                    devices.Add(new DeviceInformation { Description = card.Groups[2].Value.Trim(), DriverGuid = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(card.Groups[1].Value))) });
                }
            }
            return devices;
        }
    }
}
