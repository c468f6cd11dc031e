using Xunit;
using Xunit.Abstractions;

/// <summary>
/// ServerFacade / ClientFacade jobs, each run by Scenarios in a network namespace of its own.
/// </summary>
public class NetworkJobTests
{
    private readonly ITestOutputHelper mOut;
    public NetworkJobTests(ITestOutputHelper aOut) { mOut = aOut; }

    string Run(string aScenario)
    {
        int lExitCode;
        string lOutput = Netns.Run(aScenario, out lExitCode);
        mOut.WriteLine(lOutput);
        Assert.True(lExitCode == 0, lOutput);
        return lOutput;
    }

    [Fact]
    public void ServerAnswersAliveRequestAndSendsAliveUpdates()
    {
        string lOutput = Run("alive");
        Assert.Contains("RESULT alive sender=", lOutput);
        Assert.Contains("rpc=net.tcp://0.0.0.0:15021/SapsServices/ManikinService/Binary", lOutput);
        Assert.Contains("RESULT beacon=True", lOutput);
    }

    [Fact]
    public void ClientBuildsConnectionListFromAliveData()
    {
        string lOutput = Run("discovery");
        Assert.Contains("RESULT entry [UDP]  net.tcp://10.77.0.1:15021/SapsServices/ManikinService/Binary / udp://10.77.0.1:16010/", lOutput);
        Assert.Contains("RESULT best=net.tcp://127.0.0.1:15021/SapsServices/ManikinService/Binary data=udp://10.77.0.1:16010/", lOutput);
    }

    [Fact]
    public void SendJobsReachReceiveJobsOverUdpAndTcpThroughTheContentFilter()
    {
        string lOutput = Run("jobs");
        Assert.Contains("RESULT udp=over udp tcp=over tcp filtered=True received=1", lOutput);
    }

    [Fact]
    public void LinkBoxAudioArrivesAsOpusPacketOnLinkBoxChatJob()
    {
        string lOutput = Run("linkbox");
        Assert.Contains("RESULT linkbox sender=LinkBoxG2 seq=7 fmt=OPUS channel=LinkBoxChannel data=01-02-03", lOutput);
    }

    [Fact]
    public void PingSortsAHostThatNeverRepliesAfterOneThatDoes()
    {
        Assert.Contains("RESULT ping order=127.0.0.1,10.77.0.2", Run("ping"));
    }
}
