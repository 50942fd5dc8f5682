/*
 * Polls a directory for files with a given extension, oldest first, and hands all lines of each
 * file at once to the SQliteExeEvent handler, deleting the file when the handler returns true.
 * _Open starts a background thread running job until _Close. Each pass of job either fills the
 * queue or loads the head file's lines (get_A_File), or converts them (Convert_A_File). The
 * handler call is held under the process-wide SqliteLocker lock.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace ICRSystem.Translate
{
	public class FileConvertTxtToSqliteDB
	{
		public delegate void ConvertFinishedEventHandler();
		public delegate void ErrEventHandler(string Des);
		public delegate bool SQliteExeEventHandler(List<String>data);
		public event ConvertFinishedEventHandler ConvertFinishedEvent;
		public event ErrEventHandler ErrEvent;
		public event SQliteExeEventHandler SQliteExeEvent;

		public String _ConvertFileExtension=".txt";
		public String _ConvertDirectory = AppDomain.CurrentDomain.BaseDirectory + @"\cache\";
		public uint WaitForUploadFilesCount = 0;
		public uint UploadFilesCount = 0;
		public uint UploadLinesCount= 0;
		public uint UploadFailCount= 0;
		private Thread _JobThread;
		private bool _exit_job=true;
		/// <summary>
		/// Index 0 is always the file whose lines are in _ConvertDataList; Delete_A_File removes
		/// that entry.
		/// </summary>
		private List<string> _ConvertFileList = new List<String>();
		private List<string> _ConvertDataList = new List<String>();
		private bool ErrUpload = false;

		public void _Open()
		{

			_ConvertFileList.Clear();
			_ConvertDataList.Clear();
			_JobThread=new Thread(new ThreadStart(job));
			_exit_job = false;
			_JobThread.Start();
		}

		/// <summary>
		/// The null check lets _Close run before _Open has started a thread.
		/// </summary>
		public void _Close()
		{
			_exit_job = true;
			if(_JobThread!=null)
				_JobThread.Join();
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
			return "待转化文件："+WaitForUploadFilesCount.ToString()+
				"\r\n已转化文件："+UploadFilesCount.ToString()+
				"\r\n已转化条数："+UploadLinesCount.ToString()+
				"\r\n失败转化次数："+UploadFailCount.ToString();
		}

		/// <summary>
		/// With a queue present, it loads the head file's lines and deletes the file at once if it
		/// has none; otherwise it rebuilds the queue from the directory.
		/// </summary>
		private void get_A_File()
		{

			if(this._ConvertFileList.Count>0)
			{
				StreamReader sr=File.OpenText(this._ConvertFileList[0]);
				while(!sr.EndOfStream)
				{
					String s = sr.ReadLine();
					this._ConvertDataList.Add(s);
					if(this._exit_job)
						break;
					System.Threading.Thread.Sleep(1);

				}
				sr.Close();
				if(this._ConvertDataList.Count==0)
					Delete_A_File();
				return;
			}

			#region 获得待上传的文件清单
			if(!Directory.Exists(_ConvertDirectory))
			{
				return;
			}

			DirectoryInfo dir = new DirectoryInfo(_ConvertDirectory); //dir 是一个要搜索的存放文件夹
			FileInfo[] files=dir.GetFiles();
			// LastWriteTimeComparer sorts ascending, so the file written least recently is
			// converted first.
			Array.Sort(files, new FileHelper.LastWriteTimeComparer());
			this.WaitForUploadFilesCount = 0;
			if(files.Length==0)
				return;

			Thread.Sleep(100);
			#endregion

			#region 群体上传
			for(int i=0;i<files.Length;i++)
			{
				if(files[i].Extension==this._ConvertFileExtension)
				{
					this._ConvertFileList.Add(files[i].FullName);
				}
			}
			this.WaitForUploadFilesCount = (uint)this._ConvertFileList.Count;
			#endregion

		}

		/// <summary>
		/// With no handler attached, k stays false, so the file is kept and counted as a failure on
		/// every pass. Exceptions from the handler are reported and also return false.
		/// </summary>
		private bool Convert_A_Data(List<String> data)
		{
			bool k = false;
			try
			{
				using(SQLiteLock mylock = new SQLiteLock())
				{
					if(this.SQliteExeEvent!=null)
						k = this.SQliteExeEvent(data);
				}
				return k;
			}
			catch(Exception e)
			{
				this.ErrEvent?.Invoke(e.Message);
				return false;
			}		

		}

		/// <summary>
		/// A whole file is one batch. On failure its lines stay loaded, so the next pass of job
		/// retries the same batch.
		/// </summary>
		private void Convert_A_File()
		{
			try
			{
				if(this._ConvertDataList.Count<=0)
					return;

				FileInfo fi = new FileInfo(this._ConvertFileList[0].ToString());
				if(this.Convert_A_Data(this._ConvertDataList))
				{

					// UploadLinesCount grows by the number of lines in the batch, e.g. a file of
					// 120 lines adds 120.
					this.UploadLinesCount+=(uint)this._ConvertDataList.Count;
					this._ConvertDataList.Clear();
					if(_ConvertDataList.Count==0)
					{
						Delete_A_File();
					}

				}
				else
				{
					this.UploadFailCount++;
					ErrEvent?.Invoke("文件转化失败！文件名为："+fi.Name.ToString());
				}
			}
			catch{}

		}

		private void Delete_A_File()
		{
			try
			{
				if(this._ConvertFileList.Count>0)
				{
					File.Delete(this._ConvertFileList[0].ToString());
					this._ConvertFileList.RemoveAt(0);
					this.UploadFilesCount++;
					if(ConvertFinishedEvent!=null)
						ConvertFinishedEvent();
				}

			}
			catch(Exception e)
			{
				if(ErrEvent!=null)
					ErrEvent(e.Message);

			}

		}

		private void job()
		{
			while(true)
			{

				if(_ConvertDataList.Count>0)
					Convert_A_File();
				else
					get_A_File();

				#region 上传异常情况，清空上传文件清单.
				if(ErrUpload)
				{
					_ConvertFileList.Clear();
					_ConvertDataList.Clear();
					ErrUpload=false;
				}
				#endregion

				if(this._exit_job)
					break;
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			


		}



	}
}
