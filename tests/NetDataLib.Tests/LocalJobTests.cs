using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using NetCommonLib;
using NetDataLib;
using NetDataLib.Serialization;
using Xunit;

public class LocalJobTests
{
    static DataPacket Packet()
    {
        DataPacket lPacket = new DataPacket { mSenderId = "sender", mJobData = new JobData { mName = "JOB", mSendCounter = 3, mJobsTotalCounter = 4, mTimeOfLastSend = 55 } };
        lPacket.mContentsData = new ContentsData { mName = "SP", mType = ContentsType.PAR, mLayoutKind = LayoutKind.STREAM, mFormatterType = FormatterType.C1, mFormatterVersion = "1", mReceivers = new[] { "a", "b" } };
        lPacket.mContentsData.SetBinary(new byte[] { 0, 200, 7 });
        return lPacket;
    }

    [Fact]
    public void PacketsAndDataRoundTripThroughEachSerialization()
    {
        // XML (the configured packet formatter)
        DataPacket lXml = DataSerialization.DeserializePacket(DataSerialization.SerializePacket(Packet()));
        Assert.Equal(new object[] { "sender", "JOB", ContentsType.PAR, LayoutKind.STREAM, "a,b", "00-C8-07" },
            new object[] { lXml.mSenderId, lXml.mJobData.mName, lXml.mContentsData.mType, lXml.mContentsData.mLayoutKind, string.Join(",", lXml.mContentsData.mReceivers), BitConverter.ToString(lXml.mContentsData.GetBinary()) });

        // VoiceConf's names share values with older ones; XML still carries them
        DataPacket lVoice = Packet();
        lVoice.mContentsData.mType = ContentsType.VOICECONF_DATA;
        lVoice.mContentsData.mLayoutKind = LayoutKind.DIRECTED;
        DataPacket lVoiceBack = DataSerialization.DeserializePacket(DataSerialization.SerializePacket(lVoice));
        Assert.Equal(ContentsType.VOICECONF_DATA, lVoiceBack.mContentsData.mType);
        Assert.Equal(LayoutKind.DIRECTED, lVoiceBack.mContentsData.mLayoutKind);

        // raw data packet formatter behind its two-byte formatter header
        MemoryStream lStream = new MemoryStream();
        lStream.WriteByte(0); lStream.WriteByte((byte)FormatterType.RAW_DATAPACKET);
        new DataPacketFormatter().Serialize(lStream, Packet());
        DataPacket lRaw = DataSerialization.DeserializePacket(lStream.ToArray());
        Assert.Equal("JOB/SP/b/00-C8-07", lRaw.mJobData.mName + "/" + lRaw.mContentsData.mName + "/" + lRaw.mContentsData.mReceivers[1] + "/" + BitConverter.ToString(lRaw.mContentsData.GetBinary()));
        Assert.Null(DataSerialization.DeserializePacket(new byte[] { 0x7f, 0x7f, 1, 2 }));

        // compressed packet, text and base64 forms, with and without the 2.3 time field
        DataPacket lC1 = new CompressedDataPacket(Packet(), false).GetDataPacket(false, new Version(2, 3));
        Assert.Equal(new object[] { "sender", "JOB", 3L, 4L, 55L, LayoutKind.STREAM, FormatterType.C1 },
            new object[] { lC1.mSenderId, lC1.mJobData.mName, lC1.mJobData.mSendCounter, lC1.mJobData.mJobsTotalCounter, lC1.mJobData.mTimeOfLastSend, lC1.mContentsData.mLayoutKind, lC1.mContentsData.mFormatterType });
        Assert.Equal("00-C8-07", BitConverter.ToString(new CompressedDataPacket(Packet(), true).GetDataPacket(true, new Version(2, 3)).mContentsData.GetBinary()));

        // alive data, binary and XML
        AliveData lAlive = new AliveData { mSender = "srv", mRPC = "net.tcp://0.0.0.0:1/x", mLink = new List<string> { "udp://0.0.0.0:2/" }, mSoundStatus = new[] { new ChannelStatus { mName = "c", mStatus = 2 } } };
        foreach (FormatterType lType in new[] { FormatterType.BINARY, FormatterType.XML })
        {
            DataPacket lAlivePacket = new DataPacket { mContentsData = new ContentsData { mFormatterType = lType } };
            lAlivePacket.mContentsData.SetBinary(DataSerialization.SerializeAliveData(lAlive, lType));
            AliveData lBack = DataSerialization.DeserializeAliveData(lAlivePacket);
            Assert.Equal("srv net.tcp://0.0.0.0:1/x udp://0.0.0.0:2/ c2", lBack.mSender + " " + lBack.mRPC + " " + lBack.mLink[0] + " " + lBack.mSoundStatus[0].mName + lBack.mSoundStatus[0].mStatus);
        }

        // sound data and exception data
        SoundData lSound = DataSerialization.DeserializeSoundData(DataSerialization.SerializeSoundData(new SoundData { mSender = "m", mSenderIsManikin = true }));
        Assert.True(lSound.mSender == "m" && lSound.mSenderIsManikin);
        DataPacket lExceptionPacket = new DataPacket { mContentsData = new ContentsData() };
        lExceptionPacket.mContentsData.SetBinary(DataSerialization.SerializeExceptionData(new ExceptionData("m", "s", "st", "t", ExceptionData.prio_enum.BugHigh, "p", ExceptionData.type_enum.ClientWarning, "d"), FormatterType.XML));
        ExceptionData lException = DataSerialization.DeserializeExceptionData(lExceptionPacket);
        Assert.Equal(ExceptionData.prio_enum.BugHigh, lException.mPriority);
        Assert.Equal("p", lException.mParameters);
    }

    [Fact]
    public void CompressedPacketReadWithoutAVersionKeepsItsLayoutAndPayload()
    {
        DataPacket lBack = new CompressedDataPacket(Packet(), true).GetDataPacket(true);
        Assert.Equal(new object[] { 55L, LayoutKind.STREAM, "00-C8-07" }, new object[] { lBack.mJobData.mTimeOfLastSend, lBack.mContentsData.mLayoutKind, BitConverter.ToString(lBack.mContentsData.GetBinary()) });
    }

    [Serializable]
    public class OtherPacket : DataPacket { }

    static byte[] BinaryPacket(DataPacket aPacket)
    {
        // as SerializePacket writes it with dataPacketFormatter "binary"
        MemoryStream lStream = new MemoryStream();
        lStream.WriteByte(0); lStream.WriteByte((byte)FormatterType.BINARY);
        new BinaryFormatter().Serialize(lStream, aPacket);
        return lStream.ToArray();
    }

    [Fact]
    public void BinaryPacketIsReadButNoTypeFromOutsideTheLibraryIsCreated()
    {
        DataPacket lBack = DataSerialization.DeserializePacket(BinaryPacket(Packet()));
        Assert.Equal("sender/JOB/a,b/00-C8-07", lBack.mSenderId + "/" + lBack.mJobData.mName + "/" + string.Join(",", lBack.mContentsData.mReceivers) + "/" + BitConverter.ToString(lBack.mContentsData.GetBinary()));
        Assert.Null(DataSerialization.DeserializePacket(BinaryPacket(new OtherPacket { mSenderId = "other" })));
    }

    [Fact]
    public void WarningsAreShownByPriorityAndWrittenToTheLog()
    {
        ClientWarningManager lManager = ClientWarningManager.get();
        lManager.initialize(false);
        List<ClientWarningManager.WarningEventArgs> lShown = new List<ClientWarningManager.WarningEventArgs>();
        ClientWarningManager.WarrningEventHandler lHandler = (s, e) => { if (e.Text.Contains("unit-test")) lock (lShown) lShown.Add(e); };
        lManager.WarningEvent += lHandler;
        try
        {
            lManager.reportWarning(ClientWarningManager.warning_enum.WARNING_SOUND_FORMAT_ERROR, "%msg= unit-test format");
            lManager.reportTrace("unit-test trace");
            Assert.Single(lShown);
            Assert.Equal(ExceptionData.prio_enum.Warning, lShown[0].Prio);
            Assert.Equal("Sound format error", lShown[0].Title);
            Assert.Contains("unit-test format", lShown[0].Text);
            string lLog = "";
            for (int i = 0; i < 50 && !lLog.Contains("unit-test format"); i++)
            {
                Thread.Sleep(100);
                try { lLog = File.ReadAllText(lManager.getLogPath()); } catch (IOException) { }
            }
            Assert.Contains("unit-test format", lLog);
        }
        finally
        {
            lManager.WarningEvent -= lHandler;
        }
    }

    [Fact]
    public void NetworkHelpersOnLoopback()
    {
        Assert.Equal("udp://1.2.3.4:5/", HostNameInfo.ReplaceLocalHostSynonymsWith("udp://LocalHost:5/", "1.2.3.4"));
        int lPort = new Uri(HostNameInfo.AutoGeneratePortNumber("udp://224.1.1.1:autoport/")).Port;
        Assert.InRange(lPort, 15000, 24999);
        Assert.True(NetworkTools.IsSameSubNet(IPAddress.Parse("10.0.1.2"), IPAddress.Parse("10.0.1.200"), IPAddress.Parse("255.255.255.0")));
        Assert.False(NetworkTools.IsSameSubNet(IPAddress.Parse("10.0.1.2"), IPAddress.Parse("10.0.2.2"), IPAddress.Parse("255.255.255.0")));
        Assert.True(NetworkTools.IsLocalNameOrIP("127.0.0.1"));

        TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
        lListener.Start();
        int lOpenPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
        Assert.True(NetworkTools.IsPortOpen(IPAddress.Loopback, lOpenPort, 1000));
        lListener.Stop();
        Assert.False(NetworkTools.IsPortOpen(IPAddress.Loopback, lOpenPort, 1000));

        PingThread lPing = new PingThread();
        lPing.add("net.tcp://127.0.0.1:15021/SapsServices", IPAddress.Loopback);
        lPing.Start();
        for (int i = 0; i < 100 && !lPing.mPingDone; i++) Thread.Sleep(100);
        Assert.True(lPing.mPingDone);
        Assert.Equal("127.0.0.1", lPing.pingOperations[0].mHost);
        Assert.InRange(lPing.pingOperations[0].mPing, 0, 999);
    }

    [Fact]
    public void TcpFrameSplitAcrossTwoReadsArrivesWhole()
    {
        TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
        lListener.Start();
        int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
        byte[] lReceived = null;
        NetDataLib.TcpClient lClient = new NetDataLib.TcpClient((d, l, r) => { lReceived = d; });
        Assert.Equal(0, lClient.Connect(new Uri("tcp://127.0.0.1:" + lPort + "/")));
        using (Socket lPeer = lListener.AcceptSocket())
        {
            for (int i = 0; i < 50 && !lClient.IsReadyToReceive(); i++) Thread.Sleep(100);
            // The first read holds only part of the header; the rest of the frame comes later.
            byte[] lFrame = SocketReceiver.BuildPacketFrameFromData(Encoding.UTF8.GetBytes("split frame"));
            lPeer.Send(lFrame, 0, 10, SocketFlags.None);
            Thread.Sleep(300);
            lPeer.Send(lFrame, 10, lFrame.Length - 10, SocketFlags.None);
            for (int i = 0; i < 50 && lReceived == null; i++) Thread.Sleep(100);
        }
        lClient.CloseConnection();
        lListener.Stop();
        Assert.NotNull(lReceived);
        Assert.Equal("split frame", Encoding.UTF8.GetString(lReceived, 0, 11));
    }
}
