/*
 * Watches a directory for files with a given extension and sends each one's lines to a remote host
 * over TCPIP_Client, deleting the file once the host acknowledges its end. _Open connects and
 * starts a background thread that runs job until _Close. Each pass of job either builds the file
 * queue or loads the head file's lines (get_A_File), or pushes those lines (Upload_A_File).
 * Upload_A_File drives Upload_A_Data, a state machine keyed on step that exchanges an enquiry, the
 * payload and an acknowledgement per frame. Client errors call _Server_Err_Restart, which
 * reconnects, resets both state machines and sets ErrUpload so that job discards the queue.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace ICRSystem.Translate
{
	public class CodeCacheUploader
	{
		public delegate void UploadFinishedEventHandler();
		public delegate void ErrEventHandler(string Des);
		public event UploadFinishedEventHandler UploadFinishedEvent;
		public event ErrEventHandler ErrEvent;

		public String _MonitorFileExtension=".txt";
		/// <summary>
		/// Built by appending "\cache\" to the application base directory.
		/// </summary>
		public String _MonitorDirectory = AppDomain.CurrentDomain.BaseDirectory + @"\cache\";
		public uint WaitForUploadFilesCount = 0;
		public uint UploadFilesCount = 0;
		public uint UploadLinesCount= 0;
		public uint UploadFailCount= 0;
		private Thread _JobThread;
		/// <summary>
		/// Starts true so no job loop runs before _Open; job and get_A_File poll it to stop.
		/// </summary>
		private bool _exit_job=true;
		/// <summary>
		/// The entry at index 0 is always the file whose lines sit in _uploadDataList;
		/// Delete_A_File removes exactly that entry.
		/// </summary>
		private List<string> _uploadFileList = new List<String>();
		private List<string> _uploadDataList = new List<String>();
		private TCPIP_Client _Client ;
		private string _addr;
		private int _port;
		public bool Connected = false;
		/// <summary>
		/// Set by _Server_Err_Restart; Upload_A_File stops its loop on it and job then clears both
		/// lists, so a file is uploaded again from its first line after a reconnect.
		/// </summary>
		private bool ErrUpload = false;
		public class IniPara
		{
		}
		/// <summary>
		/// The job thread is started even when the connection fails; Upload_A_Data then sees a null
		/// reply and calls _Server_Err_Restart to retry the connection.
		/// </summary>
		public void _Open(string addr,int port)
		{
			Connected = false;
			step=0;

			_uploadFileList.Clear();
			_uploadDataList.Clear();
			_Client = new TCPIP_Client();
			_Client.Err+=new TCPIP_Client.ErrEventHandler(_Client_Err);
			_Client.HostErr+=new TCPIP_Client.HostErrEventHandler(_Client_HostErr);

			_addr = addr;
			_port = port;
			if(!_Client._open(_addr,_port))
			{
				ErrEvent?.Invoke("远程PC无法建立连接或无响应，请检查...");
			}
			else
			{
				Connected = true;
			}
			if(ErrEvent!=null)
			{
				ErrEvent("启动发送端。");
			}



			_JobThread=new Thread(new ThreadStart(job));
			_exit_job = false;

			_JobThread.Start();



		}

		private void _Client_HostErr(string Description)
		{
			_Server_Err_Restart();
		}

		private void _Client_Err(string Description)
		{
			_Server_Err_Restart();
		}

		/// <summary>
		/// Reached from client error events and from the job thread, so lock(this) keeps two
		/// reconnects from interleaving.
		/// </summary>
		private void _Server_Err_Restart()
		{
			lock(this)
			{
				Connected = false;
				ErrEvent?.Invoke("远程PC无法建立连接或无响应，请检查...");
				ErrUpload = true;
				if(ErrEvent!=null)
				{
					ErrEvent("关闭发送端。");
				}
				this._Client._Close();
				if(_Client._open(_addr,_port))
				{
					Connected = true;
					if(ErrEvent!=null)
						ErrEvent("重新打开发送端。");
				}

				// Both state machines go back to their first step so the next exchange opens with
				// a fresh enquiry.
				Upload_A_File_Step=0;
				step = 0;
			}
		}

		/// <summary>
		/// Joins the job thread before closing the client so no send is in progress; _Open must
		/// have run first because _JobThread is created there.
		/// </summary>
		public void _Close()
		{
			_exit_job = true;
			_JobThread.Join();
			_Client._Close();
			try
			{
			if(ErrEvent!=null)
			{
				ErrEvent("关闭发送端。");
			}
			}
			catch{}

		}

		public void ClearCount()
		{
			WaitForUploadFilesCount = 0;
			UploadFilesCount = 0;
			UploadLinesCount= 0;
			UploadFailCount= 0;
		}

		public string get_Count_Des()
		{
			return "待上传文件："+WaitForUploadFilesCount.ToString()+
				"\r\n已上传文件："+UploadFilesCount.ToString()+
				"\r\n已上传条数："+UploadLinesCount.ToString()+
				"\r\n失败上传次数："+UploadFailCount.ToString();
		}

		void Err(String des)
		{
			ErrEvent?.Invoke("{Upload_A_File}:"+des);
		}

		/// <summary>
		/// Waits up to 5000 ms for a '\r'-terminated reply and returns null on timeout.
		/// </summary>
		private byte[] ReceiveReply()
		{
			return _Client.Get_A_Data(5000);
		}
		/// <summary>
		/// step: 0 sends the enquiry, 1 sends the payload and checks the acknowledgement, 2
		/// advances the frame counter. Upload_A_File_Step: 0 sends the next line, 1 checks whether
		/// the file is finished.
		/// </summary>
		int step=0;
		int Upload_A_File_Step=0;
		/// <summary>
		/// Cycles 0..9 so that it fits in the single byte the acknowledgement is checked against.
		/// </summary>
		uint _frameCounter=0;
		/// <summary>
		/// Each call runs one step only, so a data line takes three calls that return false, false,
		/// true. With counter 4: "\x05" "4\r\n" gets 0x06 and step becomes 1; the line gets 0x06
		/// '4' and step becomes 2; the third call sets the counter to 5 and returns true. After an
		/// acknowledged "2" or "3", step stays at 1 and the counter does not advance.
		/// </summary>
		private bool Upload_A_Data(string cmd,string data)
		{

			bool IsOk = false;
			byte[] buf=null;
			switch (step)
			{
				case 0:
					_Client.ClearBuffer();
					_Client.SendFrame(((char)5).ToString()+this._frameCounter.ToString()+"\r\n");
					buf = ReceiveReply();
					// A reply with no bytes before '\r' leaves step at 0 and returns false without
					// an error, so the enquiry is simply repeated.
					if(buf!=null&&buf.Length>0)
					{
						if(buf[0]!=6)
						{
							Err("发送05没有06.");
							IsOk=false;
						}
						else
							step=1;
					}
					else if(buf==null)  //重新连接..
					{
						Err("没有联网，尝试重新连接");
						IsOk=false;
						_Server_Err_Restart();
					}
					break;
				case 1:
					bool res = false;
					switch(cmd)
					{
						case "2":
								_Client.ClearBuffer();
								_Client.SendFrame(((char)0x02)+data+"\r\n");
								res=true;
							break;
						case "3":
								_Client.ClearBuffer();
								_Client.SendFrame(((char)0x03)+data+"\r\n");
								res=true;
							break;
						case "8":
								_Client.ClearBuffer();
								_Client.SendFrame(data+"\r\n");
								res=true;
								break;
					}
					// Any cmd other than "2", "3" or "8" sends nothing and returns false, leaving
					// step at 1.
					if(!res)
					{
						break;
					}

					buf = ReceiveReply();
					if(buf!=null&&buf.Length>0)
					{
						if(buf.Length>1)
						{
							// The second reply byte, read as ASCII text, must equal the counter
							// digit, so a reply to an earlier frame is rejected.
							string k = System.Text.Encoding.ASCII.GetString(buf,1,1);
							if(buf[0]==6&&k==this._frameCounter.ToString())
							{
								if(cmd=="8")
									step=2;
								if(cmd=="2")
								{
									IsOk=true;
									return IsOk;
								}
								if(cmd=="3")
								{
									IsOk=true;
									return IsOk;
								}

							}
							else
							{
								Err("发送数据没有成功."+buf.ToString()); 
								step=0;
								IsOk=false;
							}
						}
						else
						{
							Err("发送数据没有成功."+buf.ToString()); 
							step=0;
							IsOk=false;
						}
					}
					else
					{
						Err("发送数据没有成功.没有收到回馈");
						step=0;
						IsOk=false;
					}
					break;
				case 2:

					this._frameCounter++;
					if(this._frameCounter>9)
						this._frameCounter=0;
					step=0;
					IsOk = true;
					break;
			}
			return IsOk;
		}
		/// <summary>
		/// With a queue present, it loads every line of the head file into _uploadDataList and
		/// deletes the file at once if it is empty. Otherwise it scans the directory to rebuild the
		/// queue.
		/// </summary>
		private void get_A_File()
		{

			if(this._uploadFileList.Count>0)
			{
				StreamReader sr=File.OpenText(this._uploadFileList[0]);
				while(!sr.EndOfStream)
				{
					String s = sr.ReadLine();
					this._uploadDataList.Add(s);
					if(this._exit_job)
						break;
					System.Threading.Thread.Sleep(1);

				}
				sr.Close();
				if(this._uploadDataList.Count==0)
					Delete_A_File();
				return;
			}

			#region 获得待上传的文件清单
			if(!Directory.Exists(_MonitorDirectory))
			{
				return;
			}

			DirectoryInfo dir = new DirectoryInfo(_MonitorDirectory); //dir 是一个要搜索的存放文件夹
			FileInfo[] files=dir.GetFiles();
			this.WaitForUploadFilesCount = 0;
			if(files.Length==0)
				return;
			#endregion

			Thread.Sleep(1);

			#region 群体上传
			// Extension matching is exact and case-sensitive, so ".TXT" files are not queued.
			for(int i=0;i<files.Length;i++)
			{
				if(files[i].Extension==this._MonitorFileExtension)
				{
					this._uploadFileList.Add(files[i].FullName);
				}
			}
			this.WaitForUploadFilesCount = (uint)this._uploadFileList.Count;
			#endregion

		}
		/// <summary>
		/// The file name is announced with "2" first. A false return usually only means
		/// Upload_A_Data is still in its enquiry step, so job calls in again on its next pass.
		/// </summary>
		private void Upload_A_File()
		{
			try
			{
				if(this._uploadDataList.Count<=0)
					return;
				FileInfo fi = new FileInfo(this._uploadFileList[0].ToString());
				if(!this.Upload_A_Data("2",fi.Name.ToString()))
				{
					return;
				}

				int ErrC=0;
				while(true)
				{
					if(ErrUpload)
					{
						break;
					}

					if(Upload_A_File_Step==0)
					{
						// ErrC counts calls since the last acknowledged line. A normal line
						// succeeds on its third call and resets ErrC before the check, so
						// UploadFailCount grows once for each call from the third on that does not
						// complete the line.
						ErrC++;
						string s=this._uploadDataList[0].ToString();
						if(Upload_A_Data("8",s))
						{
							this.UploadLinesCount++;
							this._uploadDataList.RemoveAt(0);
							this.Upload_A_File_Step=1;
							ErrC=0;
						}
						if(ErrC>2){
							this.UploadFailCount++;
						}
					}
					// After the last line, "3" is sent with the file name on each pass through the
					// loop until it is acknowledged; only then is the file deleted and the loop
					// left.
					if(Upload_A_File_Step==1)
					{
						//如果已经没有数据了
						if(this._uploadDataList.Count==0)
						{

							if(this.Upload_A_Data("3",fi.Name.ToString()))
							{
								Delete_A_File();
								this.Upload_A_File_Step = 0;
								break;
							}
						}
						else
						{
							this.Upload_A_File_Step=0;
						}

					}



					if(this._exit_job)
						break;

					System.Threading.Thread.Sleep(1);

				}

			}
			catch(Exception e)
			{
				this.ErrEvent?.Invoke("{Upload_A_File}:"+e.Message);
			}


		}
		/// <summary>
		/// If File.Delete throws, the entry stays at the head of the queue, and the counter and
		/// event are skipped.
		/// </summary>
		private void Delete_A_File()
		{
			try
			{
				if(this._uploadFileList.Count>0)
				{
					File.Delete(this._uploadFileList[0].ToString());
					this._uploadFileList.RemoveAt(0);
					this.UploadFilesCount++;
					if(UploadFinishedEvent!=null)
						UploadFinishedEvent();
				}

			}
			catch(Exception e)
			{
				if(ErrEvent!=null)
					ErrEvent(e.Message);

			}

		}

		/// <summary>
		/// The ErrUpload check runs after every pass, so a reconnect during an upload empties the
		/// queue before the next pass.
		/// </summary>
		private void job()
		{
			while(true)
			{

				if(_uploadDataList.Count>0)
					Upload_A_File();
				else
					get_A_File();

				#region 上传异常情况，清空上传文件清单.
				if(ErrUpload)
				{
					_uploadFileList.Clear();
					_uploadDataList.Clear();
					ErrUpload=false;
				}
				#endregion

				if(this._exit_job)
					break;
				System.Threading.Thread.Sleep(10);
			}
			


		}



	}
}
