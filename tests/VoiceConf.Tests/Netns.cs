using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

/// <summary>
/// Starts engines (Engine.Main) in network namespaces the test makes itself: each has lo and one end
/// of a veth pair (10.77.0.1 / 10.77.0.2); the pair links the two namespaces and nothing else, so no
/// traffic reaches the machine's real interfaces. Each engine also gets a UTS namespace of its own
/// (its own host name), a fresh HOME (Mono's registry) and a folder of virtual sound devices.
/// </summary>
sealed class Netns : IDisposable
{
    private readonly string mA = "vct" + Guid.NewGuid().ToString("N").Substring(0, 8);
    private readonly string mB = "vct" + Guid.NewGuid().ToString("N").Substring(0, 8);
    public readonly string Root = Path.Combine(Path.GetTempPath(), "vctest" + Guid.NewGuid().ToString("N"));

    public Netns()
    {
        Ip("netns add " + mA);
        Ip("netns add " + mB);
        Ip("-n " + mA + " link set lo up");
        Ip("-n " + mB + " link set lo up");
        Ip("-n " + mA + " link add va type veth peer name vb netns " + mB);
        Ip("-n " + mA + " addr add 10.77.0.1/24 dev va");
        Ip("-n " + mB + " addr add 10.77.0.2/24 dev vb");
        Ip("-n " + mA + " link set va up");
        Ip("-n " + mB + " link set vb up");
        Ip("-n " + mA + " route add default dev va");
        Ip("-n " + mB + " route add default dev vb");
    }

    private static void Ip(string aArgs)
    {
        using (Process lProcess = Process.Start(new ProcessStartInfo("ip", aArgs) { UseShellExecute = false, RedirectStandardError = true }))
        {
            lProcess.StandardError.ReadToEnd();
            lProcess.WaitForExit();
        }
    }

    /// <summary>
    /// The audio folder of engine "name" (its virtual devices' WAV files).
    /// </summary>
    public string Audio(string aName)
    {
        string lFolder = Path.Combine(Root, aName, "audio");
        Directory.CreateDirectory(lFolder);
        return lFolder;
    }

    /// <summary>
    /// Starts engine "name" in namespace A (first) or B; returns the running process.
    /// </summary>
    public Process Start(bool aFirst, string aName, string aArgs, StringBuilder aOutput)
    {
        string lHome = Path.Combine(Root, aName, "home");
        Directory.CreateDirectory(lHome);
        ProcessStartInfo lInfo = new ProcessStartInfo("ip", "netns exec " + (aFirst ? mA : mB) + " unshare --uts mono "
            + new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath + " " + aArgs)
        { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        lInfo.EnvironmentVariables["HOME"] = lHome;
        lInfo.EnvironmentVariables["VIRTUAL_AUDIO_DIR"] = Audio(aName);
        lInfo.EnvironmentVariables["ENGINE_HOSTNAME"] = aName;
        Process lProcess = Process.Start(lInfo);
        lProcess.OutputDataReceived += (s, e) => { if (e.Data != null) lock (aOutput) aOutput.AppendLine(e.Data); };
        lProcess.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (aOutput) aOutput.AppendLine(e.Data); };
        lProcess.BeginOutputReadLine();
        lProcess.BeginErrorReadLine();
        return lProcess;
    }

    public static void Finish(Process aProcess, int aTimeoutMs)
    {
        if (!aProcess.WaitForExit(aTimeoutMs)) aProcess.Kill();
        aProcess.WaitForExit();
    }

    /// <summary>
    /// A 16 kHz mono 16-bit WAV of a 440 Hz tone.
    /// </summary>
    public static void WriteTone(string aPath, int aSeconds)
    {
        using (BinaryWriter lWriter = new BinaryWriter(File.Create(aPath)))
        {
            int lBytes = 16000 * 2 * aSeconds;
            lWriter.Write(Encoding.ASCII.GetBytes("RIFF")); lWriter.Write(36 + lBytes);
            lWriter.Write(Encoding.ASCII.GetBytes("WAVEfmt ")); lWriter.Write(16); lWriter.Write((short)1); lWriter.Write((short)1);
            lWriter.Write(16000); lWriter.Write(32000); lWriter.Write((short)2); lWriter.Write((short)16);
            lWriter.Write(Encoding.ASCII.GetBytes("data")); lWriter.Write(lBytes);
            for (int i = 0; i < lBytes / 2; i++) lWriter.Write((short)(8000 * Math.Sin(2 * Math.PI * 440 * i / 16000)));
        }
    }

    public void Dispose()
    {
        Ip("netns del " + mA);
        Ip("netns del " + mB);
        try { Directory.Delete(Root, true); } catch (IOException) { }
    }
}
