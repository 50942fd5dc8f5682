using System;

namespace HandyModule
{
    public enum ConnectType
    {
        None,
        Serial,
        EthernetSocket,
        COM = Serial,
        Tcp = EthernetSocket,
        TCP = EthernetSocket,
    }

    /// <summary>How a device is reached: a serial port number and baud rate, or an IP address and port.</summary>
    public class ConnectArgs
    {
        public ConnectType Type { get; set; } = ConnectType.None;
        public int ComPort { get; set; } = 1;
        public int Baudrate { get; set; } = 115200;
        public string IPAdress { get; set; } = "127.0.0.1";
        public int IPPort { get; set; } = 8050;

        public override string ToString() => Type == ConnectType.Serial ? $"COM{ComPort},{Baudrate}" : Type == ConnectType.None ? "None" : $"{IPAdress}:{IPPort}";
    }

    public class ReceivedEventArgs<T> : EventArgs
    {
        public ReceivedEventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }

    /// <summary>The toolkit's message arguments, under the device library's namespace.</summary>
    public class MessagedEventArgs : HandyToolkit.MessagedEventArgs
    {
        public MessagedEventArgs(string message, Exception exception = null)
            : base(message, exception)
        {
        }
    }
}
