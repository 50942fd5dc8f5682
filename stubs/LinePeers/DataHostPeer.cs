// Stands in for the line's data host that hands out production batches (SynchroBatchData), with the program's own WorkOrderServer and the batch in datahost.txt.
using HandyProcess.Transport;
using ICRSystem;
using System;
using System.IO;
using System.Linq;

namespace LinePeers
{
    /// <summary>Serves the first line of datahost.txt (14 comma fields), read anew for every request.</summary>
    public sealed class DataHostPeer : IDisposable
    {
        private static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datahost.txt");
        private readonly WorkOrderServer server;

        /// <summary>address: "host:port"; the server takes the port.</summary>
        public DataHostPeer(string address)
        {
            server = new WorkOrderServer(int.Parse(address.Substring(address.LastIndexOf(':') + 1)));
            server.DataEvent += Batch;
            server.Active();
        }

        public void Dispose()
        {
            server.DeActive();
        }

        private static void Batch(out ProcessingResult result)
        {
            string batch = File.ReadAllLines(DataFile).FirstOrDefault(line => line.Trim().Length > 0);
            result = new ProcessingResult
            {
                Success = batch != null,
                Message = batch != null ? "批次下发成功" : "没有待同步批次",
                Data = new ProcessingData { Value = batch ?? string.Empty }
            };
        }
    }
}
