/*
 * Drives a printer over Modbus, through either an RTU client on a serial port or a TCP client, and
 * tracks its print count. After an OpenConnect overload succeeds, StartJob records the station and
 * reads the current count from register 525 and the number of variables from register 531.
 * SendPrintData then writes each field and, if all succeed, writes 1 to register 600 and sets
 * complete. With JobEnable, a background thread polls the count every 500 ms while complete is
 * set, and on a change raises OnReceivedEvent with IKDCounter; StartPrint and StopPrint write 1 or
 * 0 to register 520.
 */
using HandyModule;
using IoTClient.Clients.Modbus;
using IoTClient.Enums;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace ICRSystem
{
    public class Inkjet_Drucker
    {
        private ConnectType type;
        private IModbusClient client;
        private Thread thread;
        /// <summary>
        /// Set from the register-600 write in SendPrintData and cleared by the polling thread on
        /// the first count change, so each successful update yields at most one counter event.
        /// </summary>
        private bool complete;
        private bool running;
        private bool exitThread;
        /// <summary>
        /// Slave address for every read and write; it is set only in StartJob, so writes made
        /// before StartJob use station 0.
        /// </summary>
        private byte station;
        /// <summary>
        /// Last count seen, seeded by StartJob; any read that differs, up or down, counts as one
        /// change.
        /// </summary>
        private int counter;
        /// <summary>
        /// Read in StartJob; SendPrintData rejects any dictionary of a different size, so before
        /// StartJob only an empty one passes.
        /// </summary>
        private short variableCount;

        private readonly ManualResetEvent requestReset;

        private readonly string addressSwitch = "520";           //控制启停打印
        private readonly string addressCounter = "525";          //打印完成计数
        private readonly string addressVariables = "531";        //多少个变量
        public int ExecuteTimeout { get; set; } = 500;

        public event EventHandler<ReceivedEventArgs<DeviceSignal>> OnReceivedEvent;
        public event EventHandler<MessagedEventArgs> OnMessagedEvent;

        public bool JobEnable { get; set; }
        public bool Connected => client?.Connected == true;
        public bool Running => running;

        /// <param name="jobEnable">假如打印机反馈连续观察计数失败, 重新拔插网线可以恢复, 也可以通过单线程循环读取计数</param>
        public Inkjet_Drucker(bool jobEnable = false)
        {
            JobEnable = jobEnable;
            requestReset = new ManualResetEvent(false);
        }
        #region 工作循环
        /// <summary>
        /// The body runs at least once and ends on the first check after StopJob sets exitThread,
        /// so StopJob's Join can wait one 500 ms sleep plus a read. A failed read is only logged
        /// and retried on the next pass.
        /// </summary>
        private void WorkCycle()
        {
            do
            {
                if (Connected && complete)
                {
                    // Function code 4 reads input registers; the Int32 spans the two registers
                    // starting at 525.
                    var result = client?.ReadInt32(addressCounter, station, 4);
                    if (result.IsSucceed)
                    {
                        // E.g. with counter 17 and a read of 18, counter becomes 18, complete goes
                        // false and polling idles until the next SendPrintData.
                        if (result.Value != counter) //计数发生变化
                        {
                            DebugHelper.WriteLine($"[读取 {addressCounter} 成功]：{result.Value}\t\t耗时：{result.TimeConsuming}ms");
                            counter = result.Value;
                            complete = false;
                            OnReceivedEvent?.Invoke(this, new ReceivedEventArgs<DeviceSignal>(DeviceSignal.IKDCounter));
                        }
                    }
                    else
                    {
                        DebugHelper.WriteLine($"[读取 {addressCounter} 失败]：{result.Err}\t\t耗时：{result.TimeConsuming}ms");
                    }
                }
                Thread.Sleep(500);
            }
            while (!exitThread);
        }
        #endregion
        #region 连接
        /// <summary>
        /// Any other connection type returns false and leaves the current client as it is.
        /// </summary>
        public bool OpenConnect(ConnectArgs args)
        {
            switch (args.Type)
            {
                case ConnectType.COM:
                    return OpenConnect(args.ComPort, args.Baudrate);
                case ConnectType.TCP:
                    return OpenConnect(args.IPAdress, args.IPPort);
            }
            return false;
        }
        public bool OpenConnect(int n_ComPort, int n_BaudRate = 115200, int n_Bits = 8)
        {
            type = ConnectType.COM;
            try
            {
                // The previous client is closed before being replaced; exceptions while opening
                // are reported through OnMessagedEvent and give false.
                client?.Close();
                // E.g. port 3 becomes "COM3", with one stop bit and no parity.
                client = new ModbusRtuClient("COM" + n_ComPort, n_BaudRate, n_Bits, StopBits.One, Parity.None);
                return client.Open().IsSucceed;
            }
            catch (Exception ex)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("打开设备失败", ex));
                return false;
            }            
        }
        public bool OpenConnect(string addr, int port = 8050)
        {
            type = ConnectType.TCP;
            try
            {
                client?.Close();
                client = new ModbusTcpClient(addr, port);
                return client.Open().IsSucceed;
            }
            catch (Exception ex)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("打开设备失败", ex));
                return false;
            }
        }
        public void CloseConnect()
        {
            client?.Close();
        }
        #endregion
        #region 打印
        /// <summary>
        /// Both reads must succeed, otherwise it returns false, running stays unchanged and no
        /// thread starts. With JobEnable false no poller runs and count changes are never reported,
        /// though running is still set.
        /// </summary>
        public bool StartJob(byte station)
        {
            if (!Connected) { return false; }
            this.station = station;

            var counterResult = client?.ReadInt32(addressCounter, station, 4);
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

            var variableCountResult = client?.ReadInt16(addressVariables, station, 4);
            if (variableCountResult.IsSucceed)
            {
                DebugHelper.WriteLine($"[读取 {addressVariables} 成功]：{variableCountResult.Value}\t\t耗时：{variableCountResult.TimeConsuming}ms");
                variableCount = variableCountResult.Value;
            }
            else
            {
                DebugHelper.WriteLine($"[读取 {addressVariables} 失败]：{variableCountResult.Err}\t\t耗时：{variableCountResult.TimeConsuming}ms");
                return false;
            }

            if (JobEnable)
            {
                exitThread = false;
                thread = new Thread(WorkCycle) { IsBackground = true };
                thread.Start();
            }            
            running = true;
            return true;
        }
        /// <summary>
        /// The poller is stopped and awaited, and running is cleared even when disconnected; the
        /// return value only reports whether the connection is up.
        /// </summary>
        public bool StopJob()
        {
            if (JobEnable)
            {
                exitThread = true;
                thread?.Join();
            }
            
            running = false;
            if (!Connected) { return false; }
            return true;
        }
        /// <summary>
        /// The write result is logged and returned; the station is the one chosen in StartJob.
        /// </summary>
        public bool StartPrint()
        {
            if (!Connected) { return false; }

            var address = addressSwitch;
            short value = 1;
            var result = client?.Write(address, value, station);

            if (result.IsSucceed)
            {
                DebugHelper.WriteLine($"[写入 {address} 成功]：{value} OK\t\t耗时：{result.TimeConsuming}ms");
            }
            else
            {
                DebugHelper.WriteLine($"[写入 {address} 失败]：{result.Err}\t\t耗时：{result.TimeConsuming}ms");
            }

            return result.IsSucceed;
        }
        public bool StopPrint()
        {
            if (!Connected) { return false; }

            var address = addressSwitch;
            short value = 0;
            var result = client?.Write(address, value, station);

            if (result.IsSucceed)
            {
                DebugHelper.WriteLine($"[写入 {address} 成功]：{value} OK\t\t耗时：{result.TimeConsuming}ms");
            }
            else
            {
                DebugHelper.WriteLine($"[写入 {address} 失败]：{result.Err}\t\t耗时：{result.TimeConsuming}ms");
            }

            return result.IsSucceed;
        }
        // 更新变量
        public bool SendPrintData(Dictionary<string, string> variables)
        {
            if (variables.Count != variableCount)
            {
                DebugHelper.WriteLine("变量数量与机器中不一致." + variableCount);
                return false;
            }
            var successCount = variableCount;
            foreach (var variable in variables)
            {
                if (int.TryParse(variable.Key, out var position))
                {
                    var bufferValue = new byte[120];
                    // ASCII encoding turns non-ASCII characters into '?'; text over 120 bytes is
                    // cut off, shorter text is padded with zero bytes.
                    var textBytes = Encoding.ASCII.GetBytes(variable.Value);
                    var byteCount = textBytes.Length;
                    if (textBytes.Length > bufferValue.Length) { byteCount = bufferValue.Length; }
                    Array.Copy(textBytes, bufferValue, byteCount);

                    //高低位交换
                    for (int index = 0; index < bufferValue.Length; index += 2)
                    {
                        if (index + 1 < bufferValue.Length)
                        {
                            // E.g. "AB" occupies bytes 0 and 1 as 'A','B' and leaves as 'B','A';
                            // zero padding is unaffected.
                            byte temp = bufferValue[index];
                            bufferValue[index] = bufferValue[index + 1];
                            bufferValue[index + 1] = temp;
                        }
                    }

                    var result = client.Write(position.ToString(), bufferValue, station, isReverse: true);
                    if (result.IsSucceed)
                    {
                        DebugHelper.WriteLine($"[写入 {position} 成功]：{bufferValue.Length} OK\t\t耗时：{result.TimeConsuming}ms");
                    }
                    else
                    {
                        DebugHelper.WriteLine($"[写入 {position} 失败]：{result.Err}\t\t耗时：{result.TimeConsuming}ms");
                        successCount--;
                    }
                }
                else
                {
                    OnMessagedEvent?.Invoke(this, new MessagedEventArgs("喷码机变量名不正确：" + variable.Key));
                    successCount--;
                }
            }
            // The final register is written only when every field was written.
            if (successCount == variableCount)
            {
                // complete takes the result of this write, so a failed notification leaves the
                // poller idle.
                complete = client.Write("600", (short)1, station).IsSucceed; // 提示打印机更新
                return complete;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
