using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace Simbox.Client
{
    /// <summary>
    /// Reads the hardware values of the profile in Licensing.Hardware from what this machine offers
    /// under Mono on Linux (/proc, /sys and the network interfaces). A value that cannot be read is
    /// left out, so the profile stays the same from one run to the next.
    /// </summary>
    static class HardwareValues
    {
        static string ReadFirstLine(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    using (var r = new StreamReader(path))
                    {
                        var line = r.ReadLine();
                        return line == null ? null : line.Trim();
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        static string ProcValue(string path, string name)
        {
            if (!File.Exists(path))
                return null;
            foreach (var line in File.ReadLines(path))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim() == name)
                    return line.Substring(colon + 1).Trim();
            }
            return null;
        }

        public static string getCpuId()
        {
            var parts = new[] { "vendor_id", "cpu family", "model", "stepping" }
                .Select(n => ProcValue("/proc/cpuinfo", n)).Where(v => v != null).ToArray();
            if (parts.Length == 0)
                return Environment.ProcessorCount.ToString();
            return string.Join("-", parts);
        }

        public static string getMemory()
        {
            // "MemTotal: 16318476 kB" gives "16318476 kB".
            return ProcValue("/proc/meminfo", "MemTotal");
        }

        public static string[] getMacAddress()
        {
            var list = new List<string>();
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                var mac = nic.GetPhysicalAddress().ToString();
                if (mac.Length > 0 && mac.Trim('0').Length > 0 && !list.Contains(mac))
                    list.Add(mac);
            }
            return list.ToArray();
        }

        /// <summary>
        /// The device and file system type that hold the root directory.
        /// </summary>
        public static string getSystemDrive()
        {
            if (File.Exists("/proc/mounts"))
            {
                foreach (var line in File.ReadLines("/proc/mounts"))
                {
                    var f = line.Split(' ');
                    if (f.Length > 2 && f[1] == "/")
                        return f[0] + " " + f[2];
                }
            }
            return Path.GetPathRoot(Environment.SystemDirectory);
        }

        /// <summary>
        /// The PCI devices of class pciClass (two hex digits, e.g. "03" display, "01" storage) whose
        /// subclass is one of subClasses (any subclass when the list is empty), as
        /// "PCI\VEN_xxxx&amp;DEV_yyyy". Without a PCI class (optical drives) the models of the sr block
        /// devices are returned. deviceClassGuid names the Windows setup class the values stand for.
        /// </summary>
        public static string[] getHardwareId(string deviceClassGuid, string pciClass, string[] subClasses)
        {
            var list = new List<string>();
            if (pciClass == null)
            {
                if (Directory.Exists("/sys/class/block"))
                {
                    foreach (var dir in Directory.GetDirectories("/sys/class/block", "sr*"))
                    {
                        var model = ReadFirstLine(Path.Combine(dir, "device/model"));
                        if (!string.IsNullOrEmpty(model))
                            list.Add(model);
                    }
                }
                return list.ToArray();
            }
            if (!Directory.Exists("/sys/bus/pci/devices"))
                return list.ToArray();
            foreach (var dir in Directory.GetDirectories("/sys/bus/pci/devices"))
            {
                // "0x030000": class 03, subclass 00.
                var cls = ReadFirstLine(Path.Combine(dir, "class"));
                if (cls == null || cls.Length < 6)
                    continue;
                var c = cls.Substring(2, 2);
                var s = cls.Substring(4, 2);
                if (!c.Equals(pciClass, StringComparison.OrdinalIgnoreCase))
                    continue;
                if (subClasses.Length > 0 && !subClasses.Any(x => x.Equals(s, StringComparison.OrdinalIgnoreCase)))
                    continue;
                var vendor = ReadFirstLine(Path.Combine(dir, "vendor"));
                var device = ReadFirstLine(Path.Combine(dir, "device"));
                if (vendor != null && device != null)
                    list.Add(("PCI\\VEN_" + vendor.Replace("0x", "") + "&DEV_" + device.Replace("0x", "")).ToUpperInvariant());
            }
            return list.ToArray();
        }

        public static string[] getMotherboardIds()
        {
            var list = new List<string>();
            foreach (var name in new[] { "board_vendor", "board_name", "board_serial" })
            {
                var v = ReadFirstLine("/sys/class/dmi/id/" + name);
                if (!string.IsNullOrEmpty(v))
                    list.Add(v);
            }
            return list.ToArray();
        }

        /// <summary>
        /// The system UUID from the firmware, else the machine id of the installation, else "".
        /// </summary>
        public static string getUuid()
        {
            var uuid = ReadFirstLine("/sys/class/dmi/id/product_uuid");
            if (!string.IsNullOrEmpty(uuid))
                return uuid;
            var machineId = ReadFirstLine("/etc/machine-id");
            Guid g;
            if (machineId != null && Guid.TryParse(machineId, out g))
                return g.ToString();
            return "";
        }
    }
}
