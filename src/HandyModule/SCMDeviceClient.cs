using System;
using System.IO.Ports;
using System.Threading;

namespace HandyModule
{
    /// <summary>
    /// Control board on a serial line (8N1). Every frame, either way, is 8 bytes:
    /// <code>
    /// AA  addr  cmd  v3 v2 v1 v0  sum
    /// </code>
    /// AA starts the frame, addr is the host address (SetHostAddr), cmd the command or signal byte,
    /// v3..v0 a 32-bit value, high byte first (0 for a command without one), sum the low byte of
    /// the sum of bytes 1 to 6. The board answers each command with a frame of the same address and
    /// command; a frame it sends of its own accord (1A print done, ...) is a signal, raised through
    /// OnReceivedEvent while the job runs.
    /// Commands: F0 set host address (value: the address), F1 online check, A1/A2 start/stop the
    /// user program, B1/B2 check passed/failed, DE alarm, DF reset, E7 packaging ratio; the
    /// hardware parameters go out under their own addresses.
    /// </summary>
    public class SCMDeviceClient
    {
        private const byte head = 0xAA;
        private const byte setHostAddr = 0xF0;
        private const byte checkOnline = 0xF1;

        private SerialPort serial;
        private byte hostAddr;
        private bool running;
        private DeviceResult request;
        private readonly object sendLock = new object();
        private readonly ManualResetEvent replyReset = new ManualResetEvent(false);

        public event EventHandler<ReceivedEventArgs<int>> OnReceivedEvent;
        public event EventHandler<MessagedEventArgs> OnMessagedEvent;

        /// <summary>How long a command waits for the board's answer, in ms.</summary>
        public int ExecuteTimeout { get; set; } = 500;
        public bool Connected => serial != null && serial.IsOpen;

        public bool OpenConnect(int n_ComPort, int n_BaudRate = 115200)
        {
            try
            {
                serial = new SerialPort("COM" + n_ComPort, n_BaudRate, Parity.None, 8, StopBits.One);
                serial.Open();
                var port = serial;
                new Thread(() => ReadFrames(port)) { IsBackground = true }.Start();
                return true;
            }
            catch (Exception e)
            {
                serial = null;
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("打开控制板失败", e));
                return false;
            }
        }

        public void CloseConnect()
        {
            var port = serial;
            serial = null;
            port?.Close();
        }

        public bool StartJob()
        {
            running = true;
            return Connected;
        }

        public bool StopJob()
        {
            running = false;
            return true;
        }

        /// <summary>Tells the board the host address; later frames carry it.</summary>
        public bool SetHostAddr(byte addr)
        {
            hostAddr = addr;
            return SetCommand(setHostAddr, addr);
        }

        public bool CheckOnline()
        {
            return SetCommand(checkOnline);
        }

        /// <summary>
        /// Sends one command and waits for the board to answer it; false when not connected or
        /// when no valid answer comes within ExecuteTimeout.
        /// </summary>
        public bool SetCommand(byte command, int value = 0)
        {
            if (!Connected) return false;
            lock (sendLock)
            {
                byte[] frame = { head, hostAddr, command, (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value, 0 };
                frame[7] = Sum(frame);
                request = new DeviceResult($"控制板指令{command:X2}", frame);
                replyReset.Reset();
                try
                {
                    serial.Write(frame, 0, frame.Length);
                    replyReset.WaitOne(ExecuteTimeout);
                }
                catch (Exception e)
                {
                    OnMessagedEvent?.Invoke(this, new MessagedEventArgs("控制板发送失败", e));
                }
                bool result = request.Result;
                request = null;
                return result;
            }
        }

        private static byte Sum(byte[] frame)
        {
            int sum = 0;
            for (int i = 1; i < 7; i++)
            {
                sum += frame[i];
            }
            return (byte)sum;
        }

        /// <summary>
        /// Gathers frames from the port until it closes: an answer completes the waiting command,
        /// anything else is a signal.
        /// </summary>
        private void ReadFrames(SerialPort port)
        {
            var frame = new byte[8];
            int length = 0;
            Exception error = null;
            while (true)
            {
                int value;
                try
                {
                    value = port.BaseStream.ReadByte();
                }
                catch (Exception e)
                {
                    error = e;
                    value = -1;
                }
                if (value < 0) break;
                if (length == 0 && value != head) continue;
                frame[length++] = (byte)value;
                if (length < frame.Length) continue;
                length = 0;

                var pending = request;
                if (frame[7] != Sum(frame))
                {
                    OnMessagedEvent?.Invoke(this, new MessagedEventArgs("控制板数据校验错误"));
                }
                else if (pending != null && frame[1] == pending.SendByte[1] && frame[2] == pending.SendByte[2])
                {
                    pending.Complete(true, (byte[])frame.Clone(), "OK");
                    replyReset.Set();
                }
                else if (running)
                {
                    OnReceivedEvent?.Invoke(this, new ReceivedEventArgs<int>(frame[2]));
                }
            }
            if (serial == port)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("控制板连接已断开", error));
            }
        }
    }
}
