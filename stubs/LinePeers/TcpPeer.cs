// Base of the TCP stand-ins: listens on "host:port" (port 0 takes a free one) and serves each
// client on its own thread until it leaves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LinePeers
{
    public abstract class TcpPeer : IDisposable
    {
        private readonly TcpListener listener;
        protected readonly List<NetworkStream> Clients = new List<NetworkStream>();

        protected TcpPeer(string address)
        {
            string[] parts = address.Split(':');
            listener = new TcpListener(IPAddress.Parse(parts[0]), int.Parse(parts[1]));
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    NetworkStream stream = client.GetStream();
                    lock (Clients) Clients.Add(stream);
                    new Thread(() =>
                    {
                        try
                        {
                            Serve(stream);
                        }
                        catch (Exception)
                        {
                        }
                        lock (Clients) Clients.Remove(stream);
                        client.Close();
                    }) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        /// <summary>Serves one client; returns or throws when it leaves.</summary>
        protected abstract void Serve(NetworkStream stream);

        protected static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int offset = 0; offset < count;)
            {
                int n = stream.Read(buffer, offset, count - offset);
                if (n <= 0) throw new EndOfStreamException();
                offset += n;
            }
            return buffer;
        }

        public void Dispose()
        {
            listener.Stop();
            lock (Clients) Clients.ForEach(c => c.Close());
        }
    }
}
