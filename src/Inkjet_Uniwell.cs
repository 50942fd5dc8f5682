/*
 * Drives an inkjet printer over Modbus, as RTU on a serial port or as TCP, through an IoTClient
 * client that OpenConnect creates or replaces. StartJob reads the counter and variable registers
 * and, when JobEnable is set, starts a background thread that polls the counter. SendPrintData
 * writes each variable's text to its register and sets complete, which arms the poll. When the
 * counter rises above its stored value, the thread stores it, clears complete and raises
 * OnReceivedEvent with DeviceSignal.OK. The calls go in this order: OpenConnect, StartJob,
 * SendPrintData for each print, then StopJob.
 */
using HandyModule;
using IoTClient;
using IoTClient.Clients.Modbus;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace ICRSystem
{
    public class Inkjet_Uniwell
    {
        #region 字段

        /// <summary>
        /// Set before the connection attempt, so it records the transport chosen by the last
        /// OpenConnect call even when opening fails.
        /// </summary>
        private ConnectType type;

        /// <summary>
        /// Stays null until the first OpenConnect, and each later OpenConnect closes the previous
        /// client before replacing it.
        /// </summary>
        private IModbusClient client;

        private Thread thread = null;

        /// <summary>
        /// Handshake flag: SendPrintData sets it, and WorkCycle clears it once the counter
        /// advances; while it is false the loop reads nothing.
        /// </summary>
        private bool complete;

        /// <summary>
        /// Set by a successful StartJob and cleared by StopJob, whether or not JobEnable started a
        /// thread.
        /// </summary>
        private bool running;

        /// <summary>
        /// Checked only at the end of each loop pass, so after StopJob sets it the worker may still
        /// finish one read and one 50 ms sleep.
        /// </summary>
        private bool exitThread;

        /// <summary>
        /// Modbus station number passed to every read and write; it is 0 until Station is assigned.
        /// </summary>
        private byte station;

        /// <summary>
        /// Seeded by StartJob, so only counter values above the value read at job start count as
        /// new prints.
        /// </summary>
        private int counter;

        /// <summary>
        /// Filled by StartJob from the addressVariables register.
        /// </summary>
        private Int16 length;

        private readonly ManualResetEvent requestReset;

        /// <summary>
        /// Addresses are strings because the client read and write calls take them that way;
        /// SendPrintData converts its integer keys back to strings for the same reason.
        /// </summary>
        private readonly string addressSwitch = "566";

        private readonly string addressCounter = "525";

        private readonly string addressVariables = "527";
        #endregion

        public int ExecuteTimeout { get; set; } = 500;

        /// <summary>
        /// Raised on the worker thread, not on the thread that called StartJob, so handlers that
        /// touch the UI must marshal back to it.
        /// </summary>
        public event EventHandler<ReceivedEventArgs<DeviceSignal>> OnReceivedEvent;

        /// <summary>
        /// Raised when opening a connection throws, and when a SendPrintData key is not an integer;
        /// in that second case the exception is null.
        /// </summary>
        public event EventHandler<MessagedEventArgs> OnMessagedEvent;

        /// <summary>
        /// Decides in StartJob whether the polling thread is started, and in StopJob whether it is
        /// signalled and joined.
        /// </summary>
        public bool JobEnable { get; set; } = false;

        public Inkjet_Uniwell(bool jobEnable = false)
        {
            JobEnable = jobEnable;
            requestReset = new ManualResetEvent(false);
        }

        #region 属性

        /// <summary>
        /// False before any OpenConnect call, since client is only created there.
        /// </summary>
        public bool Connected => client?.Connected == true;

        public byte Station { set => station = value; }

        public bool Running => running;

        #endregion

        #region 主线程

        /// <summary>
        /// Example: with counter 10 stored and complete set, a read of 11 sets counter to 11,
        /// clears complete and fires the event once; later reads of 11 fire nothing. A failed read
        /// is only logged and retried on the next pass.
        /// </summary>
        private void WorkCycle()
        {
            do
            {
                if (Connected && complete)
                {
                    Result<int> counterResult = client?.ReadInt32(addressCounter, station);

                    if (counterResult.IsSucceed)
                    {
                        // Strictly greater, so an equal value means no new print, and a value
                        // below the stored counter raises nothing until it climbs above it again.
                        if (counterResult.Value > counter)
                        {
                            DebugHelper.WriteLine($"[读取 {addressCounter} 成功]：{counterResult.Value}\t\t耗时：{counterResult.TimeConsuming}ms");

                            counter = counterResult.Value;
                            complete = false;
                            OnReceivedEvent?.Invoke(this, new ReceivedEventArgs<DeviceSignal>(DeviceSignal.OK));
                        }
                    }
                    else
                    {
                        DebugHelper.WriteLine($"[读取 {addressCounter} 失败]：{counterResult.Err}\t\t耗时：{counterResult.TimeConsuming}ms");
                    }
                }
                // Paces the poll, so reads happen at most once every 50 ms plus the read time.
                Thread.Sleep(50);
            } while (!exitThread);
        }
        #endregion

        #region 读写方法

        /// <summary>
        /// Any type other than Serial or Tcp returns false and leaves the current client untouched.
        /// </summary>
        public bool OpenConnect(ConnectArgs args)
        {
            switch (args.Type)
            {
                case ConnectType.Serial:
                    return OpenConnect(args.ComPort, args.Baudrate);

                case ConnectType.Tcp:
                    return OpenConnect(args.IPAdress, args.IPPort);

                default: return false;
            }
        }

        /// <summary>
        /// Builds the port name from the number, so 3 gives "COM3", with one stop bit and no
        /// parity. An exception is reported through OnMessagedEvent, but a failed Open result
        /// returns false with no event.
        /// </summary>
        public bool OpenConnect(int n_ComPort, int n_BaudRate = 115200, int n_Bits = 8)
        {
            type = ConnectType.Serial;

            try
            {
                client?.Close();
                client = new ModbusRtuClient(
                    "COM" + n_ComPort,
                    n_BaudRate,
                    n_Bits,
                    StopBits.One,
                    Parity.None
                );

                return client.Open().IsSucceed;
            }
            catch (Exception e)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("打开设备失败", e));
                return false;
            }
        }

        public bool OpenConnect(string addr, int port = 8050)
        {
            type = ConnectType.Tcp;
            try
            {
                client?.Close();
                client = new ModbusTcpClient(addr, port);

                return client.Open().IsSucceed;
            }
            catch (Exception e)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("打开设备失败", e));
                return false;
            }
        }

        /// <summary>
        /// Does not stop the worker; while disconnected, the worker skips reads because Connected
        /// is false.
        /// </summary>
        public void CloseConnect()
        {
            client?.Close();
        }

        #endregion

        #region 接口方法

        /// <summary>
        /// 开始任务，会开启一个线程来等待读取打印完成信号
        /// </summary>
        public bool StartJob()
        {
            if (!Connected) return false;

            //读取计数器
            Result<int> counterResult = client?.ReadInt32(addressCounter, station);
            // If either read fails, StartJob returns false before any thread starts, and running
            // keeps its old value.
            if (counterResult.IsSucceed)
            {
                DebugHelper.WriteLine($"[读取 {addressCounter} 成功]：{counterResult.Value}\t\t耗时：{counterResult.TimeConsuming}ms");
                counter = counterResult.Value;
            }
            else
            {
                DebugHelper.WriteLine($"[读取 {addressCounter} 失败]：{counterResult.Err}\t\t耗时：{counterResult.TimeConsuming}ms");
                return false;
            }

            //读取变量长度设定
            Result<Int16> variableCountResult = client?.ReadInt16(addressVariables, station);
            if (variableCountResult.IsSucceed)
            {
                DebugHelper.WriteLine($"[读取 {addressVariables} 成功]：{variableCountResult.Value}\t\t耗时：{variableCountResult.TimeConsuming}ms");
                length = variableCountResult.Value;
            }
            else
            {
                DebugHelper.WriteLine($"[读取 {addressVariables} 失败]：{variableCountResult.Err}\t\t耗时：{variableCountResult.TimeConsuming}ms");
                return false;
            }

            if (JobEnable)
            {
                exitThread = false;
                // Each successful StartJob with JobEnable creates a new background thread, so the
                // thread cannot keep the process alive.
                thread = new Thread(WorkCycle) { IsBackground = true };
                thread.Start();
            }
            running = true;
            return true;
        }

        /// <summary>
        /// 停止任务，会关闭线程
        /// </summary>
        public bool StopJob()
        {
            if (JobEnable)
            {
                exitThread = true;
                // Blocks until the loop sees exitThread, which takes at most one read plus 50 ms.
                thread?.Join();
            }
            running = false;
            // When disconnected the worker is still stopped, and this returns false.
            if (!Connected) return false;
            return true;
        }

        public bool StartPrint()
        {
            if (!Connected) return false;

            string add = addressSwitch;
            // StartPrint writes 1 to the switch address and StopPrint writes 2, both as 16-bit
            // shorts.
            short val = 01;

            Result result = client?.Write(add, val, station);
            if (result.IsSucceed)
            {
                DebugHelper.WriteLine($"[写入 {add} 成功]：{val} OK\t\t耗时：{result.TimeConsuming}ms");
            }
            else
            {
                DebugHelper.WriteLine($"[写入 {add} 失败]：{result.Err}\t\t耗时：{result.TimeConsuming}ms");
            }
            return result.IsSucceed;
        }

        public bool StopPrint()
        {
            if (!Connected) return false;

            string add = addressSwitch;
            short val = 02;

            Result result = client?.Write(add, val, station);
            if (result.IsSucceed)
            {
                DebugHelper.WriteLine($"[写入 {add} 成功]：{val} OK\t\t耗时：{result.TimeConsuming}ms");
            }
            else
            {
                DebugHelper.WriteLine($"[写入 {add} 失败]：{result.Err}\t\t耗时：{result.TimeConsuming}ms");
            }
            return result.IsSucceed;
        }

        /// <summary>
        /// Keys must parse as integer register addresses. Each value is ASCII-encoded into a
        /// zero-padded 240-byte buffer and cut off after 240 bytes; for example, "AB12" gives 4
        /// bytes followed by 236 zeros. The method returns true only when every entry is written,
        /// and a non-numeric key counts as a failure. An empty dictionary returns true, since 0
        /// equals 0.
        /// </summary>
        public bool SendPrintData(Dictionary<string, string> variables)
        {
            int success = 0;
            foreach (var item in variables)
            {
                if (int.TryParse(item.Key, out int add))
                {
                    byte[] val = new byte[240];

                    byte[] data = Encoding.ASCII.GetBytes(item.Value);
                    int len = data.Length;
                    if (data.Length > val.Length)
                    {
                        len = val.Length;
                    }
                    Array.Copy(data, val, len);

                    var result = client.Write(add.ToString(), val, station, 16, true);

                    if (result.IsSucceed)
                    {
                        DebugHelper.WriteLine($"[写入 {add} 成功]：{val.Length} OK\t\t耗时：{result.TimeConsuming}ms");
                        success++;
                    }
                    else
                    {
                        DebugHelper.WriteLine($"[写入 {add} 失败]：{result.Err}\t\t耗时：{result.TimeConsuming}ms");
                    }
                }
                else
                {
                    OnMessagedEvent?.Invoke(this, new MessagedEventArgs("喷码机变量名不正确：" + item.Key, null));
                }
            }
            // Set whatever the success count, so polling resumes even when some writes failed.
            complete = true;

            if (success == variables.Count)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
