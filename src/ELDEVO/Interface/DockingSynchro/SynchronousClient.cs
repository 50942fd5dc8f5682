/*
 * Talks to a TCP server over one static socket using a line-based text protocol. Open connects the
 * socket. SynchroBatchData and TransmissionBoxData each send "COMMAND&payload" plus CRLF in ASCII,
 * then wait for one CRLF-terminated reply while still holding _locker, so exchanges from different
 * threads cannot interleave. The reply is hex text of UTF-16LE bytes, which GetStringByUnicode
 * decodes. The caller then splits it on '&': field 1 is the status, where "1" means success, and
 * field 2 is the message.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using HandyToolkit;

namespace ELDEVO.Interface.DockingSynchro
{
    public class SynchronousClient
    {
        /// <summary>
        /// One socket shared by every call; Open and Close replace or close it only under _locker,
        /// the lock each command and its reply are taken under.
        /// </summary>
        private static Socket _client = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
        private static readonly object _locker = new object();
        /// <summary>
        /// In milliseconds. Used both as the socket receive timeout and as the overall wait for a
        /// reply in GetReply.
        /// </summary>
        private const int TIMEOUT = 5000;
        private const string SynchroBatchDataCMD = "SynchroBatchData";
        private const string TransmissionBoxCMD = "TransmissionBoxData";

        //服务端的换行符。
        private static string CRLF = "\r\n";
        /// <summary>
        /// Last error text from Open or SendData. It is shared across threads and overwritten only
        /// on failure.
        /// </summary>
        public static string errDes = "";
        /// <summary>
        /// Builds a fresh socket on each call, so a connection can be reopened after Close. An
        /// unparsable address or a failed connect returns false with the reason in errDes.
        /// </summary>
        public static bool Open(string ipAddr,int Port)
        {
            lock (_locker)
            {
                try
                {
                    _client = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
                    IPEndPoint point = new IPEndPoint(IPAddress.Parse(ipAddr), Port);
                    _client.Connect(point);
                    return _client.Connected;
                }catch(Exception ex)
                {
                    errDes = ex.Message;
                    return false;
                }
            }
            
        }

        public static void Close()
        {
            lock (_locker)
            {
                _client.Close();
            }
        }
        /// <summary>
        /// 发送数据
        /// </summary>
        private static bool SendData(string data)
        {
            try
            {
                // CRLF marks the end of each message, so every command gets one appended.
                // Encoding.ASCII turns any non-ASCII character into '?'.
                data += CRLF;
                byte[] sendByte = Encoding.ASCII.GetBytes(data);
                // This method takes no lock itself; both commands call it while holding _locker,
                // so a command and its reply stay paired.
                int count = _client.Send(sendByte, sendByte.Length, SocketFlags.Partial);
                return count > 0;
            }
            catch (Exception e)
            {
                errDes = e.Message;
                return false;
            }
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        public static string GetReply()
        {
            string msg = "";
            long start, end;
            try
            {
                DateTime startTime = DateTime.Now;
                start = startTime.Ticks;
                //等待数据给出最长等待时间。
                while (true)
                {
                    // Polls Available about every millisecond instead of blocking in Receive, so
                    // the deadline below can end the wait even when nothing arrives.
                    if (_client.Available > 0)
                    {
                        _client.ReceiveTimeout = TIMEOUT;
                        byte[] receData = new byte[1024];
                        // Reads at most 1024 bytes per pass, so longer replies take several
                        // passes.
                        int countRece = _client.Receive(receData, receData.Length, SocketFlags.Partial);
                        if (countRece > 0)
                        { //收到数据，将换行符替换为空给出。
                            // A reply longer than one read or split in transit is gathered until
                            // its closing CRLF; one still open at the deadline counts as none.
                            msg += ASCIIEncoding.ASCII.GetString(receData, 0, countRece);
                            if (!msg.EndsWith(CRLF))
                            {
                                continue;
                            }
                            msg = msg.Replace(CRLF,"");
                        }
                        else
                        {
                            msg = "";
                        }
                        break;
                    }
                    else
                    {
                        DateTime endTime = DateTime.Now;
                        end = endTime.Ticks;
                        // Ticks are 100 ns, so the whole reply is waited for up to TIMEOUT ms.
                        if (end - start > TIMEOUT * TimeSpan.TicksPerMillisecond)
                        {//超出了最大超时时间给出
                            msg = "";
                            break;
                        }
                        System.Threading.Thread.Sleep(1);
                    }

                }
            }
            catch (SocketException e)
            {
                // Socket errors give an empty reply, the same as a timeout, so callers cannot tell
                // the two apart.
                msg = "";
            }
            return msg;
        }

        /// <summary>
        /// Sends "SynchroBatchData&amp;1" and needs at least four fields back. For example, a
        /// decoded "R&amp;1&amp;ok&amp;B001" sets info to "ok" and batchString to "B001" and
        /// returns true. Any status other than "1" returns false with the server's message.
        /// </summary>
        public static bool SynchroBatchData(out string batchString,out string info)
        {
            string replyStr = "";
            info = "";
            batchString = "";
            lock (_locker)
            {
                if (!SendData(SynchroBatchDataCMD + "&1"))
                {
                    info = "发送数据失败," + errDes;
                    return false;
                }
                replyStr = GetStringByUnicode(GetReply());
            }

            // Parsing runs after the lock is released because it uses only the local reply. An
            // empty, timed-out or non-hex reply arrives here as an empty string.
            if (replyStr.Length > 0)
            {
                string[] points = replyStr.Split('&');
                if (points.Length >= 4)
                {
                    if (points[1] == "1")
                    {
                        info = points[2];
                        batchString = points[3];
                        return true;
                    }
                    else
                    {
                        info = points[2];
                        return false;
                    }
                }
                else
                {
                    info = "收到服务端反馈的数据有问题." + replyStr;
                    return false;
                }
            }
            else
            {
                info = "收到服务端反馈的数据有问题、" + replyStr;
                return false;
            }
        }
        /// <summary>
        /// Appends data after "&amp;" unchanged, so a CRLF inside data would end the line early.
        /// The reply needs the same four-field layout, but only the status and message are used.
        /// </summary>
        public static bool TransmissionBoxData(string data,out string info)
        {
            string replyStr = "";
            info = "";
            lock (_locker)
            {
                if (!SendData(TransmissionBoxCMD + "&" + data))
                {
                    info = "发送数据失败," + errDes;
                    return false;
                }
                replyStr = GetStringByUnicode(GetReply());
            }

            if (replyStr.Length > 0)
            {
                string[] points = replyStr.Split('&');
                if (points.Length >= 4)
                {
                    if (points[1] == "1")
                    {
                        info = points[2];
                        return true;
                    }
                    else
                    {
                        info = points[2];
                        return false;
                    }
                }
                else
                {
                    info = "收到2#反馈的数据有问题." + replyStr;
                    return false;
                }
            }
            else
            {
                info = "收到2#反馈的数据有问题、" + replyStr;
                return false;
            }
        }

        //字符串转Unicode
        private static string GetUnicodeByString(string item)
        {
            byte[] dataBytes = Encoding.Unicode.GetBytes(item);
            string result = "";
            for (int i = 0; i < dataBytes.Length; i++)
            {
                result += dataBytes[i].ToString("X2");
            }                
            return result;
        }
        //Unicode转字符串
        private static string GetStringByUnicode(string data)
        {
            // Every two hex digits become one byte, so "4100" gives 0x41 0x00 and decodes to "A".
            // An odd length such as "410" runs past the end on the last pair and, like any non-hex
            // digit, returns an empty string.
            byte[] dataBytes = new byte[data.Length / 2];
            int index = 0;
            int bytesIndex = 0;
            try
            {
                while (index < data.Length)
                {
                    dataBytes[bytesIndex] = (byte)int.Parse(data.Substring(index, 2), System.Globalization.NumberStyles.HexNumber);
                    index = index + 2;
                    bytesIndex = bytesIndex + 1;
                }
            }
            catch (Exception e) when (e is ArgumentOutOfRangeException || e is FormatException)
            {
                //不是完整的十六进制文本，按空回复处理。
                return "";
            }
            string resultStr = Encoding.Unicode.GetString(dataBytes, 0, dataBytes.Length);
            return resultStr;
        }
    
        
    }
}
