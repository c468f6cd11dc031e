using System;
using System.Diagnostics;
using System.Reflection;

/// <summary>
/// Runs one of Scenarios' network scenarios in a fresh network namespace of its own: lo plus a
/// veth pair whose two ends both stay inside it (Mono reports lo as not "Up", and the code uses
/// only cards that are up), so no traffic reaches the machine's real interfaces.
/// </summary>
static class Netns
{
    static string Exec(string aFile, string aArgs, int aTimeoutMs, out int aExitCode)
    {
        ProcessStartInfo lInfo = new ProcessStartInfo(aFile, aArgs) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using (Process lProcess = Process.Start(lInfo))
        {
            var lErr = lProcess.StandardError.ReadToEndAsync();
            var lOut = lProcess.StandardOutput.ReadToEndAsync();
            if (!lProcess.WaitForExit(aTimeoutMs))
            {
                lProcess.Kill();
            }
            lProcess.WaitForExit();
            aExitCode = lProcess.ExitCode;
            return lOut.Result + lErr.Result;
        }
    }

    public static string Run(string aScenario, out int aExitCode)
    {
        string lNs = "ndl" + Guid.NewGuid().ToString("N").Substring(0, 8);
        int lRc;
        Exec("ip", "netns add " + lNs, 10000, out lRc);
        try
        {
            Exec("ip", "-n " + lNs + " link set lo up", 10000, out lRc);
            Exec("ip", "-n " + lNs + " link add va type veth peer name vb", 10000, out lRc);
            Exec("ip", "-n " + lNs + " addr add 10.77.0.1/24 dev va", 10000, out lRc);
            Exec("ip", "-n " + lNs + " link set va up", 10000, out lRc);
            Exec("ip", "-n " + lNs + " link set vb up", 10000, out lRc);
            Exec("ip", "-n " + lNs + " route add default dev va", 10000, out lRc);
            string lExe = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            return Exec("ip", "netns exec " + lNs + " mono " + lExe + " " + aScenario, 60000, out aExitCode);
        }
        finally
        {
            Exec("ip", "netns del " + lNs, 10000, out lRc);
        }
    }
}
