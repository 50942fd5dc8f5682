// Stands in for the IoTClient library's Siemens S7 client: no PLC is reached, the values written
// while open are kept in memory.
using IoTClient.Common.Enums;
using System.Collections.Generic;

namespace IoTClient.Common.Enums
{
    public enum SiemensVersion
    {
        S7_200Smart,
    }
}

namespace IoTClient.Clients.PLC
{
    public class SiemensClient
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public SiemensClient(SiemensVersion version, string ip, int port, byte slot, byte rack, int timeout)
        {
        }

        public bool Connected { get; private set; }

        /// <summary>
        /// Open only marks the client connected and ignores every constructor argument, whereas
        /// IoTClient's SiemensClient opens a TCP connection to the PLC.
        /// </summary>
        public Result Open()
        {
            Connected = true;
            return new Result { IsSucceed = true };
        }

        public Result Close()
        {
            Connected = false;
            return new Result { IsSucceed = true };
        }

        public Result Write(string address, bool value) => Keep(address, value);

        public Result Write(string address, short value) => Keep(address, value);

        public Result Write(string address, int value) => Keep(address, value);

        private Result Keep(string address, object value)
        {
            if (!Connected) return new Result { Err = "PLC未连接" };
            lock (values) values[address] = value;
            return new Result { IsSucceed = true };
        }
    }
}
