using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using MyVoiceConfTest;

/// <summary>
/// One VoiceConferenceApplication.exe run by mono in a network namespace of its own, with its own
/// host name, pipe names, HOME (registry, settings) and virtual sound folder. The namespace has lo and a
/// veth pair (Mono reports lo as not "Up", and NetDataLib uses only cards that are up); a station
/// made with a peer shares one veth pair with it, one end in each namespace. The stations' traffic
/// stays in these namespaces. The test talks to a station through its control pipes (Unix sockets).
/// </summary>
public sealed class Station : IDisposable
{
    public readonly string Dir, Ns, Ip, Name;
    public Process Process;
    public MessagePipe FilePipe, LivePipe;
    readonly BlockingCollection<PipeMessagePacket> mFileIn = new BlockingCollection<PipeMessagePacket>();
    public readonly BlockingCollection<PipeMessagePacket> LiveIn = new BlockingCollection<PipeMessagePacket>();
    readonly StringBuilder mOutput = new StringBuilder();

    public static string Exec(string aArgs)
    {
        ProcessStartInfo lInfo = new ProcessStartInfo("ip", aArgs) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using (Process lProcess = Process.Start(lInfo))
        {
            string lOut = lProcess.StandardOutput.ReadToEnd() + lProcess.StandardError.ReadToEnd();
            lProcess.WaitForExit();
            return lOut;
        }
    }

    /// <summary>
    /// Makes the namespace and a copy of the program whose config says aIp (InterfaceIP); aName is its host
    /// name. The config keeps the mDNS stand-in on lo (MDNSInterface), so stations find each other through
    /// the IA setup's address only (mDNS data racing it made the link come up only now and then).
    /// aPeer is a station whose namespace gets the other end of this one's veth pair.
    /// </summary>
    public Station(string aName, string aIp, Station aPeer = null)
    {
        Ip = aIp;
        Name = aName;
        Ns = "vca" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Dir = Path.Combine(Path.GetTempPath(), Ns);
        Directory.CreateDirectory(Path.Combine(Dir, "audio"));
        Directory.CreateDirectory(Path.Combine(Dir, "home"));
        string lBin = Path.GetDirectoryName(new Uri(typeof(MessagePipe).Assembly.CodeBase).LocalPath);
        foreach (string lFile in Directory.GetFiles(lBin))
            File.Copy(lFile, Path.Combine(Dir, Path.GetFileName(lFile)));
        string lConfig = Path.Combine(Dir, "VoiceConferenceApplication.exe.config");
        File.WriteAllText(lConfig, File.ReadAllText(lConfig)
            .Replace("key=\"InterfaceIP\" value=\"127.0.0.1\"", "key=\"InterfaceIP\" value=\"" + aIp + "\""));

        Exec("netns add " + Ns);
        Exec("-n " + Ns + " link set lo up");
        if (aPeer == null)
        {
            Exec("-n " + Ns + " link add va type veth peer name vb");
            Exec("-n " + Ns + " link set vb up");
        }
        else
        {
            // The peer's own pair is replaced by one that joins the two namespaces.
            Exec("-n " + aPeer.Ns + " link del va");
            Exec("-n " + aPeer.Ns + " link add va type veth peer name vb netns " + Ns);
            Exec("-n " + Ns + " link set vb name va");
            aPeer.Up();
        }
        Up();
        // "ip netns exec" puts /etc/netns/<ns>/hosts in place of /etc/hosts: the stations know each other's names.
        string lHosts = "127.0.0.1 localhost\n" + aIp + " " + aName + "\n" + (aPeer == null ? "" : aPeer.Ip + " " + aPeer.Name + "\n");
        foreach (Station lStation in new[] { this, aPeer })
        {
            if (lStation == null) continue;
            Directory.CreateDirectory("/etc/netns/" + lStation.Ns);
            File.WriteAllText("/etc/netns/" + lStation.Ns + "/hosts", lHosts);
        }
    }

    void Up()
    {
        Exec("-n " + Ns + " addr add " + Ip + "/24 dev va");
        Exec("-n " + Ns + " link set va up");
        Exec("-n " + Ns + " route add default dev va");
    }

    /// <summary>Starts the program and waits until its main window answers on the pipe.</summary>
    public void Start()
    {
        // The station's name is its host name, set in a UTS namespace of its own; its own X server
        // (xvfb-run) then has an X cookie for that name.
        ProcessStartInfo lInfo = new ProcessStartInfo("ip", "netns exec " + Ns + " unshare --uts sh -c 'hostname " + Name
            + "; exec xvfb-run -a mono VoiceConferenceApplication.exe FilePipe=" + Ns + "f LivePipe=" + Ns + "l'")
        { UseShellExecute = false, WorkingDirectory = Dir, RedirectStandardOutput = true, RedirectStandardError = true };
        lInfo.EnvironmentVariables["HOME"] = Path.Combine(Dir, "home");
        lInfo.EnvironmentVariables["VIRTUAL_AUDIO_DIR"] = Path.Combine(Dir, "audio");
        Process = Process.Start(lInfo);
        Process.OutputDataReceived += (s, e) => { lock (mOutput) mOutput.AppendLine(e.Data); };
        Process.ErrorDataReceived += (s, e) => { lock (mOutput) mOutput.AppendLine(e.Data); };
        Process.BeginOutputReadLine();
        Process.BeginErrorReadLine();

        DateTime lEnd = DateTime.Now.AddSeconds(90);
        while (FilePipe == null)
        {
            try
            {
                FilePipe = new MessagePipe(Ns + "f", false);
                LivePipe = new MessagePipe(Ns + "l", false);
            }
            catch (Exception)
            {
                FilePipe = null;
                if (DateTime.Now > lEnd || Process.HasExited) throw new Exception("no pipe\n" + Output);
                Thread.Sleep(500);
            }
        }
        FilePipe.MessageReceived += (s, c, m) => mFileIn.Add(m);
        LivePipe.MessageReceived += (s, c, m) => LiveIn.Add(m);
        // Messages that come before the window is shown get no answer.
        PipeMessagePacket lReply = null;
        while (lReply == null && DateTime.Now < lEnd)
            lReply = Send("Id=Ping", 1000);
        if (lReply == null) throw new Exception("no answer\n" + Output);
    }

    public string Output { get { lock (mOutput) return mOutput.ToString(); } }

    /// <summary>
    /// Sends one message line on the file pipe and returns the next Ack, Nack or Error (null after
    /// the timeout); events that come before it are dropped.
    /// </summary>
    public PipeMessagePacket Send(string aLine, int aTimeoutMs = 20000)
    {
        FilePipe.SendMessage(PipeMessagePacket.Parse(aLine));
        DateTime lEnd = DateTime.Now.AddMilliseconds(aTimeoutMs);
        PipeMessagePacket lReply;
        while (mFileIn.TryTake(out lReply, Math.Max(0, (int)(lEnd - DateTime.Now).TotalMilliseconds)))
            if (lReply.Id == "Ack" || lReply.Id == "Nack" || lReply.Id == "Error") return lReply;
        return null;
    }

    public PipeMessagePacket Next(BlockingCollection<PipeMessagePacket> aFrom, string aId, int aTimeoutMs)
    {
        DateTime lEnd = DateTime.Now.AddMilliseconds(aTimeoutMs);
        PipeMessagePacket lMessage;
        while (aFrom.TryTake(out lMessage, Math.Max(0, (int)(lEnd - DateTime.Now).TotalMilliseconds)))
            if (lMessage.Id == aId) return lMessage;
        return null;
    }

    public PipeMessagePacket NextOnFilePipe(string aId, int aTimeoutMs) { return Next(mFileIn, aId, aTimeoutMs); }

    public void Dispose()
    {
        if (FilePipe != null) FilePipe.Stop();
        if (LivePipe != null) LivePipe.Stop();
        if (Process != null && !Process.WaitForExit(0))
        {
            foreach (string lPid in Exec("netns pids " + Ns).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                try { System.Diagnostics.Process.GetProcessById(int.Parse(lPid.Trim())).Kill(); } catch (Exception) { }
            }
            Process.WaitForExit(10000);
        }
        Exec("netns del " + Ns);
        try { Directory.Delete(Dir, true); } catch (Exception) { }
        try { Directory.Delete("/etc/netns/" + Ns, true); } catch (Exception) { }
    }
}
