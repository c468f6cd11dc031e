/*
 * Exercises the NetCommonLib helpers one at a time against real inputs. The XML parser singleton
 * is given literal documents. The HTTP downloader fetches from a throwaway python3 http.server on
 * loopback, with paths and URLs handed over as unmanaged ANSI strings. The recording singleton
 * writes events to an XML file in a fresh temporary folder, and the test reads that file back.
 * ExceptionData makes a round trip through XmlSerializer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using ManagedHTTP;
using ManagedXML;
using NetCommonLib;
using SaveRestore;
using Xunit;

public class NetCommonLibTests
{
    [Fact]
    public void XmlParserFindsEventByAttributeAndElementText()
    {
        ManagedXMLParser p = ManagedXMLParser.sGet();
        // parseFromString returns true for this well-formed document; later calls query the
        // document parsed most recently.
        Assert.True(p.parseFromString("<Action kind='k'><Event tag=\"x\">t</Event><Event tag=\"y\">u</Event></Action>"));
        // Gives the whole matching element, tags included. A value no element carries gives an
        // empty string rather than null.
        Assert.Equal("<Event tag=\"y\">u</Event>", p.getElementWithAttributeValue("tag", "y"));
        Assert.Equal("", p.getElementWithAttributeValue("tag", "z"));
        // With two Event elements, only the first one's text, "t", comes back.
        Assert.Equal("t", p.getElement("Event"));
        Assert.Equal("k", p.getAttribute("kind"));
        // An unclosed root makes parseFromString return false.
        Assert.False(p.parseFromString("<Action>"));
    }

    [Fact]
    public unsafe void DownloadFileFetchesFromLocalHttpServer()
    {
        string root = Path.Combine(Path.GetTempPath(), "nclhttp" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(root);
        File.WriteAllText(Path.Combine(root, "a.txt"), "hello download");
        // Binding to port 0 lets the OS pick a free port. The listener is stopped straight away so
        // that the python server can take the same number.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + root) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
        // DownloadFile takes sbyte pointers, so each string is copied into unmanaged memory here
        // and freed in the finally block.
        IntPtr url = Marshal.StringToHGlobalAnsi("http://127.0.0.1:" + port + "/a.txt");
        IntPtr missing = Marshal.StringToHGlobalAnsi("http://127.0.0.1:" + port + "/none.txt");
        string target = Path.Combine(root, "out.txt");
        IntPtr file = Marshal.StringToHGlobalAnsi(target);
        try
        {
            // Waits up to 50 × 100 ms = 5 s until the server process accepts a connection, since
            // it starts asynchronously.
            for (int i = 0; i < 50; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) break; } catch (SocketException) { Thread.Sleep(100); }
            }
            Assert.True(HTTPDownloader.DownloadFile((sbyte*)url, (sbyte*)file, 5000, null, null));
            Assert.Equal("hello download", File.ReadAllText(target));
            // A path the server does not have makes DownloadFile return false.
            Assert.False(HTTPDownloader.DownloadFile((sbyte*)missing, (sbyte*)file, 5000, null, null));
        }
        finally
        {
            Marshal.FreeHGlobal(url);
            Marshal.FreeHGlobal(missing);
            Marshal.FreeHGlobal(file);
            // The server is killed and awaited before the folder is deleted, so nothing still
            // holds the directory open.
            server.Kill();
            server.WaitForExit(5000);
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public void RecordingStoresOnlyReplayableEventsAndResumesAfterStop()
    {
        PlaybackManagerRef pm = PlaybackManagerRef.sGet();
        string dir = Path.Combine(Path.GetTempPath(), "nclrec" + Guid.NewGuid().ToString("N"));
        // The log is placed in a fresh folder, so the file read back below holds only this test's
        // events.
        pm.mFileName = Path.Combine(dir, PlaybackManagerRef.PLAYBACK_LOGNAME);
        pm.setIsCapableOfRecording(true);
        // This value becomes the time attribute on each stored event, as the "7" checked below
        // shows.
        pm.setTime(7);
        pm.doLock();
        Assert.True(pm.isLocked());
        pm.storeEvent(PlaybackManagerRef.PlaybackSource.RPC, "Event-2-2", "a");
        pm.storeEvent(PlaybackManagerRef.PlaybackSource.RPC, "Event-2-20", "b");
        pm.storeEvent(PlaybackManagerRef.PlaybackSource.RPC, "SetParameterValue", "PMM HeartRate 80");
        pm.storeEvent(PlaybackManagerRef.PlaybackSource.RPC, "RPC", "c");
        pm.storeEvent(PlaybackManagerRef.PlaybackSource.MANIKIN, "SetParameterValue", "Other 1");
        pm.doUnlock();
        Assert.False(pm.isLocked());
        // Of the five events stored above, the file keeps only two, "Event-2-2" and the MANIKIN
        // SetParameterValue. The other three RPC events are left out.
        pm.stopRecording();
        // Stored while recording is stopped, so it never reaches the file.
        pm.storeEvent(PlaybackManagerRef.PlaybackSource.RPC, "Event-2-24", "while stopped");
        pm.resumeRecording();
        pm.storeEvent(PlaybackManagerRef.PlaybackSource.RPC, "Event-2-25", "d");
        pm.stopRecording();
        // Resets the shared singleton so other tests do not record.
        pm.setIsCapableOfRecording(false);

        XmlDocument doc = new XmlDocument();
        // Read only after the last stopRecording, once all events are in the file.
        doc.Load(pm.mFileName);
        XmlNodeList events = doc.DocumentElement.SelectNodes("event");
        Assert.Equal(3, events.Count);
        Assert.Equal("Event-2-2", events[0].Attributes["operation"].Value);
        Assert.Equal("7", events[0].Attributes["time"].Value);
        Assert.Equal("MANIKIN", events[1].Attributes["source"].Value);
        Assert.Equal("d", events[2].InnerText);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ExceptionDataRoundTripsThroughXmlSerializer()
    {
        ExceptionData d = new ExceptionData("msg", "src", "stack", "site", ExceptionData.prio_enum.Warning, "p=1", ExceptionData.type_enum.ClientWarning, "dest");
        XmlSerializer s = new XmlSerializer(typeof(ExceptionData));
        StringWriter w = new StringWriter();
        s.Serialize(w, d);
        // Enum fields are written by name, so the priority appears as "Warning".
        Assert.Contains("<mPriority>Warning</mPriority>", w.ToString());
        ExceptionData r = (ExceptionData)s.Deserialize(new StringReader(w.ToString()));
        // mDateTime is taken from the original object, so the round trip has to keep the timestamp
        // exactly.
        Assert.Equal(new object[] { "msg", "src", "stack", "site", ExceptionData.prio_enum.Warning, "p=1", ExceptionData.type_enum.ClientWarning, "dest", d.mDateTime },
            new object[] { r.mMessage, r.mSource, r.mStackTrace, r.mTargetSite, r.mPriority, r.mParameters, r.mType, r.mDestination, r.mDateTime });
    }
}
