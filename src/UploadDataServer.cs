/*
 * Listens on a TCP port for batches of code records from a connected client, turns them into
 * SC_Lv1Lv2Table rows, hands them to the DataEvent subscriber and replies OK or NG for each batch.
 * The constructor wires the SimpleServer events to private handlers. Most handlers only log the
 * port and remote endpoint; the received handler does all the parsing and replying. Active starts
 * listening and DeActive stops it after a short delay, and ReceiveFlag reads true only while a
 * payload is being handled.
 */
using HandyProcess.Models;
using HandyProcess.Transport;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace ICRSystem
{
    /// <summary>
    /// 数据上传服务器
    /// </summary>
    public class UploadDataServer
    {
        /// <summary>
        /// The underlying listener, shared by all handlers; each reply goes out through its
        /// SendText.
        /// </summary>
        private readonly HandyToolkit.SimpleServer simpleServer;
        /// <summary>
        /// Reply tokens; a reply is one token followed by CRLF, e.g. "OK\r\n".
        /// </summary>
        const String DataOK = "OK";
        const String DataNG = "NG";
        const string CRLF = "\r\n";
        public bool Unicode { get; set; }
        /// <summary>
        /// Set true on entry to the received handler and reset in its finally block, so it is true
        /// only while a payload is parsed and answered.
        /// </summary>
        public bool ReceiveFlag { get; set; }
        /// <summary>
        /// Handlers get the parsed batch and report back through result; with several subscribers
        /// each writes the same out variable, so the last one invoked decides the reply.
        /// </summary>
        public delegate void DataEventHandler(SC_Lv1Lv2Table[] args, out ProcessingResult result);
        public event DataEventHandler DataEvent;
        /// <summary>
        /// Only creates the server and subscribes the handlers; nothing listens until Active is
        /// called.
        /// </summary>
        public UploadDataServer(int port)
        {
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
                // The payload is decoded as UTF-8 and split on '^' into records; a trailing '^'
                // leaves an empty last piece, which fails the field-count check and is skipped.
                string[] datas = Encoding.UTF8.GetString(e.Data).Split('^');
                List<SC_Lv1Lv2Table> list = new List<SC_Lv1Lv2Table>();
                for (int i = 0; i < datas.Length; i++)
                {
                    HandyToolkit.DebugHelper.WriteLine("处理下位机数据：" + datas[i], true);
                    // Fields are '|'-separated, and a record needs at least nine of them, but only
                    // indexes 0, 2, 3, 4 and 6 are read. E.g. "S|a|L1|L2|O|b|d|c|e" gives OrderSN
                    // S, Lv1Code L1, Lv2Code L2 and OtherAttribute O, with CodeDate taken from d;
                    // shorter records are dropped without affecting the reply.
                    var arr = datas[i].Split('|');
                    if (arr.Length >= 9)
                    {
                        var link = new SC_Lv1Lv2Table();
                        link.OrderSN = arr[0];
                        link.Lv1Code = arr[2];
                        link.Lv2Code = arr[3];
                        link.OtherAttribute = arr[4];
                        // New rows start as neither handled nor uploaded.
                        link.HandleState = false;
                        link.UpLoadState = false;
                        try
                        {
                            // Convert.ToDateTime parses with the current culture; an empty or
                            // unparsable field falls back to the local current time instead of
                            // dropping the record.
                            link.CodeDate = Convert.ToDateTime(arr[6]);
                        }
                        catch (Exception)
                        {
                            link.CodeDate = DateTime.Now;
                        }
                        list.Add(link);
                    }
                    // Pauses about a millisecond per piece, so a batch of 500 pieces spends at
                    // least half a second here before the reply goes out.
                    Thread.Sleep(1);
                }
                // Even when no record passes the check, an empty array is still passed to
                // DataEvent, and the handler's result still decides the reply.
                ProcessingResult result = null;
                // The sender gets OK only when the handler reports the batch taken; a failing
                // handler, or none, is answered NG so the sender keeps the batch.
                this.DataEvent?.Invoke(list.ToArray(), out result);
                this.simpleServer.SendText((result != null && result.Success ? DataOK : DataNG) + CRLF);
            }
            catch (Exception ex)
            {
                // Any failure is logged and answered NG.
                this.simpleServer.SendText(DataNG + CRLF);
                // The log entry names this class and method, then the full exception text, and is
                // tagged with the exception type.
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
            // Starts listening; the listen handler logs once the port is ready.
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
    }
}
