// Stand-in for DotNetChainInstaller.DotNetChainInstallerManaged, the wrapper that runs a .NET framework chain
// installer and reports its progress (outside code, not available here). Only the members 006 UpdateService
// calls: Launch(path) runs the installer file to its end and the static progress tells 0..255 (the range
// ControlDotNetInstaller.startInstall reports), or -1 when the
// installer could not be started or ended with an error. On Windows the file is started itself; elsewhere
// it is run by /bin/sh, so a test can hand in a small script as the installer.
using System;
using System.Diagnostics;
using System.IO;

namespace DotNetChainInstaller
{
    public class DotNetChainInstallerManaged
    {
        public static int progress;

        public void Launch(string installerPath)
        {
            progress = 0;
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                if (Path.DirectorySeparatorChar == '\\')
                {
                    psi.FileName = installerPath;
                    psi.Arguments = "/q /norestart";
                }
                else
                {
                    psi.FileName = "/bin/sh";
                    psi.Arguments = "\"" + installerPath + "\"";
                }
                psi.UseShellExecute = false;
                using (Process p = Process.Start(psi))
                {
                    progress = byte.MaxValue / 2;
                    p.WaitForExit();
                    progress = (p.ExitCode == 0 || p.ExitCode == 3010) ? byte.MaxValue : -1;
                }
            }
            catch (Exception)
            {
                progress = -1;
            }
        }
    }
}
