/*
 * Provides a TCP client whose background thread polls the socket and appends incoming bytes to
 * receiveBuffer. Callers send ASCII strings or raw bytes and pull replies with Get_A_Data, which
 * cuts the buffer at '\r' and waits up to a given number of milliseconds. Host-down, not-connected
 * and reset errors raise Err and reconnect from the receive thread.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.IO;


namespace ICRSystem.Translate
{
	public class TCPIP_Client
	{
		public delegate void DataArrivedEventHandler(byte[] data);
		public event DataArrivedEventHandler DataArrivedEvent;
		public delegate void ErrEventHandler(string DES);
		public delegate void HostErrEventHandler(string DES);
		public string ErrDES;
		public event ErrEventHandler Err;
		public event HostErrEventHandler HostErr;

		private const int	BUFFERSIZE = 1024;
		/// <summary>
		/// Holds bytes as ints; shared by the receive thread and callers, and always accessed under
		/// a lock on itself.
		/// </summary>
		private  List<int>		receiveBuffer  = new List<int>();
		private Socket clientSocket ;
		private string serverAddr;
		private int serverPort;
		private Thread  receiveThread;
		private bool ExitMonitorJob;
		private bool IsTCP_OpenOk=false;
		/// <summary>
		/// IPAddress.Parse accepts only a literal address, so a host name throws and returns false.
		/// The receive thread is started even when Connected is false.
		/// </summary>
		public bool _open(string Addr,int port)
		{
			try
			{
				IsTCP_OpenOk=false;
				clientSocket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
				serverAddr=Addr;
				serverPort=port;
				IPEndPoint serverEndpoint = new IPEndPoint(IPAddress.Parse(serverAddr),serverPort);
				clientSocket.Connect(serverAddr,serverPort);
				if(clientSocket.Connected)
				{
					IsTCP_OpenOk=true;
				}
				else
				{
					ErrDES="无法连接！";
					if(ErrDES!=null)
						Err(ErrDES);
				}
				ExitMonitorJob = false;
				receiveThread = new Thread(new ThreadStart(ReceiveLoop));  
				receiveThread.IsBackground = true;
				receiveThread.Start();
				return IsTCP_OpenOk;
			}
			catch(Exception e)
			{
				ErrDES="无法连接："+e.Message; 
			}
			return false;
		}

		public bool Restart()
		{
			try
			{
				clientSocket.Close();
				clientSocket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
				IPEndPoint Ipendpoint = new IPEndPoint(IPAddress.Parse(serverAddr),serverPort);
				clientSocket.Connect(Ipendpoint);
				System.Windows.Forms.Application.DoEvents();
				if(clientSocket.Connected)
				{
					System.Windows.Forms.Application.DoEvents();
					Err(Ipendpoint.ToString()+":重新连接成功!");
					return true;
				}
				System.Windows.Forms.Application.DoEvents();
				Err(Ipendpoint.ToString()+":重新连接失败!");

				return false;
			}
			catch(Exception e)
			{
				Err("重新连接失败!"+e.Message);
			}
			return false;
		}

		/// <summary>
		/// Joins the receive thread before closing the socket so TcpRead is not using it.
		/// </summary>
		public void _Close()
		{
			ExitMonitorJob=true;
			if(receiveThread!=null)
				receiveThread.Join();

			clientSocket.Close();
		}



		/// <summary>
		/// Sends a copy of dataBytes; returns false on any send exception.
		/// </summary>
		public bool SendFrame(Byte[] dataBytes)
		{

			byte[] data = new byte[dataBytes.Length];
			for(int i=0;i<dataBytes.Length;i++)
			{
				data[i]=dataBytes[i];
			}
			try
			{
				clientSocket.Send(data, data.Length,SocketFlags.None); //Outgoing  
				return true;
			}
			catch{}
			return false;
		}
		/// <summary>
		/// 字符串发送接口
		/// </summary>
		/// <param name="data">要发送的字符串</param>
		/// <returns></returns>
		public bool SendFrame(string data)
		{
			// Encoding.ASCII replaces characters above 0x7F with '?'.
			byte[] Sbuffer = Encoding.ASCII.GetBytes(data);
			try
			{
				clientSocket.Send(Sbuffer, Sbuffer.Length,SocketFlags.None);//Outgoing
				return true;

			}
			catch{}
			return false;

		}

		public void ClearBuffer()
		{
			lock(receiveBuffer)
			{
				receiveBuffer.Clear();
			}
		}
		/// <summary>
		/// 从数据缓存区中提取一个数据包
		/// 以"\r"为结尾
		/// </summary>
		/// <param name="delay"></param>
		public byte[] Get_A_Data(int delay)
		{
			long t = DateTime.Now.Ticks;



			while(true)
			{
				lock(receiveBuffer)
				{
					int m = this.receiveBuffer.IndexOf('\r');

					if(m>=0)
					{
						byte[] data=new byte[m];
						for(int i=0;i<m;i++)
							data[i]=(byte)this.receiveBuffer[i];
						receiveBuffer.RemoveRange(0,m+1);
						return data;
					}
				}

				long k = DateTime.Now.Ticks -t;
				if(k>delay*10000)
				{
					break;
				}

			}
			return null;
		}

		/// <summary>
		/// Reads only when bytes are Available, so Receive does not block; it takes at most 1024
		/// bytes per call. Socket errors other than the three handled here are ignored.
		/// </summary>
		private void TcpRead()
		{
			try
			{
				if(clientSocket.Available>0)
				{
					clientSocket.ReceiveTimeout=100;
					byte[] data = new byte[BUFFERSIZE];
					int ret = clientSocket.Receive(data, data.Length,SocketFlags.Partial);//Incomming
					if(ret > 0)
					{	
						for(int i=0;i<ret;i++)
							lock(receiveBuffer)
							{
								receiveBuffer.Add(data[i]);
							}
					}
				}
			}
			catch(SocketException e)
			{
				if (e.SocketErrorCode == SocketError.HostDown)
				{
					Err(serverAddr.ToString()+":"+serverPort.ToString()+":失去连接，系统进行重连!");
					this.Restart();
				}
				else if (e.SocketErrorCode == SocketError.NotConnected)
				{
					Err(serverAddr.ToString()+":"+serverPort.ToString()+":失去连接，系统进行重连!");
					this.Restart();
				}
				else if (e.SocketErrorCode ==SocketError.ConnectionReset)
				{
					Err(serverAddr.ToString()+":"+serverPort.ToString()+":失去连接，系统进行重连!"); 
					this.Restart();
				}
			}
		}

		/// <summary>
		/// Polls about once per millisecond until _Close sets ExitMonitorJob.
		/// </summary>
		private void ReceiveLoop()
		{ 
			do
			{
				TcpRead();
				Thread.Sleep(1);
			}
			while(!this.ExitMonitorJob);	
		}
	}
}
