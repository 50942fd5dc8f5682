using System.Net.Sockets;

namespace HandyModule
{
    /// <summary>
    /// Signals a device raises. A coder's print counter moving on is its print done, so IKDCounter
    /// is Done under the name the Modbus coder gives it.
    /// </summary>
    public enum DeviceSignal
    {
        Done,
        OK,
        IKDCounter = Done,
    }

    /// <summary>
    /// One request sent to a device and the reply it got; until Complete is called it reports no
    /// reply.
    /// </summary>
    public class DeviceResult
    {
        public DeviceResult(string symbol, byte[] sendByte)
        {
            SendByte = sendByte;
            Message = symbol + "无应答";
        }

        public byte[] SendByte { get; }
        public bool Result { get; private set; }
        public byte[] ReadByte { get; private set; }
        public string Message { get; private set; }

        public void Complete(bool result, byte[] readByte, string message)
        {
            ReadByte = readByte;
            Message = message;
            Result = result;
        }
    }

    public static class SocketExtensions
    {
        /// <summary>Shuts the socket down and closes it; a socket already gone is simply closed.</summary>
        public static void SafeClose(this Socket socket)
        {
            try
            {
                if (socket.Connected)
                {
                    socket.Shutdown(SocketShutdown.Both);
                }
            }
            catch (SocketException)
            {
            }
            catch (System.ObjectDisposedException)
            {
            }
            socket.Close();
        }
    }
}
