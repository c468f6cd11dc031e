/*
 * Drives the process-wide ApplicationInsightClient.Instance against a local TelemetrySink that
 * collects the items the client posts. Each test sets the verbosity in a current-user registry
 * value before Initialize and reads back what the sink received. Because the client is one shared
 * instance, Dispose always closes it, so the next test's Initialize starts fresh; Dispose also
 * deletes the registry value and stops the sink. Sends are asynchronous, so checks go through
 * WaitForNames, which polls the sink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ApplicationInsight;
using TelemetrySinkStandIn;
using Xunit;
using Level = ApplicationInsight.ApplicationInsightClient.SeverityLevel;

namespace ApplicationInsight.Tests
{
    public class ApplicationInsightClientTests : IDisposable
    {
        const string VerbosityKey = @"HKEY_CURRENT_USER\Software\Zalrevel Medical\Zalrevel Audit Logger";
        readonly TelemetrySink sink = new TelemetrySink("http://127.0.0.1:47813/");
        readonly ApplicationInsightClient client = ApplicationInsightClient.Instance;

        public ApplicationInsightClientTests()
        {
            // Fails the test before anything is sent unless the active telemetry channel already
            // posts to a loopback address, so no item leaves the machine.
            Assert.StartsWith("http://127.0.0.1:", Microsoft.ApplicationInsights.Extensibility.TelemetryConfiguration.Active.TelemetryChannel.EndpointAddress);
            sink.Start();
        }

        public void Dispose()
        {
            client.Close();
            // Deleting the value keeps one test's verbosity from reaching the next; the false
            // argument means a missing value does not throw.
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Zalrevel Medical\Zalrevel Audit Logger", true)?.DeleteValue("ApplicationInsight", false);
            sink.Dispose();
        }

        static void SetVerbosity(string verbosity)
        {
            Microsoft.Win32.Registry.SetValue(VerbosityKey, "ApplicationInsight", verbosity);
        }

        List<string> WaitForNames(int count)
        {
            // Polls at most 100 times at 100 ms, about 10 s. It returns whatever names arrived
            // even when fewer than count did, so a shortfall shows up in the caller's assertion
            // rather than as a timeout.
            for (int i = 0; i < 100 && sink.Items.Count < count; i++)
                Thread.Sleep(100);
            return sink.Names;
        }

        [Fact]
        public void Initialize_SendsApplicationStart()
        {
            SetVerbosity("Default");

            client.Initialize("ikey-1", "Demo", "1.2.3", "en");
            // A second Initialize without a Close between them is expected to throw.
            Assert.Throws<Exception>(() => client.Initialize("ikey-1", "Demo", "1.2.3", "en"));
            client.Flush();

            Assert.Equal(new[] { "Application Start" }, WaitForNames(1));
            var item = sink.Items[0];
            Assert.Equal("ikey-1", item["iKey"]);
            var props = (Dictionary<string, object>)TelemetrySink.BaseData(item)["properties"];
            Assert.Equal("Demo", props["App Name"]);
            Assert.Equal("1.2.3", props["Version"]);
            Assert.Equal("en", props["Language"]);
            Assert.Equal(Environment.OSVersion.ToString(), props["OS Version"]);
        }

        [Fact]
        public void Track_FiltersByVerbosity_CloseSendsDuration()
        {
            SetVerbosity("Default");
            client.Initialize("ikey-1", "Demo", "1.2.3", "en");
            client.TrackTrace("info trace");
            client.TrackTrace("warning trace", Level.Warning);
            client.TrackEvent("verbose event", Level.Verbose, null, null);
            client.TrackEvent("event", Level.Information, null, null);
            client.TrackTimedEvent("timed", Level.Information, 42, null, null);
            client.TrackException(new InvalidOperationException("boom"));
            client.TrackPage("page");
            client.Close();

            // Seven items are expected: "info trace" and "verbose event" are filtered out under
            // Default, and Close adds "Application Duration". The names are sorted with ordinal
            // order because their arrival order is not fixed.
            var names = WaitForNames(7);
            Assert.Equal(new[] { "Application Duration", "Application Start", "ExceptionData", "event", "page", "timed", "warning trace" },
                names.OrderBy(n => n, StringComparer.Ordinal));
            var timed = sink.Items[names.IndexOf("timed")];
            // Converted because the deserialized measurement need not be an Int32.
            Assert.Equal(42, Convert.ToInt32(((Dictionary<string, object>)TelemetrySink.BaseData(timed)["measurements"])["Elapsed Time (ms)"]));

            // None: only a forced event goes out.
            SetVerbosity("None");
            client.Initialize("ikey-1", "Demo", "1.2.3", "en");
            client.TrackEvent("dropped", Level.Critical, null, null);
            client.TrackEventForced("forced", null, null);
            client.Close();
            // The sink still holds the seven earlier items, so the eighth is expected to be the
            // forced event, with the Critical event dropped under None.
            Assert.Equal("forced", WaitForNames(8).Last());
        }

        [Fact]
        public void CustomEventWebRequest_PostsOneEvent()
        {
            // Static call that posts one event directly, with no Initialize, and reports success
            // as true.
            Assert.True(ApplicationInsightClient.ExecuteCustomEventWebRequest("ikey-1", "Custom", new Dictionary<string, string> { { "k", "v" } }));

            var item = Assert.Single(sink.Items);
            Assert.Equal("Custom", TelemetrySink.BaseData(item)["name"]);
            Assert.Equal("v", ((Dictionary<string, object>)TelemetrySink.BaseData(item)["properties"])["k"]);
            // A null key gives false.
            Assert.False(ApplicationInsightClient.ExecuteCustomEventWebRequest(null, "Custom", new Dictionary<string, string>()));
        }
    }
}
