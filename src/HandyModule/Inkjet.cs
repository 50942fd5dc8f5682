/*
 * Talks to an inkjet device over a serial port or a TCP socket, sending framed ASCII commands and
 * waiting for a short reply. Every receive path feeds the same framing: a readPrefix byte empties
 * dataBuffer, other bytes are appended, and the frame so far is passed to RequestHandle.
 * RequestHandle completes the pending DeviceResult and signals requestReset. SendData registers
 * that pending request, writes the bytes and waits on the event for up to ExecuteTimeout
 * milliseconds. The call order is OpenConnect, then StartJob, which uses a polling thread when
 * JobEnable is set and otherwise the serial event or chained asynchronous socket receives; StopJob
 * and CloseConnect undo them.
 */
using System;
using System.Net;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Threading;


namespace HandyModule
{
    public class Inkjet
    {
        /// <summary>
        /// StartJob sets this and StopJob clears it. While it is false, ReadCallback ignores data
        /// and does not start another receive.
        /// </summary>
        private bool running;

        private const int bufferSize = 4096;
        /// <summary>
        /// Raw socket receive buffer, shared by SocketReadData and ReadCallback.
        /// </summary>
        private readonly byte[] sockBuffer = new byte[bufferSize];
        /// <summary>
        /// Holds the current reply frame: the bytes after the most recent readPrefix byte, up to
        /// 4096. Further bytes are dropped until the next readPrefix byte.
        /// </summary>
        private readonly byte[] dataBuffer = new byte[bufferSize];
        /// <summary>
        /// Length of the frame in dataBuffer. It persists across reads, so a reply split over
        /// several reads keeps growing until a readPrefix byte resets it.
        /// </summary>
        private int bufferLength = 0;

        //发送指令
        private readonly byte[] sendPrefix = { 0x1B, 0x53 };
        private readonly byte[] sendSuffix = { 0x0D, 0x0A };
        /// <summary>
        /// A received byte equal to this value starts a new frame and is not stored itself.
        /// </summary>
        private readonly byte[] readPrefix = { 0x18 };

        //联机询问                              
        private readonly byte[] onlineInquiry = { 0x41, 0x4B };

        //清空缓冲数据              
        private readonly byte[] clearCache = { 0x37, 0x37 };

        //传送数据              
        private readonly byte[] sendData = { 0x31, 0x31 };

        /// <summary>
        /// When true, SendMethod adds one checksum byte after the payload.
        /// </summary>
        public bool CRCEnable { get; set; } = true;
        /// <summary>
        /// When true, SendMethod wraps the payload in sendPrefix, the sendData command bytes and
        /// sendSuffix. When false, the payload goes out as bare ASCII.
        /// </summary>
        public bool SendEnable { get; set; } = true;


        private ConnectType type;
        public event EventHandler<ReceivedEventArgs<byte[]>> OnReceivedEvent;
        public event EventHandler<MessagedEventArgs> OnMessagedEvent;


        private Socket workSocket = null;
        private SerialPort serial = null;


        //连接返回时间
        public int ExecuteTimeout { get; set; } = 500;
        /// <summary>
        /// Must be chosen before StartJob: true runs WorkCycle on its own thread, false uses the
        /// serial DataReceived event or chained socket BeginReceive calls.
        /// </summary>
        public bool JobEnable { get; set; }
        /// <summary>
        /// Checks only the transport set by the last OpenConnect. For any other type value the
        /// result is false.
        /// </summary>
        public bool Connected
        {
            get
            {
                bool result = false;
                switch (type)
                {
                    case ConnectType.Serial:
                        result = serial != null && serial.IsOpen;
                        break;
                    case ConnectType.EthernetSocket:
                        result = (workSocket != null && workSocket.Connected);
                        break;
                }
                return result;
            }
        }
        public bool Running
        {
            get { return running; }
        }

        /// <summary>
        /// Loop flag for WorkCycle. StopJob sets it and then joins the thread.
        /// </summary>
        private bool exitThread = false;
        private Thread thread;
        /// <summary>
        /// ConnectCallback and RequestHandle set this event. OpenConnect and SendData reset it
        /// before starting their operation and then wait on it.
        /// </summary>
        private readonly ManualResetEvent requestReset;
        /// <summary>
        /// The single outstanding request. It is non-null only while SendData runs, so bytes that
        /// arrive outside that window complete nothing.
        /// </summary>
        private DeviceResult requestResult;

        public Inkjet(bool jobEnable = false)
        {
            this.JobEnable = jobEnable;
            this.requestReset = new ManualResetEvent(false);
        }

        /// <summary>
        /// Polls the active transport about once per millisecond until exitThread is set. The
        /// Sleep(1) keeps the loop from spinning the CPU.
        /// </summary>
        private void WorkCycle()
        {
            do
            {
                if (this.type == ConnectType.Serial)
                {
                    this.SerialReadData();
                }
                else if (this.type == ConnectType.EthernetSocket)
                {
                    this.SocketReadData();
                }

                Thread.Sleep(1);
            } while (!exitThread);
        }


        private void SerialReadData()
        {
            // The instance lock serialises the polling reads and their updates to the shared frame
            // buffer.
            lock (this)
            {
                try
                {
                    // Reads only the bytes already waiting. The frame built so far goes to
                    // RequestHandle after every batch, so a pending request can be completed with
                    // a partial reply.
                    int count = serial.BytesToRead;
                    if (count > 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            byte bt = (byte)serial.ReadByte();
                            if (bt == readPrefix[0])
                            {
                                Array.Clear(dataBuffer, 0, bufferSize);
                                bufferLength = 0;
                            }
                            else if (bufferLength < bufferSize)
                            {
                                dataBuffer[bufferLength] = bt;
                                bufferLength++;
                            }
                        }
                        byte[] bytes = new byte[bufferLength];
                        Array.Copy(dataBuffer, bytes, bufferLength);
                        this.RequestHandle(bytes);
                    }
                }
                catch (Exception e)
                {
                    this.OnMessagedEvent?.Invoke(this, new MessagedEventArgs(e.Message, e));
                }
            }
        }


        private void SocketReadData()
        {
            lock (this)
            {
                try
                {
                    // Poll waits at most 100 microseconds, so the work thread does not block in
                    // Receive when no data is waiting.
                    if (workSocket.Poll(100, SelectMode.SelectRead))
                    {
                        workSocket.ReceiveTimeout = 500;
                        int count = workSocket.Receive(sockBuffer, sockBuffer.Length, SocketFlags.None);
                        byte[] bytesInfor = new byte[count];
                        Array.Copy(sockBuffer, 0, bytesInfor, 0, count);
                        // A readable socket that returns 0 bytes has been closed by the peer, and
                        // nothing is passed on in that case.
                        if (count > 0)
                        {
                            foreach (byte bt in bytesInfor)
                            {
                                if (bt == readPrefix[0])
                                {
                                    Array.Clear(dataBuffer, 0, bufferSize);
                                    bufferLength = 0;
                                }
                                else if (bufferLength < bufferSize)
                                {
                                    dataBuffer[bufferLength] = bt;
                                    bufferLength++;
                                }
                            }
                            byte[] bytes = new byte[bufferLength];
                            Array.Copy(dataBuffer, bytes, bufferLength);
                            this.RequestHandle(bytes);
                        }
                    }
                }
                catch (SocketException e)
                {
                    // Only HostDown and ConnectionReset are reported. Other socket errors are
                    // ignored and the loop simply polls again.
                    if (e.SocketErrorCode == SocketError.HostDown)
                    {
                        this.OnMessagedEvent?.Invoke(this, new MessagedEventArgs(e.Message, e));
                    }
                    if (e.SocketErrorCode == SocketError.ConnectionReset)
                    {
                        this.OnMessagedEvent?.Invoke(this, new MessagedEventArgs(e.Message, e));
                    }
                }
            }
        }


        private void SerialDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Waits half of ExecuteTimeout before reading so that bytes arriving in that time are
            // read in one pass. With the default of 500, 250 ms of SendData's 500 ms wait are
            // spent here before the reply is read.
            Thread.Sleep(ExecuteTimeout / 2);
            int count = serial.BytesToRead;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    byte bt = (byte)serial.ReadByte();
                    if (bt == readPrefix[0])
                    {
                        Array.Clear(dataBuffer, 0, bufferSize);
                        bufferLength = 0;
                    }
                    else if (bufferLength < bufferSize)
                    {
                        dataBuffer[bufferLength] = bt;
                        bufferLength++;
                    }
                }
                byte[] bytes = new byte[bufferLength];
                Array.Copy(dataBuffer, bytes, bufferLength);
                this.RequestHandle(bytes);
            }
        }


        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // workSocket is set before EndConnect. After a failed connect it therefore still
                // refers to the closed socket, and Connected reports false.
                workSocket = (Socket)ar.AsyncState;
                workSocket.EndConnect(ar);
                this.OnMessagedEvent?.Invoke(this, new MessagedEventArgs($"已连接服务器"));
                // Releases OpenConnect's wait early on success. On failure the event is not set,
                // so OpenConnect waits the full ExecuteTimeout.
                this.requestReset.Set();
            }
            catch (SocketException se)
            {
                string info;
                if (se.NativeErrorCode.Equals(10060))
                {
                    info = $"{type} 无法连接: error code {se.NativeErrorCode}!";
                }
                else if (se.NativeErrorCode.Equals(10061))
                {
                    info = $"{type} 主动拒绝正在重连: error code {se.NativeErrorCode}!";
                }
                else if (se.NativeErrorCode.Equals(10053))
                {
                    info = $"{type} 主动断开连接: error code {se.NativeErrorCode}! ";
                }
                else
                {
                    info = $"Disconnected: error code {se.NativeErrorCode}!";
                }
                this.OnMessagedEvent?.Invoke(this, new MessagedEventArgs(info, se));
                ((Socket)ar.AsyncState).Close();
            }
        }

        private void ReadCallback(IAsyncResult ar)
        {
            // Returns at once when no socket is set. The socket is copied to a local so that a
            // later change of workSocket does not affect this pass.
            if (workSocket == null) return;
            Socket device = workSocket;
            try
            {
                if (this.running)
                {
                    if (device != null)
                    {
                        int Count = device.EndReceive(ar);		//读取客户端发送的数据
                        if (Count > 0)
                        {
                            byte[] bytesInfor = new byte[Count];
                            Array.Copy(sockBuffer, 0, bytesInfor, 0, Count);
                            if (!JobEnable)
                            {
                                // The next receive starts before the bytes are parsed, chaining
                                // the receives. A zero-byte read, or running being false, ends the
                                // chain, and only StartJob starts it again.
                                device.BeginReceive(sockBuffer, 0, sockBuffer.Length, SocketFlags.None, new AsyncCallback(ReadCallback), workSocket);
                            }
                            foreach (byte bt in bytesInfor)
                            {
                                if (bt == readPrefix[0])
                                {
                                    Array.Clear(dataBuffer, 0, bufferSize);
                                    bufferLength = 0;
                                }
                                else if (bufferLength < bufferSize)
                                {
                                    dataBuffer[bufferLength] = bt;
                                    bufferLength++;
                                }
                            }
                            byte[] bytes = new byte[bufferLength];
                            Array.Copy(dataBuffer, bytes, bufferLength);
                            this.RequestHandle(bytes);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("接收数据失败", e));
            }
        }


        private void RequestHandle(byte[] bytes)
        {
            // Copied to a local so that SendData clearing the field between the check and the use
            // cannot cause a null reference.
            var request = requestResult;
            if (request != null)
            {
                // The reply is also stored as text decoded with the system default code page.
                request.Complete(true, bytes, Encoding.Default.GetString(bytes));
                requestReset.Set();
            }
        }
        private void ReceiveHandle(byte[] bytes)
        {
            OnReceivedEvent?.Invoke(this, new ReceivedEventArgs<byte[]>(bytes));
        }


        public bool OpenConnect(ConnectArgs args)
        {
            // Any other connection type returns false without opening anything.
            switch (args.Type)
            {
                case ConnectType.Serial:
                    return this.OpenConnect(args.ComPort, args.Baudrate);
                case ConnectType.EthernetSocket:
                    return this.OpenConnect(args.IPAdress, args.IPPort);
            }
            return false;
        }


        public bool OpenConnect(int n_ComPort, int n_BaudRate = 115200, int n_Bits = 8)
        {
            type = ConnectType.Serial;
            try
            {
                // Opens COM followed by the number, with 8 data bits, no parity and one stop bit.
                // For example, n_ComPort 3 opens COM3 at 115200 baud by default.
                serial = new SerialPort
                {
                    ReadBufferSize = bufferSize,
                    WriteBufferSize = bufferSize,
                    BaudRate = n_BaudRate,
                    DataBits = n_Bits,
                    Parity = Parity.None,
                    StopBits = StopBits.One,
                    PortName = "COM" + n_ComPort.ToString()
                };
                serial.Open();
                return serial.IsOpen;
            }
            catch (Exception e)
            {
                this.OnMessagedEvent?.Invoke(this, new MessagedEventArgs("打开设备失败", e));
                return false;
            }
        }


        public bool OpenConnect(string addr, int port = 8050)
        {
            type = ConnectType.EthernetSocket;
            try
            {
                // Create a TCP/IP socket.
                Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
                {
                    SendTimeout = 1000
                };
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Debug, true);
                // IPAddress.Parse throws on malformed text, which is caught below and returns
                // false. The socket is created for IPv4 only.
                var remote = new IPEndPoint(IPAddress.Parse(addr), port);
                // The reset runs before BeginConnect, so a callback that finishes at once still
                // ends the wait.
                requestReset.Reset();
                client.BeginConnect(remote, new AsyncCallback(ConnectCallback), client);
                // Waits at most ExecuteTimeout. A connect that finishes later still makes this
                // return false, even though the callback may then set workSocket.
                requestReset.WaitOne(ExecuteTimeout);
                return client.Connected;
            }
            catch (Exception e)
            {
                this.OnMessagedEvent?.Invoke(this, new MessagedEventArgs("打开设备失败", e));
                return false;
            }
        }

        /// <summary>
        /// Closes only the transport of the last OpenConnect and does not stop the job. Ending the
        /// polling thread and detaching the serial handler is StopJob's work.
        /// </summary>
        public void CloseConnect()
        {
            if (type == ConnectType.Serial)
            {
                if (serial != null)
                {
                    if (!serial.IsOpen) return;
                    serial.Close();
                }
            }
            else if (type == ConnectType.EthernetSocket)
            {
                var socket = workSocket;
                if (socket == null) return;
                socket.SafeClose();
            }
        }

        /// <summary>
        /// Returns false without starting anything when the device is not connected.
        /// </summary>
        public bool StartJob()
        {
            if (!this.Connected) return false;

            if (this.JobEnable)
            {
                exitThread = false;
                thread = new Thread(WorkCycle) { IsBackground = true };      //创建一个工作线程               
                thread.Start();
            }
            else
            {
                if (type == ConnectType.Serial)
                {
                    // Removing the handler before adding it keeps a repeated StartJob from
                    // attaching it twice.
                    serial.DataReceived -= SerialDataReceived;
                    serial.DataReceived += SerialDataReceived;
                }
                else if (type == ConnectType.EthernetSocket)
                {
                    workSocket.BeginReceive(sockBuffer, 0, sockBuffer.Length, SocketFlags.None, new AsyncCallback(ReadCallback), workSocket);
                }
            }
            // Set after the receive path is in place; ReadCallback discards data while this is
            // false.
            running = true;
            return true;
        }

        /// <summary>
        /// Stops the receive even when the link is already down, and then returns false.
        /// </summary>
        public bool StopJob()
        {
            if (serial != null)
            {
                serial.DataReceived -= SerialDataReceived;
            }
            if (this.JobEnable)
            {
                exitThread = true;
                // Join blocks until WorkCycle finishes its current pass and sees exitThread.
                thread?.Join();
            }
            // Clearing this makes ReadCallback skip the next completed receive without re-arming,
            // which ends the socket receive chain.
            running = false;
            if (!this.Connected) return false;
            return true;
        }

        public bool SendMethod(string data)
        {
            // Builds the frame in a 4096-byte scratch buffer in this order: sendPrefix, sendData,
            // the ASCII payload, an optional checksum, then sendSuffix. With data "AB" and
            // CRCEnable, 2+2+2 bytes are summed, the checksum is byte 7 and the suffix brings the
            // total to 9. A payload longer than the buffer minus the framing throws
            // IndexOutOfRangeException.
            int index = 0;
            string symbol = "send";
            byte[] bytes = new byte[bufferSize];
            
            if (this.SendEnable)
            {

                foreach (byte bt in sendPrefix)
                {
                    bytes[index] = bt;
                    index++;
                }

                foreach (byte bt in sendData)
                {
                    bytes[index] = bt;
                    index++;
                }

                // Encoding.ASCII replaces characters outside ASCII with '?', so the payload length
                // equals the string length.
                foreach (byte bt in Encoding.ASCII.GetBytes(data.ToString()))
                {
                    bytes[index] = bt;
                    index++;
                }

                if (CRCEnable)
                {
                    // The checksum covers everything before it (prefix, command bytes and payload)
                    // but not the suffix.
                    byte[] ebytes = new byte[index];
                    Array.Copy(bytes, ebytes, index);
                    bytes[index] = this.CheckSum(ebytes);
                    index++;
                }

                foreach (byte bt in sendSuffix)
                {
                    bytes[index] = bt;
                    index++;
                }
            }
            else
            {
                // Without SendEnable only the bare payload is sent, and CRCEnable has no effect in
                // this branch.
                foreach (byte bt in Encoding.ASCII.GetBytes(data.ToString()))
                {
                    bytes[index] = bt;
                    index++;
                }
            }
            byte[] ebytes1 = new byte[index];
            Array.Copy(bytes, ebytes1, index);

            // 执行指令
            if (this.SendData(ebytes1, symbol, true, out byte[] rec, out string info) && rec != null && rec.Length == 3) //发送数据
            {
                // Only a reply of exactly three bytes is examined. One fixed triple means success,
                // a second triple is reported as a checksum error, and anything else is reported
                // with its first byte in hex.
                if (rec[0] == 0x4F && rec[1] == 0x4B && rec[2] == 0x32)
                {
                    return true;
                }
                else
                {
                    if (rec[0] == 0x45 && rec[1] == 0x30 && rec[2] == 0x31)
                    {
                        this.OnMessagedEvent?.Invoke(this, new MessagedEventArgs($"{symbol}数据校验错误;"));
                        return false;
                    }
                    else
                    {
                        this.OnMessagedEvent?.Invoke(this, new MessagedEventArgs($"{symbol}指令接收反馈有误;{rec[0].ToString("X")}"));
                        return false;
                    }
                }
            }
            else
            {
                // Also reached when a reply arrived but was not three bytes long. In that case
                // info holds the request's message.
                this.OnMessagedEvent?.Invoke(this, new MessagedEventArgs($"{symbol}指令发送失败;{info}"));
            }
            return false;
        }

        //@param byte[] sendByte 发送字节流
        //@param string symbol 发送数据的行为名称，用于事件消息输出
        //@param bool ackState 是否需要返回
        //@param out string info 输出的消息内容
        private bool SendData(byte[] sendByte, string symbol, bool ackState, out byte[] readByte, out string info)
        {
            if (!this.Connected)
            {
                info = $"设备未连接！";
                readByte = null;
                return false;
            }
            // The request is registered and the event reset before writing, so a reply that
            // arrives immediately still finds it.
            requestResult = new DeviceResult(symbol, sendByte);
            requestReset.Reset();
            bool result;
            
            //执行命令
            try
            {
                if (type == ConnectType.Serial)
                {
                    serial.Write(sendByte, 0, sendByte.Length);
                }
                else if (type == ConnectType.EthernetSocket)
                {
                    workSocket.Send(sendByte);
                }
                
            }
            catch (Exception e)
            {
                // A write error is only reported. The method still waits for a reply and returns
                // the request's result.
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("发送数据时发生错误", e));
            }


            if (ackState)
            {
                //等下返回
                requestReset.WaitOne(ExecuteTimeout);

                // These values come from the request whether or not a reply signalled before the
                // timeout. Each receive pass completes the request again with the frame so far, so
                // the values reflect the latest pass.
                readByte = requestResult.ReadByte;
                info = requestResult.Message;
                result = requestResult.Result;
            }
            else
            {
                // Without an acknowledgement the send counts as successful, even if the write
                // above failed.
                info = "";
                readByte = null;
                result = true;
            }
            // Cleared so that bytes arriving after this call complete nothing.
            requestResult = null;
            return result;
        }

        private byte CheckSum(byte[] srcByte)
        {
            // Sums every byte into an int starting from the first byte, so that byte is counted
            // twice, then keeps the low 8 bits. For 1B 53 31 31 the sum is 27+27+83+49+49 = 235,
            // returned as 0xEB. An empty array would throw, but SendMethod always passes at least
            // the four framing bytes.
            int checkTemp = srcByte[0];
            for (int i = 0; i < srcByte.Length; i++)
            {
                checkTemp += srcByte[i];
            }
            return (byte)(checkTemp % 256);
        }

    }


}
