using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HandyToolkit
{
    public class SocketMessagedEventArgs : EventArgs
    {
        public SocketMessagedEventArgs(Socket socket)
        {
            Socket = socket;
        }

        public Socket Socket { get; }
    }

    public class SocketReceivedEventArgs : SocketMessagedEventArgs
    {
        public SocketReceivedEventArgs(Socket socket, byte[] data) : base(socket)
        {
            Data = data;
        }

        public byte[] Data { get; }
    }

    public class MessagedEventArgs : EventArgs
    {
        public MessagedEventArgs(string message, Exception exception = null)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; }
        public Exception Exception { get; }
    }

    /// <summary>
    /// TCP server on all interfaces: one thread per client, each read raised as
    /// <see cref="OnReceivedEvent"/>; <see cref="SendText"/> goes to every connected client.
    /// </summary>
    public class SimpleServer
    {
        private readonly List<Socket> clients = new List<Socket>();
        private TcpListener listener;

        public SimpleServer(int port)
        {
            Port = port;
        }

        public int Port { get; }

        public event EventHandler<SocketMessagedEventArgs> OnListenEvent;
        public event EventHandler<SocketMessagedEventArgs> OnConnectEvent;
        public event EventHandler<SocketMessagedEventArgs> OnDisconnectEvent;
        public event EventHandler<SocketMessagedEventArgs> OnSendTextEvent;
        public event EventHandler<SocketMessagedEventArgs> OnSendFileEvent;
        public event EventHandler<SocketReceivedEventArgs> OnReceivedEvent;
        public event EventHandler<MessagedEventArgs> OnMessagedEvent;

        public void Active()
        {
            listener = new TcpListener(IPAddress.Any, Port);
            listener.Start();
            OnListenEvent?.Invoke(this, new SocketMessagedEventArgs(null));
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void DeActive()
        {
            listener?.Stop();
            lock (clients)
            {
                foreach (var client in clients) { client.Close(); }
                clients.Clear();
            }
        }

        public void SendText(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            Socket[] targets;
            lock (clients) { targets = clients.ToArray(); }
            foreach (var client in targets)
            {
                try
                {
                    client.Send(data);
                    OnSendTextEvent?.Invoke(this, new SocketMessagedEventArgs(client));
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
                {
                    OnMessagedEvent?.Invoke(this, new MessagedEventArgs(ex.Message, ex));
                }
            }
        }

        private void Accept()
        {
            while (true)
            {
                Socket client;
                try
                {
                    client = listener.AcceptSocket();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }
                lock (clients) { clients.Add(client); }
                OnConnectEvent?.Invoke(this, new SocketMessagedEventArgs(client));
                new Thread(() => Receive(client)) { IsBackground = true }.Start();
            }
        }

        private void Receive(Socket client)
        {
            var buffer = new byte[4096];
            try
            {
                int count;
                while ((count = client.Receive(buffer)) > 0)
                {
                    var data = new byte[count];
                    Array.Copy(buffer, data, count);
                    OnReceivedEvent?.Invoke(this, new SocketReceivedEventArgs(client, data));
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
            {
            }
            lock (clients) { clients.Remove(client); }
            OnDisconnectEvent?.Invoke(this, new SocketMessagedEventArgs(client));
            client.Close();
        }
    }
}
