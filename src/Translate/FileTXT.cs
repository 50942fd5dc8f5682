/*
 * Writes text lines to one file held open between calls, flushing after each line.
 */
using System;
using System.IO;

namespace ICRSystem.Translate
{
	class FileTXT
	{
		private StreamWriter sw;

		/// <summary>
		/// 打开文件单线串写入内容..
		/// </summary>
		/// <param name="FileName"></param>
		/// <param name="Value"></param>
		/// <param name="CreateFile"></param>
		/// <returns></returns>
		public string Write_A_Line(string FileName,string Value,bool CreateFile)
		{
			try
			{
				// CreateFile true opens a new writer that truncates the file; a call without it
				// before any writer exists returns the exception message instead.
				if(CreateFile)
				{
					sw = new StreamWriter(FileName,false,System.Text.Encoding.Default);
				}

				sw.WriteLine(Value);
				sw.Flush();
				return null;	

			}
			catch(Exception e)
			{
				return e.Message;
			}
		}

		public void Close()
		{
			if(sw!=null)
				sw.Close();
			sw = null;
		}
	}
}
