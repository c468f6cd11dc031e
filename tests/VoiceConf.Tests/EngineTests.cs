/*
 * Runs the voice engine's jobs in processes started through Netns. Each engine name gets its own
 * audio folder, where tone files are placed and device output can be measured. Each test collects
 * an engine's console output and parses its "RESULT" lines with Value.
 */
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// The engine's jobs, each through engines started as the application starts them (Engine.Main).
/// </summary>
public class EngineTests
{
    private readonly ITestOutputHelper mOut;
    public EngineTests(ITestOutputHelper aOut) { mOut = aOut; }

    /// <summary>
    /// Appends a capture of an optional minus sign and digits to the pattern and parses the first
    /// match. For example, "RESULT play length=" matches "RESULT play length=1040" and returns
    /// 1040. The pattern is a regular expression, so characters such as '.' in it are not literal.
    /// </summary>
    static int Value(string aOutput, string aPattern)
    {
        Match lMatch = Regex.Match(aOutput, aPattern + @"(-?\d+)");
        Assert.True(lMatch.Success, aPattern + " missing in: " + aOutput);
        return int.Parse(lMatch.Groups[1].Value);
    }

    [Fact]
    public void DevicesAreListedChosenAndMixed()
    {
        using (Netns lNet = new Netns())
        {
            Netns.WriteTone(Path.Combine(lNet.Audio("engine-a"), "tone.wav"), 1);
            StringBuilder lOutput = new StringBuilder();
            Netns.Finish(lNet.Start(true, "engine-a", "devices instructor", lOutput), 60000);
            string lText = lOutput.ToString();
            mOut.WriteLine(lText);
            Assert.Contains("RESULT devices out=Virtual Out,Virtual Route in=Virtual In route=Virtual Out,Virtual Route", lText);
            Assert.Contains("RESULT devices chosen out=Virtual Out in=Virtual In route=Virtual Out", lText);
            Assert.Contains("RESULT devices switched out=Virtual Route mic=12345 speaker=23456", lText);
            Assert.Contains("RESULT devices muted twice, unmuted mic=12345", lText);
            // An rms above 1000 on Virtual Route shows that sound actually reached the device the
            // engine switched to.
            Assert.True(Value(lText, "device=Virtual Route rms=") > 1000, lText);
        }
    }

    [Fact]
    public void AudioFilePlaysOnTheLocalDevice()
    {
        using (Netns lNet = new Netns())
        {
            string lTone = Path.Combine(lNet.Audio("engine-a"), "tone.wav");
            Netns.WriteTone(lTone, 1);
            StringBuilder lOutput = new StringBuilder();
            Netns.Finish(lNet.Start(true, "engine-a", "play instructor " + lTone, lOutput), 60000);
            string lText = lOutput.ToString();
            mOut.WriteLine(lText);
            Assert.Equal(1040, Value(lText, "RESULT play length="));
            Assert.True(Value(lText, "device=Virtual Out rms=") > 1000, lText);
        }
    }

    /// <summary>
    /// A manikin and an instructor find each other by mDNS and connect over TCP and UDP (network);
    /// the instructor sets the manikin's speaker volume and hears its reports (remote configuration);
    /// a tone spoken into the instructor's microphone comes out of the manikin's speaker (talk and
    /// listen).
    /// </summary>
    [Fact]
    public void InstructorAndManikinConnectConfigureAndTalk()
    {
        using (Netns lNet = new Netns())
        {
            // This file feeds the instructor engine's microphone. Its length covers the
            // instructor's 15-unit talk.
            Netns.WriteTone(Path.Combine(lNet.Audio("engine-a"), "Virtual In.wav"), 30);
            StringBuilder lManikin = new StringBuilder(), lInstructor = new StringBuilder();
            // The manikin listener is started first and given 2 s before the instructor, which
            // then connects to engine-b by name.
            var lListen = lNet.Start(false, "engine-b", "listen manikin 25", lManikin);
            System.Threading.Thread.Sleep(2000);
            var lTalk = lNet.Start(true, "engine-a", "talk instructor 15 engine-b", lInstructor);
            // The talker is finished first. The listener's run is longer (25 against 15), so it is
            // still receiving while the instructor talks.
            Netns.Finish(lTalk, 80000);
            Netns.Finish(lListen, 80000);
            string lA = lInstructor.ToString(), lB = lManikin.ToString();
            mOut.WriteLine(lA);
            mOut.WriteLine(lB);
            Assert.Contains("RESULT talk connected=True", lA);
            Assert.Contains("RESULT listen connected=True", lB);
            Assert.Contains("RESULT volume manikinCurrentMicVolume=", lA);
            Assert.Contains("RESULT volume manikinSpeakerVolumeAdjust=40000", lB);
            Assert.Contains("RESULT listen speakervolume=40000", lB);
            // More than 50 received packets and an rms above 1000 together show that the tone
            // crossed the connection and was played.
            Assert.True(Value(lB, "RESULT listen channels=engine-b received=") > 50, lB);
            Assert.True(Value(lB, " rms=") > 1000, lB);
        }
    }
}
