using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using VoiceConf;

/// <summary>
/// One voice engine per process, started as the application starts it (a form, ConfigManager,
/// VoiceManager, network), then one scenario; the tests run it inside network namespaces of their
/// own. Results are printed as "RESULT ..." lines.
/// </summary>
public static class Engine
{
    static Form sForm;

    [System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
    static extern int sethostname(string name, IntPtr len);

    static void OnUi(Action aAction)
    {
        sForm.Invoke((MethodInvoker)(() => aAction()));
    }

    public static int Main(string[] args)
    {
        ManualResetEvent lReady = new ManualResetEvent(false);
        Thread lUi = new Thread(() => { sForm = new Form(); IntPtr lHandle = sForm.Handle; lReady.Set(); Application.Run(); });
        lUi.SetApartmentState(ApartmentState.STA);
        lUi.IsBackground = true;
        lUi.Start();
        lReady.WaitOne();
        // Each engine runs in a UTS namespace of its own (unshare --uts) and takes the host name
        // given to it, once its window has reached the display.
        string lHostName = Environment.GetEnvironmentVariable("ENGINE_HOSTNAME");
        if (!string.IsNullOrEmpty(lHostName)) sethostname(lHostName, (IntPtr)lHostName.Length);
        VoiceManager.VoiceConfForm = sForm;
        int lResult = 1;
        try
        {
            OnUi(() =>
            {
                ConfigManager lConfig = ConfigManager.sGet();
                lConfig.IsManikin = args.Length > 1 && args[1] == "manikin";
                // The hooks the application hands in; volume changes are reported for the tests.
                lConfig.volumeChange = (op, volume) => Console.WriteLine("RESULT volume " + op + "=" + volume);
                lConfig.twoWayCommunicationStateChange = on => Console.WriteLine("RESULT twoway=" + on);
                lConfig.echoCancellingStateChange = on => Console.WriteLine("RESULT echocancelling=" + on);
                lConfig.manikinNoiseReductionChange = () => { };
                lConfig.soundQualityChange = () => { };
                VoiceManager.sGet().ChangeToManikin(ConfigManager.sGet().IsManikin);
                VoiceManager.sGet().startNetwork();
                VoiceManager.sGet().startPlaying();
                VoiceManager.sGet().startRecording(false, false, true);
                // As the application does: every mDNS change, and every re-evaluation the engine asks
                // for, feeds the discovered services to ProcessBonjourData.
                Action lProcess = () =>
                {
                    foreach (var lItem in mDNSForVCA.get().Services) VoiceManager.sGet().ProcessBonjourData(lItem.Key, lItem.Value);
                    foreach (var lBack in VoiceManager.sGet().GetConnectBackList())
                    {
                        VcaServiceItem lInstructor = new VcaServiceItem();
                        lInstructor.Sender = lBack.Key;
                        lInstructor.SenderIp = lBack.Value;
                        lInstructor.VcaType = "Instructor";
                        VoiceManager.sGet().ProcessBonjourData("", lInstructor);
                    }
                };
                VoiceManager.sGet().setReEvaluateBonjourDataDelegate(() => sForm.BeginInvoke(lProcess));
                mDNSForVCA.get().ServiceListUpdated += () => sForm.BeginInvoke(lProcess);
                mDNSForVCA.get().Init();
                mDNSForVCA.get().StartDiscovery();
            });
            switch (args[0])
            {
                case "play": lResult = Play(args[2]); break;
                case "devices": lResult = Devices(); break;
                case "listen": lResult = Listen(int.Parse(args[2])); break;
                case "talk": lResult = Talk(int.Parse(args[2]), args[3]); break;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("FAILED " + ex);
        }
        Console.Out.Flush();
        Environment.Exit(lResult);
        return lResult;
    }

    /// <summary>
    /// Root mean square of the 16-bit samples of a WAV file's data after its 44-byte header.
    /// </summary>
    public static double Rms(string aWav)
    {
        byte[] lData = File.ReadAllBytes(aWav);
        double lSum = 0;
        int lCount = 0;
        for (int i = 44; i + 1 < lData.Length; i += 2, lCount++)
        {
            double lValue = BitConverter.ToInt16(lData, i);
            lSum += lValue * lValue;
        }
        return lCount == 0 ? 0 : Math.Sqrt(lSum / lCount);
    }

    static bool WaitFor(Func<bool> aCondition, int aMs)
    {
        DateTime lEnd = DateTime.UtcNow.AddMilliseconds(aMs);
        while (DateTime.UtcNow < lEnd)
        {
            if (aCondition()) return true;
            Thread.Sleep(100);
        }
        return aCondition();
    }

    static string OutWav
    {
        get { return Path.Combine(Environment.GetEnvironmentVariable("VIRTUAL_AUDIO_DIR"), "Virtual Out.wav"); }
    }

    /// <summary>
    /// The manikin side: waits for the instructor, then reports what its virtual speaker played.
    /// </summary>
    static int Listen(int aSeconds)
    {
        VoiceManager lManager = VoiceManager.sGet();
        // The manikin's own channel, named after it and switched on, as its window opens it.
        OnUi(() =>
        {
            string lName = lManager.getLocalMachineName();
            var lAttendees = new System.Collections.Generic.Dictionary<string, VoiceConfTypes.Attendee>(StringComparer.OrdinalIgnoreCase);
            lAttendees.Add(lName, new VoiceConfTypes.Attendee(lName, (int)MemberStatus.CONNECTED, "Manikin", ConfigManager.sGet().getLocalIpAddress()));
            lManager.addChannel(lName, lAttendees);
            lManager.setChannelData(lName, 1);
        });
        bool lConnected = WaitFor(() => lManager.getConnectedInstructors().Count > 0, aSeconds * 1000);
        Console.WriteLine("RESULT listen connected=" + lConnected);
        Thread.Sleep(aSeconds * 1000);
        uint lVolume = 0;
        lManager.masterSpeaker.GetMasterSpeakerVolume(ref lVolume);
        Console.WriteLine("RESULT listen speakervolume=" + lVolume);
        Console.WriteLine("RESULT listen channels=" + string.Join(",", lManager.getChannels().Keys) + " received=" + lManager.getPlayStats().dataReceived + " played=" + lManager.getPlayStats().playedFrames + " rms=" + (int)Rms(OutWav));
        return 0;
    }

    /// <summary>
    /// The instructor side: waits for a manikin, opens a channel to it and speaks into it.
    /// </summary>
    static int Talk(int aSeconds, string aManikin)
    {
        VoiceManager lManager = VoiceManager.sGet();
        OnUi(() => lManager.AddWantedClient(aManikin));
        bool lConnected = WaitFor(() => lManager.getConnectedManikins().Count > 0, aSeconds * 1000);
        Console.WriteLine("RESULT talk connected=" + lConnected);
        if (!lConnected) return 1;
        string lManikin = (string)lManager.getConnectedManikins()[0];
        OnUi(() =>
        {
            var lAttendees = new System.Collections.Generic.Dictionary<string, VoiceConfTypes.Attendee>(StringComparer.OrdinalIgnoreCase);
            lAttendees.Add(lManikin, new VoiceConfTypes.Attendee(lManikin, (int)MemberStatus.CONNECTED, "Manikin", ""));
            lAttendees.Add(lManager.getLocalMachineName(), new VoiceConfTypes.Attendee(lManager.getLocalMachineName(), (int)MemberStatus.CONNECTED, "Instructor", ConfigManager.sGet().getLocalIpAddress()));
            lManager.addChannel(lManikin, lAttendees);
            lManager.establishChannelConnection(lManikin, lManikin);
        });
        Thread.Sleep(2000);
        OnUi(() =>
        {
            lManager.setActiveChannel(lManikin);
            lManager.setCurrentChannelType(ChannelType.MANIKIN);
            lManager.startRecording(true, false, true);
        });
        Thread.Sleep(aSeconds * 1000);
        OnUi(() => ConfigManager.sGet().sendConfigUpdate(VolumeOperations.manikinSpeakerVolumeAdjust, 40000));
        Thread.Sleep(1000);
        Console.WriteLine("RESULT talk manikin=" + lManikin + " recorded=" + lManager.getRecordingStats().recordedFrames + " level=" + lManager.getRecordingStats().averageLevel + " sendlist=" + string.Join(",", lManager.getSendList()));
        return 0;
    }

    /// <summary>
    /// Lists the devices, switches the output device, and sets volumes through the mixer.
    /// </summary>
    static int Devices()
    {
        VoiceManager lManager = VoiceManager.sGet();
        DeviceConf lDevices = lManager.getDeviceConfiguration();
        Console.WriteLine("RESULT devices out=" + string.Join(",", lDevices.getAvailableOutputDevices()) + " in=" + string.Join(",", lDevices.getAvailableInputDevices())
            + " route=" + string.Join(",", lDevices.getAvailableAudioRouteOutputDevices()));
        Console.WriteLine("RESULT devices chosen out=" + lDevices.outputDevice + " in=" + lDevices.inputDevice + " route=" + lDevices.audioRouteOutputDevice);
        uint lMic = 0, lSpeaker = 0, lUnmuted = 0;
        lDevices.addOutputDeviceChangeHandler(lManager.outputDeviceChanged);
        OnUi(() =>
        {
            lDevices.outputDevice = lDevices.getAvailableOutputDevices()[1];
            lManager.Mic.SetMicVolume(12345);
            lManager.Mic.GetMicVol(ref lMic);
            lManager.masterSpeaker.SetMasterSpeakerVolume(23456);
            lManager.masterSpeaker.GetMasterSpeakerVolume(ref lSpeaker);
        });
        Console.WriteLine("RESULT devices switched out=" + lDevices.outputDevice + " mic=" + lMic + " speaker=" + lSpeaker);
        // The manikin's mic muted twice (the instructor's mute sent again), then unmuted.
        OnUi(() =>
        {
            lManager.Mic.MuteMic();
            lManager.Mic.MuteMic();
            lManager.Mic.UnMuteMic();
            lManager.Mic.GetMicVol(ref lUnmuted);
        });
        Console.WriteLine("RESULT devices muted twice, unmuted mic=" + lUnmuted);
        return Play(Path.Combine(Environment.GetEnvironmentVariable("VIRTUAL_AUDIO_DIR"), "tone.wav"));
    }

    static int Play(string aFile)
    {
        VoiceManager lManager = VoiceManager.sGet();
        long lLength = 0;
        OnUi(() =>
        {
            lManager.player.PlayAudioFile(aFile, AudioPlayerChannel.Local, out lLength);
        });
        Thread.Sleep((int)lLength + 1500);
        string lOut = Path.Combine(Environment.GetEnvironmentVariable("VIRTUAL_AUDIO_DIR"), VoiceManager.sGet().getDeviceConfiguration().outputDevice + ".wav");
        Console.WriteLine("RESULT play length=" + lLength + " device=" + VoiceManager.sGet().getDeviceConfiguration().outputDevice + " rms=" + (int)Rms(lOut));
        return 0;
    }
}
