// Stand-in for the WRN500 router (a device): starts its web interface on the given address.
using System;
using System.Linq;
using System.Net;

namespace RouterWRN500StandIn
{
    static class Program
    {
        // RouterWRN500StandIn [address=127.0.0.1] [port=80] [password] [neighbour ...]
        // A neighbour (a network in reach, listed by a site survey) is "SSID,BSSID,channel,type,encrypt,signal".
        static void Main(string[] args)
        {
            IPAddress address = args.Length > 0 ? IPAddress.Parse(args[0]) : IPAddress.Loopback;
            int port = args.Length > 1 ? int.Parse(args[1]) : 80;
            using (RouterStandIn router = new RouterStandIn(address, port))
            {
                if (args.Length > 2)
                    router.Password = args[2];
                foreach (string neighbour in args.Skip(3))
                {
                    string[] f = neighbour.Split(',');
                    int n = f.Length - 5;
                    router.Neighbours.Add(new SurveySite { SSID = string.Join(",", f.Take(n)), BSSID = f[n], Channel = int.Parse(f[n + 1]),
                        Type = f[n + 2], Encrypt = f[n + 3], Signal = int.Parse(f[n + 4]) });
                }
                router.Start();
                Console.WriteLine("Router stand-in on http://{0}:{1}/ - press Enter to stop", address, port);
                Console.ReadLine();
            }
        }
    }
}
