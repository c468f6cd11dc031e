using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Updater
{
    static class Program
    {
        /// <summary>
        /// "/runinstallationprocedure=&lt;file&gt;" [isdetached] runs an installation procedure, anything else checks for updates
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Only the first matching argument is acted on, because the branch returns.
            foreach (string arg in args)
            {
                if (arg.StartsWith("/runinstallationprocedure=", StringComparison.InvariantCultureIgnoreCase))
                {
                    string error;
                    int ret;
                    try
                    {
                        UnifiedTools_CS.InstallationProcedure procedure;
                        XmlSerializer xmlSer = new XmlSerializer(typeof(UnifiedTools_CS.InstallationProcedure));
                        // Everything after the '=' is the path, e.g.
                        // '/runinstallationprocedure=C:\p.xml' opens 'C:\p.xml'.
                        using (FileStream fs = File.OpenRead(arg.Substring("/runinstallationprocedure=".Length)))
                        {
                            procedure = (UnifiedTools_CS.InstallationProcedure)xmlSer.Deserialize(fs);
                        }
                        // 'isdetached' must be a separate argument that matches exactly, case
                        // included.
                        ret = InstallationProcedureRunner.RunInstallationProcedure(procedure, out error, args.Contains("isdetached"));
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "Installation procedure failed");
                        ret = -1;
                        error = ex.ToString();
                    }

                    // Read by the calling process when the return code is an error
                    File.WriteAllText(Path.Combine(Path.GetTempPath(), "installproc.error.txt"), error ?? "");
                    return ret;
                }
            }

            try
            {
                Application.Run(new MainForm());
            }
            catch (ObjectDisposedException)
            {
                // Mono: MainForm_Load closed the form itself (the installPath= hand-over)
            }
            return 0;
        }
    }
}
