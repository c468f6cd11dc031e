// Stand-in for the outside training API and login servers used by 008_simmanagerlib (see TrainingServer.cs).
// Usage: TrainingServerStandIn.exe <prefix, e.g. http://127.0.0.1:47811/> <data.json> <user:password:organization> ...
using System;
using System.Linq;
using System.Threading;

namespace TrainingServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: TrainingServerStandIn.exe <prefix> <data.json> [user:password:organization ...]");
                return 1;
            }
            using (var server = new TrainingServer(args[0], args[1], args.Skip(2)))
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
