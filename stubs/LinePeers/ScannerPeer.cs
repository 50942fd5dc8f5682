// Stands in for the line's code scanner on TCP: every code given to it goes to the connected
// clients as one line ended by CR LF.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LinePeers
{
    public class ScannerPeer : TcpPeer
    {
        public ScannerPeer(string address) : base(address)
        {
        }

        /// <summary>Sends one code; waits up to 2 s for a client when none is connected.</summary>
        public void Send(string code)
        {
            SpinWait.SpinUntil(() => { lock (Clients) return Clients.Count > 0; }, 2000);
            byte[] line = Encoding.UTF8.GetBytes(code + "\r\n");
            lock (Clients) Clients.ForEach(c => c.Write(line, 0, line.Length));
        }

        /// <summary>Sends each line read from the reader (e.g. standard input) as a code.</summary>
        public ScannerPeer ReadFrom(TextReader reader)
        {
            new Thread(() =>
            {
                string code;
                while ((code = reader.ReadLine()) != null) Send(code);
            }) { IsBackground = true }.Start();
            return this;
        }

        protected override void Serve(NetworkStream stream)
        {
            // A scanner only talks; whatever the client sends is dropped until it leaves.
            var buffer = new byte[256];
            while (stream.Read(buffer, 0, buffer.Length) > 0)
            {
            }
        }
    }
}
