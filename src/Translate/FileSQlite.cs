/*
 * Writes rows into an SQLite file through one static connection and command shared by every
 * caller.
 */
using System;
using System.Data.SQLite;

namespace ICRSystem.Translate
{
	public class FileSQlite
	{

		/// <summary>
		/// Static, so only one database file can be written at a time and any caller's CreateFile
		/// call replaces the shared connection.
		/// </summary>
		static SQLiteConnection conn;
		static SQLiteCommand cmd;

		/// <summary>
		/// 打开文件单线串写入内容..
		/// </summary>
		/// <param name="FileName"></param>
		/// <param name="Value"></param>
		/// <param name="CreateFile"></param>
		/// <returns></returns>
		public static string Write_A_Line(string FileName,string Value,bool CreateFile,String TableName,String TableCreateSql)
		{
			// The first call for a file must pass CreateFile true: this creates or overwrites the
			// file, opens it and runs TableCreateSql, and later calls reuse cmd. Value is inserted
			// as raw SQL text, so "1,'abc'" becomes INSERT INTO T VALUES(1,'abc'). Returns null on
			// success, otherwise the exception message.
			try
			{
				String s="";                
				if(CreateFile)
				{
					SQLiteConnection.CreateFile(FileName);
					conn = new SQLiteConnection();
					conn.ConnectionString="Data Source=" + FileName+";Pooling=true;FailIfMissing=false";
					conn.Open();
					cmd = new SQLiteCommand();
					s = TableCreateSql;
					cmd.CommandText = s;
					cmd.Connection=conn;
					cmd.ExecuteNonQuery();
				}

				s = "INSERT INTO "+TableName+" VALUES("+Value+")";
				cmd.CommandText = s;
				cmd.ExecuteNonQuery();
				return null;	

			}
			catch(Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// Pooling=true keeps the file open after Close, so the pools are cleared to release it.
		/// </summary>
		public static void Close()
		{
			if(conn!=null)
				conn.Close();
			conn = null;
			cmd = null;
			SQLiteConnection.ClearAllPools();
		}

	}
}
