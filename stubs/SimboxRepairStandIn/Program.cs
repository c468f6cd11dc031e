// Stand-in for the installer's hardware-id repair tool (tools\simbox_repair.exe, not in the repository), which
// 023 LicenseManager starts with a SimStore device name and which the installer runs once per device. Like the
// tool, it creates (or repairs) the device's hardware id files from this machine's hardware through
// SimboxClient's own Licensing.repairHardwareId. A hardware id identifies the machine; it grants no licence.
// Usage: simbox_repair.exe <device, e.g. SimSW>
using System;
using Simbox.Client;

namespace SimboxRepairStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: simbox_repair.exe <device>");
                return 2;
            }
            var licensing = new Licensing(args[0]);
            bool ok = licensing.repairHardwareId();
            Console.WriteLine(ok ? "Hardware id of " + args[0] + " is valid." : "Hardware id of " + args[0] + " could not be written: " + licensing.getLastError());
            return ok ? 0 : 1;
        }
    }
}
