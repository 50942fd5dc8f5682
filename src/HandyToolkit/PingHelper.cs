using System;
using System.Net.Sockets;
using System.Threading;

namespace HandyToolkit
{
    public class PingResult
    {
        public bool Status { get; set; }
    }

    public static class PingHelper
    {
        /// <summary>
        /// Whether the host ("name" or "name:port", port 80 if none) accepts a TCP connection within
        /// timeout ms, trying up to times times with interval ms between tries.
        /// </summary>
        public static PingResult PingHost(string host, int timeout = 1000, int times = 4, int interval = 100)
        {
            string[] parts = host.Split(':');
            int port = parts.Length > 1 && int.TryParse(parts[1], out int value) ? value : 80;
            for (int i = 0; i < times; i++)
            {
                if (i > 0) { Thread.Sleep(interval); }
                using (var client = new TcpClient())
                {
                    try
                    {
                        if (client.ConnectAsync(parts[0], port).Wait(timeout)) { return new PingResult { Status = true }; }
                    }
                    catch (AggregateException)
                    {
                    }
                }
            }
            return new PingResult { Status = false };
        }
    }
}
