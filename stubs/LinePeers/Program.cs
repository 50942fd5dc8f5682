// Stand-ins for the line's peers (devices and servers that can't be had here), all on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Threading;

namespace LinePeers
{
    public static class Program
    {
        /// <summary>Each peer by name, started from its address argument ("host:port" or a URL).</summary>
        public static readonly Dictionary<string, Func<string, IDisposable>> Peers = new Dictionary<string, Func<string, IDisposable>>(StringComparer.OrdinalIgnoreCase)
        {
            { "scanner", address => new ScannerPeer(address).ReadFrom(Console.In) },
            { "coder", address => new CoderPeer(address) },
            { "platform", address => new PlatformPeer(address) },
            { "datahost", address => new DataHostPeer(address) },
        };

        /// <summary>Arguments: name=address ..., e.g. scanner=127.0.0.1:9004. Runs until stopped.</summary>
        public static int Main(string[] args)
        {
            var started = new List<IDisposable>();
            foreach (string arg in args)
            {
                string[] pair = arg.Split(new[] { '=' }, 2);
                if (pair.Length != 2 || !Peers.TryGetValue(pair[0], out var start))
                {
                    Console.Error.WriteLine("unknown peer: " + arg + " (known: " + string.Join(", ", Peers.Keys) + ")");
                    return 2;
                }
                started.Add(start(pair[1]));
                Console.WriteLine(pair[0] + " listening on " + pair[1]);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
