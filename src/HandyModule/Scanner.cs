/*
 * Connects to a scanner over a serial port or TCP and reads it on a background thread. OpenConnect
 * opens the link and hands its stream to Listen, which starts ReadLines. ReadLines splits the
 * bytes at CR or LF, decodes each non-empty line as UTF-8 and raises it only while StartJob has
 * set running. The stream field marks the live connection: ReadLines clears it when its source
 * ends and reports a drop only if nothing cleared it first. StopJob pauses delivery and keeps the
 * link open; CloseConnect ends both.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HandyModule
{
    /// <summary>
    /// Code scanner on a serial port or a TCP connection. Each line it sends, ended by CR or LF, is
    /// one code, raised through OnReceivedEvent while the job runs; lines outside a job are dropped.
    /// </summary>
    public class Scanner
    {
        private SerialPort serial;
        private TcpClient tcp;
        /// <summary>
        /// Null means not connected; ReadLines compares it with its own source to tell a requested
        /// close from a drop.
        /// </summary>
        private Stream stream;
        private bool running;

        public event EventHandler<ReceivedEventArgs<string>> OnReceivedEvent;
        public event EventHandler<MessagedEventArgs> OnMessagedEvent;

        public bool Connected => stream != null;
        public bool Running => running;

        public bool OpenConnect(int n_ComPort, int n_BaudRate = 115200, int n_Bits = 8)
        {
            try
            {
                serial = new SerialPort("COM" + n_ComPort, n_BaudRate, Parity.None, n_Bits, StopBits.One);
                serial.Open();
                // Serial and TCP share one reader: both pass their byte stream to Listen.
                return Listen(serial.BaseStream);
            }
            catch (Exception e)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("打开扫描器失败", e));
                return false;
            }
        }

        public bool OpenConnect(string addr, int port)
        {
            try
            {
                tcp = new TcpClient();
                tcp.Connect(addr, port);
                return Listen(tcp.GetStream());
            }
            catch (Exception e)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("连接扫描器失败", e));
                return false;
            }
        }

        private bool Listen(Stream source)
        {
            stream = source;
            // A background thread, so an open connection does not keep the process running at
            // exit.
            new Thread(() => ReadLines(source)) { IsBackground = true }.Start();
            return true;
        }

        /// <summary>
        /// Reads until the connection ends; an end not asked for by CloseConnect is reported.
        /// </summary>
        private void ReadLines(Stream source)
        {
            var buffer = new byte[1024];
            // Keeps the bytes of a partial line across reads, so a code split over two reads is
            // joined.
            var line = new MemoryStream();
            Exception error = null;
            while (true)
            {
                int count;
                try
                {
                    count = source.Read(buffer, 0, buffer.Length);
                }
                catch (Exception e)
                {
                    error = e;
                    count = 0;
                }
                // A return of zero means the other end closed the stream; a read error ends the
                // loop the same way once it has been recorded.
                if (count <= 0) break;

                for (int i = 0; i < count; i++)
                {
                    if (buffer[i] != '\r' && buffer[i] != '\n')
                    {
                        line.WriteByte(buffer[i]);
                    }
                    else if (line.Length > 0)
                    {
                        string code = Encoding.UTF8.GetString(line.ToArray());
                        line.SetLength(0);
                        if (running)
                        {
                            OnReceivedEvent?.Invoke(this, new ReceivedEventArgs<string>(code));
                        }
                    }
                }
            }
            // Clears stream only if it still holds this source. After CloseConnect it is already
            // null, so no disconnect message is raised.
            if (Interlocked.CompareExchange(ref stream, null, source) == source)
            {
                OnMessagedEvent?.Invoke(this, new MessagedEventArgs("扫描器连接已断开", error));
            }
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

        public void CloseConnect()
        {
            running = false;
            // Clearing stream before closing makes the reader's exit count as requested.
            stream = null;
            tcp?.Close();
            serial?.Close();
            tcp = null;
            serial = null;
        }
    }
}
