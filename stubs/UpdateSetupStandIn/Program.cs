// Stands in for a product's setup program (the file 001_Updater downloads from the update site and runs).
// Like a real setup it carries its payload inside itself: a last line "SETUP:<regMain>|<version>" appended to the exe
// by whoever publishes it. Running it "installs" that version: it writes the Version value under HKLM\<regMain>,
// where the updater reads the installed version from, and logs the run to setup.log beside itself.
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace UpdateSetupStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string self = typeof(Program).Assembly.Location;
            string text = Encoding.ASCII.GetString(File.ReadAllBytes(self));
            int idx = text.LastIndexOf("SETUP:", StringComparison.Ordinal);
            if (idx < 0)
            {
                Console.Error.WriteLine("No payload in " + self);
                return 1;
            }
            string[] payload = text.Substring(idx + "SETUP:".Length).Trim().Split('|');
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(payload[0]))
            {
                key.SetValue("Version", payload[1]);
            }
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(self), "setup.log"),
                "Installed " + payload[1] + " under " + payload[0] + Environment.NewLine);
            return 0;
        }
    }
}
