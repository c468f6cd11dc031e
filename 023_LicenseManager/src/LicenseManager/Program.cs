#region

using System;
using System.Diagnostics;
using System.Windows.Forms;
using NetLicenses;
using SapsCommonResources;
using Simbox.Client;

#endregion

namespace LicenseManager
{
    /// <summary>
    /// Arguments: "product=&lt;code&gt;" and "lang=&lt;culture&gt;" (from the launcher), "-mergeonly" (merge the
    /// packages queued by the installer and exit), "-hasPackage &lt;package&gt;" (exit code 0 when the package
    /// is licensed on this computer, 1 when not, 2 for an unknown package name; no window).
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The SimStore device whose hardware id the licences are bound to.
        /// </summary>
        private const string SimStoreDevice = "SimSW";
        private const double SimStoreDeviceVersion = 1.0;

        private static void Log(string s)
        {
            Trace.Write(s);
        }

        [STAThread]
        static int Main(string[] args)
        {
            string product = "";
            string hasPackage = null;
            bool mergeOnly = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].StartsWith("product=", StringComparison.OrdinalIgnoreCase))
                    product = args[i].Substring("product=".Length).Trim();
                else if (args[i].Equals("-mergeonly", StringComparison.OrdinalIgnoreCase))
                    mergeOnly = true;
                else if (args[i].Equals("-hasPackage", StringComparison.OrdinalIgnoreCase))
                    hasPackage = i + 1 < args.Length ? args[++i] : "";
            }
            Translator.setCultureInfoFromStartArgs(args);

            if (hasPackage != null)
                return HasPackage(hasPackage);

            if (!mergeOnly)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }

            Licenses.init(SimStoreDevice, SimStoreDeviceVersion, Log);
            Licenses licenses = Licenses.get();

            if (mergeOnly)
            {
                licenses.load();
                if (licenses.needNewPackagesMerge())
                    licenses.newPackagesMerge();
                return 0;
            }

            var form = new LicenseManagerForm(licenses);
            if (product != "")
                form.Text += " - " + licenses.productToString(product);
            Application.Run(form);
            return 0;
        }

        /// <summary>
        /// Answers from the licence store without any window. Without a hardware id for the device no
        /// licence can be valid, so the answer is "not licensed".
        /// </summary>
        public static int HasPackage(string packageName)
        {
            Package package;
            if (!Enum.TryParse(packageName, true, out package))
                return 2;
            if (!SimboxManager.HasDeviceId(SimStoreDevice))
                return 1;
            Licenses.init(SimStoreDevice, SimStoreDeviceVersion, Log);
            Licenses licenses = Licenses.get();
            licenses.load();
            return Array.IndexOf(licenses.acquirablePackages(), package) >= 0 ? 0 : 1;
        }
    }
}
