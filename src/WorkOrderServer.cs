/*
 * Listens on a TCP port for text commands, asks the DataEvent subscriber for order or batch data
 * and answers with it as a hex-encoded line. A received payload has CRLF removed and is split on
 * '&', and its first field selects the command. Both known commands call SynchroBatchData to build
 * a "flag&message&data" string and put the command name in front of it. The whole reply is turned
 * into UTF-16LE hex by GetUnicodeByString before CRLF is appended. The other handlers only log
 * connection and send events, and Active and DeActive start and stop listening.
 */
using HandyProcess.Transport;
using System;
using System.Text;
using System.Threading;



namespace ICRSystem
{
    /// <summary>
    /// 订单服务器
    /// </summary>
    public class WorkOrderServer
    {
        private readonly HandyToolkit.SimpleServer simpleServer;
        /// <summary>
        /// Command words are matched exactly and case-sensitively against the first '&amp;' field,
        /// and each is echoed back as the reply prefix.
        /// </summary>
        const string SelectOrderInfo = "SelectOrderInfo";
        const string SynchroBatchDataCMD = "SynchroBatchData";
        const string CRLF = "\r\n";
        public bool Unicode { get; set; }
        /// <summary>
        /// True only while a received payload is being handled; the finally block resets it.
        /// </summary>
        public bool ReceiveFlag { get; set; }
        /// <summary>
        /// Subscribers supply data only through result; with several subscribers the last one
        /// invoked wins.
        /// </summary>
        public delegate void DataEventHandler(out ProcessingResult result);
        public event DataEventHandler DataEvent;
        public WorkOrderServer(int port)
        {
            // Only creates the server and subscribes the handlers; nothing listens until Active is
            // called.
            this.simpleServer = new HandyToolkit.SimpleServer(port);

            this.simpleServer.OnConnectEvent += new EventHandler<HandyToolkit.SocketMessagedEventArgs>(SimpleServer_OnConnectEvent);
            this.simpleServer.OnDisconnectEvent += new EventHandler<HandyToolkit.SocketMessagedEventArgs>(SimpleServer_OnDisconnectEvent);
            this.simpleServer.OnReceivedEvent += new EventHandler<HandyToolkit.SocketReceivedEventArgs>(SimpleServer_OnReceivedEvent);
            this.simpleServer.OnSendTextEvent += new EventHandler<HandyToolkit.SocketMessagedEventArgs>(SimpleServer_OnSendTextEvent);
            this.simpleServer.OnSendFileEvent += new EventHandler<HandyToolkit.SocketMessagedEventArgs>(SimpleServer_OnSendFileEvent);
            this.simpleServer.OnMessagedEvent += new EventHandler<HandyToolkit.MessagedEventArgs>(SimpleServer_OnMessagedEvent);
            this.simpleServer.OnListenEvent += new EventHandler<HandyToolkit.SocketMessagedEventArgs>(SimpleServer_OnListenEvent);
        }
        #region "[ Handler ]"
        private void SimpleServer_OnListenEvent(object sender, HandyToolkit.SocketMessagedEventArgs e)
        {
            HandyToolkit.DebugHelper.WriteLine("本地服务[{0}]侦听就绪", this.simpleServer.Port.ToString());
        }
        private void SimpleServer_OnMessagedEvent(object sender, HandyToolkit.MessagedEventArgs e)
        {
            var name = simpleServer.Port.ToString();

            HandyToolkit.DebugHelper.WriteLine("本地服务[{0}]出现错误:错误信息-{1}", name, e.Exception.Message);
        }
        private void SimpleServer_OnSendFileEvent(object sender, HandyToolkit.SocketMessagedEventArgs e)
        {
            var name = simpleServer.Port.ToString();
            // The log label is the port, plus "/" and the remote endpoint when the socket is still
            // connected.
            if (e.Socket != null && e.Socket.Connected)
            {
                name += "/";
                name += e.Socket.RemoteEndPoint.ToString();
            }
            HandyToolkit.DebugHelper.WriteLine("本地服务[{0}]发送文件成功!", name);
        }
        private void SimpleServer_OnSendTextEvent(object sender, HandyToolkit.SocketMessagedEventArgs e)
        {
            var name = simpleServer.Port.ToString();
            if (e.Socket != null && e.Socket.Connected)
            {
                name += "/";
                name += e.Socket.RemoteEndPoint.ToString();
            }
            HandyToolkit.DebugHelper.WriteLine("本地服务[{0}]发送文本成功!", name);
        }
        private void SimpleServer_OnReceivedEvent(object sender, HandyToolkit.SocketReceivedEventArgs e)
        {
            var name = simpleServer.Port.ToString();
            if (e.Socket != null && e.Socket.Connected)
            {
                name += "/";
                name += e.Socket.RemoteEndPoint.ToString();
            }
            try
            {
                ReceiveFlag = true;
                // Every CRLF pair is removed, not only a trailing one, and then the text is split
                // on '&', with only arr[0] used. E.g. "SynchroBatchData\r\n" gives arr[0]
                // "SynchroBatchData". An empty payload gives one empty field, which matches no
                // case.
                var arr = Encoding.UTF8.GetString(e.Data).Replace(CRLF, "").Split('&');
                switch (arr[0])
                {
                    case SelectOrderInfo:
                        // Both commands get the same data and differ only in the prefix. The
                        // prefix is hex-encoded along with the data, and CRLF is appended after
                        // encoding so it stays a plain line terminator.
                        this.simpleServer.SendText(GetUnicodeByString(SelectOrderInfo + "&" + SynchroBatchData()) + CRLF);
                        break;
                    case SynchroBatchDataCMD:
                        this.simpleServer.SendText(GetUnicodeByString(SynchroBatchDataCMD + "&" + SynchroBatchData()) + CRLF);
                        break;
                    // Unknown commands get no reply at all.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised inside DataEvent, is logged and no reply is
                // sent, whereas the upload server answers NG in that case.
                HandyToolkit.DebugHelper.WriteException("Position " + System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName + "." + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + "  " + ex.ToString(), ex.GetType().ToString());
            }
            finally
            {
                // Runs on success and failure alike, so ReceiveFlag never stays set after a
                // payload.
                ReceiveFlag = false;
            }
        }
        private void SimpleServer_OnDisconnectEvent(object sender, HandyToolkit.SocketMessagedEventArgs e)
        {
            var name = simpleServer.Port.ToString();
            if (e.Socket != null && e.Socket.Connected)
            {
                name += "/";
                name += e.Socket.RemoteEndPoint.ToString();
            }
            HandyToolkit.DebugHelper.WriteLine("本地服务{0}客户端断开连接!", name);
        }

        private void SimpleServer_OnConnectEvent(object sender, HandyToolkit.SocketMessagedEventArgs e)
        {
            var name = simpleServer.Port.ToString();
            if (e.Socket != null && e.Socket.Connected)
            {
                name += "/";
                name += e.Socket.RemoteEndPoint.ToString();
            }
            HandyToolkit.DebugHelper.WriteLine("本地服务{0}客户端连接成功!", name);
        }
        #endregion
        /// <summary>
        /// 启用服务
        /// </summary>
        public void Active()
        {
            this.simpleServer.Active();
        }
        /// <summary>
        /// 关闭服务
        /// </summary>
        public void DeActive()
        {
            // Waits 100 ms before stopping the listener.
            Thread.Sleep(100);
            this.simpleServer.DeActive();
        }

        /// <summary>
        /// Builds "1&amp;message&amp;data" when the subscriber reports success and
        /// "0&amp;message&amp;data" otherwise. Null message or data become empty text, so with no
        /// subscriber the result is "0&amp;&amp;". The success branch reads Data.Value directly, so
        /// a successful result must carry Data.
        /// </summary>
        private string SynchroBatchData()
        {
            StringBuilder allStr = new StringBuilder();

            ProcessingResult result = null;
            this.DataEvent?.Invoke(out result);
            if (result != null && result.Success)
            {
                allStr.Append("1&" + result.Message + "&");
                allStr.Append(result.Data.Value);
            }
            else
            {
                allStr.Append("0&" + result?.Message + "&");
                allStr.Append(result?.Data?.Value);
            }
            return allStr.ToString();
        }

        /// <summary>
        /// Encodes the text as UTF-16LE and writes each byte as two uppercase hex digits, giving
        /// four characters per UTF-16 code unit. E.g. "A" gives bytes 41 00 and so "4100", and
        /// "&amp;" gives "2600".
        /// </summary>
        private string GetUnicodeByString(string item)
        {
            byte[] data = Encoding.Unicode.GetBytes(item);
            string hexs = "";
            for (int i = 0; i < data.Length; i++)
            {
                hexs = hexs + data[i].ToString("X2");
            }
            return hexs;
        }

        /// <summary>
        /// Reverses GetUnicodeByString: each pair of hex digits becomes one byte, and the bytes are
        /// decoded as UTF-16LE, so "4100" gives "A". It expects an even number of valid hex digits.
        /// </summary>
        private string GetStringByUnicode(string data)
        {

            var bufferString = new byte[data.Length / 2];
            var index = 0;
            var i = 0;
            while (index < data.Length)
            {
                bufferString[i] = (byte)int.Parse(data.Substring(index, 2), System.Globalization.NumberStyles.HexNumber);
                index += 2;
                i++;
            }
            return Encoding.Unicode.GetString(bufferString, 0, bufferString.Length);
        }

    }
}
