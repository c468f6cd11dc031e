// Stand-in for the outside scenario store portal used by 005_SimboxClient (see PortalServer.cs).
// Usage: SimStorePortalStandIn.exe <prefix, e.g. http://127.0.0.1:47812/>
using System;
using System.Threading;

namespace SimStorePortalStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SimStorePortalStandIn.exe <prefix>");
                return 1;
            }
            using (var server = new PortalServer(args[0]))
            {
                server.Start();
                Console.WriteLine("Listening on " + args[0] + " (Enter stops)");
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
                Console.WriteLine(server.RequestCount + " requests answered");
            }
            return 0;
        }
    }
}
