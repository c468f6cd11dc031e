// Stand-in for the outside telemetry ingestion service used by 024_ApplicationInsight (see TelemetrySink.cs).
// Usage: TelemetrySinkStandIn.exe [prefix, default http://127.0.0.1:47813/]; prints each item as it arrives.
using System;
using System.Threading;

namespace TelemetrySinkStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:47813/";
            using (var sink = new TelemetrySink(prefix))
            {
                sink.OnItem = line => Console.WriteLine(line);
                sink.Start();
                Console.WriteLine("Telemetry sink on " + prefix + "v2/track (Enter stops)");
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
                Console.WriteLine(sink.Items.Count + " items received");
            }
            return 0;
        }
    }
}
