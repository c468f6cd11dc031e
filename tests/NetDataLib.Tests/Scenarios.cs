using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Threading;
using NetDataLib;

/// <summary>
/// Network scenarios of NetDataLib, server and client in one process. Each runs in a process of
/// its own inside a network namespace of its own (see Netns.Run), because ServerFacade and
/// ClientFacade spread their links and multicast memberships over every network card.
/// Results are printed as "RESULT ..." lines; the exit code is 0 when the scenario got through.
/// </summary>
public static class Scenarios
{
    public static int Main(string[] args)
    {
        int lResult = 2;
        switch (args[0])
        {
            case "alive": lResult = Alive(); break;
            case "discovery": lResult = Discovery(); break;
            case "jobs": lResult = Jobs(); break;
            case "linkbox": lResult = LinkBox(); break;
            case "ping": lResult = Ping(); break;
        }
        Console.Out.Flush();
        Environment.Exit(lResult);
        return lResult;
    }

    static bool WaitFor(Func<bool> aCondition, int aMs)
    {
        Stopwatch lWatch = Stopwatch.StartNew();
        while (lWatch.ElapsedMilliseconds < aMs)
        {
            if (aCondition()) return true;
            Thread.Sleep(100);
        }
        return aCondition();
    }

    static ServiceData Service(ContentsType aType)
    {
        return new ServiceData { mName = "TestService", mContentsType = aType, mFormatterTypeList = new[] { FormatterType.C1 } };
    }

    static ContentsData Contents(ContentsType aType, string aText)
    {
        ContentsData lData = new ContentsData { mName = "T", mType = aType, mLayoutKind = LayoutKind.KV, mFormatterType = FormatterType.C1, mFormatterVersion = "" };
        lData.SetBinary(Encoding.UTF8.GetBytes(aText));
        return lData;
    }

    static bool RequestAlive(ClientFacade aClient)
    {
        return WaitFor(() => { aClient.RequestAliveData(); Thread.Sleep(200); return aClient.GetServerAliveDataNoOlderThan(5000).Count > 0; }, 5000);
    }

    static int Alive()
    {
        ServerFacade lServer = ServerFacade.sGet();
        lServer.AddRpcUriAddress("net.tcp://localhost:15021/SapsServices/ManikinService/Binary");
        lServer.mReadyToSend = true;
        ClientFacade lClient = ClientFacade.sGet();
        bool lFound = RequestAlive(lClient);
        foreach (AliveData lData in lClient.GetServerAliveDataNoOlderThan(5000))
        {
            Console.WriteLine("RESULT alive sender=" + lData.mSender + " ip=" + lData.mIP + " rpc=" + lData.mRPC);
        }
        // A beacon with new data (sound channel status) reaches the client without a request.
        lServer.UpdateAliveData("9.9", new[] { new ChannelStatus { mName = "ch1", mStatus = 1 } }, true);
        bool lBeacon = WaitFor(() => lClient.GetServerAliveDataNoOlderThan(5000, null).Exists(a => a.mRev == "9.9" && a.mSoundStatus != null && a.mSoundStatus[0].mName == "ch1"), 3000);
        Console.WriteLine("RESULT beacon=" + lBeacon);
        return lFound ? 0 : 1;
    }

    static int Discovery()
    {
        ServerFacade lServer = ServerFacade.sGet();
        lServer.AddRpcUriAddress("net.tcp://localhost:15021/SapsServices/ManikinService/Binary");
        lServer.AddTransportationLink("udp://localhost:16010/", Service(ContentsType.PAR));
        lServer.mReadyToSend = true;
        ClientFacade lClient = ClientFacade.sGet();
        if (!RequestAlive(lClient)) return 1;
        string lName = lClient.GetServerAliveDataNoOlderThan(5000)[0].mSender;
        foreach (string lEntry in lClient.updateManikinConnectionList(lName, null))
        {
            Console.WriteLine("RESULT entry " + lEntry);
        }
        int lBest = lClient.getBestTarget(lName, IPAddress.Any);
        Console.WriteLine("RESULT best=" + lClient.getConnectionUri(lBest) + " data=" + lClient.getConnectionDataUri(lBest));
        return 0;
    }

    static int Jobs()
    {
        ServerFacade lServer = ServerFacade.sGet();
        ClientFacade lClient = ClientFacade.sGet();
        lClient.SetReceiveContentFilter((uint)(ContentsType.ALIVEDATA | ContentsType.PAR));
        string lUdpText = null, lFilteredText = null, lTcpText = null;
        DataTransmitJob lUdpJob = lServer.AddSendJob("PARJOB", "udp://224.168.100.10:16020/", null, null, FormatterType.C1, true, -1, false, Service(ContentsType.PAR));
        DataTransmitJob lRpcJob = lServer.AddSendJob("RPCJOB", "udp://224.168.100.10:16020/", null, null, FormatterType.C1, true, -1, false, Service(ContentsType.RPC));
        DataTransmitJob lTcpJob = lServer.AddSendJob("TCPJOB", "tcp://localhost:16021/", null, null, FormatterType.C1, true, -1, false, Service(ContentsType.PAR));
        lClient.AddReceiveJob("udp://224.168.100.10:16020/", "PARJOB", p => { lUdpText = Encoding.UTF8.GetString(p.mContentsData.GetBinary()); return 0; }, false, FormatterType.C1);
        lClient.AddReceiveJob("udp://224.168.100.10:16020/", "RPCJOB", p => { lFilteredText = "got"; return 0; }, false, FormatterType.C1);
        lClient.AddReceiveJob(lTcpJob.ActualTransportationLink.GetUriList()[0], "TCPJOB", p => { lTcpText = Encoding.UTF8.GetString(p.mContentsData.GetBinary()); return 0; }, false, IPAddress.Any, FormatterType.C1);
        lServer.mReadyToSend = true;
        lRpcJob.SetSendData(Contents(ContentsType.RPC, "rpc"));
        lUdpJob.SetSendData(Contents(ContentsType.PAR, "over udp"));
        bool lUdp = WaitFor(() => lUdpText != null, 3000);
        bool lTcp = WaitFor(() => { if (lTcpText == null) lTcpJob.SetSendData(Contents(ContentsType.PAR, "over tcp")); return lTcpText != null; }, 5000);
        Console.WriteLine("RESULT udp=" + lUdpText + " tcp=" + lTcpText + " filtered=" + (lFilteredText == null) + " received=" + lClient.GetJob("PARJOB").GetJobData().mReceiveTotalCounter);
        return lUdp && lTcp ? 0 : 1;
    }

    static int Ping()
    {
        // 10.77.0.2 is on the namespace's veth link, but nothing there answers
        PingThread lPing = new PingThread();
        lPing.add("10.77.0.2", IPAddress.Any);
        lPing.add("127.0.0.1", IPAddress.Loopback);
        lPing.Start();
        bool lDone = WaitFor(() => lPing.mPingDone, 30000);
        Console.WriteLine("RESULT ping order=" + string.Join(",", lPing.pingOperations.ConvertAll(o => o.mHost)));
        return lDone ? 0 : 1;
    }

    static int LinkBox()
    {
        ServerFacade lServer = ServerFacade.sGet();
        ClientFacade lClient = ClientFacade.sGet();
        lClient.LinkBoxChannelName = "LinkBoxChannel";
        DataPacket lReceived = null;
        lClient.AddReceiveJob("udp://127.0.0.1:16030/", "LinkBoxChat", p => { lReceived = p; return 0; }, false, IPAddress.Any, FormatterType.OPUS, true);
        DataTransmitJob lSendJob = lServer.AddSendJob("LinkBoxChat", "udp://127.0.0.1:16030/", null, null, 0, false, -1, false, Service(ContentsType.MULTIMEDIA), true);
        bool lGot = WaitFor(() => { lSendJob.SendRaw(new SimPacket(7, SimCodec.OPUS, new byte[] { 1, 2, 3 }).Serialize()); return lReceived != null; }, 3000);
        if (lGot)
        {
            Console.WriteLine("RESULT linkbox sender=" + lReceived.mSenderId + " seq=" + lReceived.mContentsData.mSequenceNumber + " fmt=" + lReceived.mContentsData.mFormatterType
                + " channel=" + lReceived.mContentsData.mReceivers[0] + " data=" + BitConverter.ToString(lReceived.mContentsData.GetBinary()));
        }
        return lGot ? 0 : 1;
    }
}
