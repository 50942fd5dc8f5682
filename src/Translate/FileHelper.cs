/*
 * Static file helpers: writing or appending text lines, listing subfiles and subdirectories,
 * reading all lines, deleting a file, and a comparer that orders FileInfo objects by last write
 * time.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;

namespace ICRSystem.Translate
{
	public class FileHelper
	{
		/// <summary>
		/// Overwrites the file using the system default code page; any exception returns false.
		/// </summary>
		public static bool WriteFile(string filePath, string[] text)
		{
			try
			{
				using(StreamWriter writer = new StreamWriter(filePath, false, System.Text.Encoding.Default))
				{
					foreach(string temp in text)
					{
						writer.WriteLine(temp);
					}
					return true;
				}
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// AppendText creates the file if it is missing and writes UTF-8.
		/// </summary>
		public static bool WriteLine(string filePath, string text)
		{
			try
			{
				using(StreamWriter writer=File.AppendText(filePath))
				{
					writer.WriteLine(text);                   
					return true;
				}
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns null for a missing directory, while GetSubDir returns an empty array.
		/// </summary>
		public static string[] GetSubFile(string dir)
		{
			if(Directory.Exists(dir))
			{
				return Directory.GetFiles(dir);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The first pass counts the paths to drop and the second copies the rest into an array of
		/// exactly that size. The test runs on the full path, so if dir itself contains ".svn"
		/// every subdirectory is dropped.
		/// </summary>
		public static string[] GetSubDir(string dir)
		{
			if(Directory.Exists(dir))
			{
				string[] temp = Directory.GetDirectories(dir);
				if(temp.Length == 0)
				{
					return new string[0];
				}
				int count = 0;
				for(int i = 0; i <= temp.Length - 1; i++)
				{
					if(temp[i].IndexOf(".svn") >= 0)
					{
						count++;
					}
				}
				string[] result = new string[temp.Length - count];
				
				int resultCount = 0;
				for(int i = 0; i <= temp.Length - 1; i++)
				{
					string item = temp[i];
					if(item.IndexOf(".svn") < 0)
					{
						result[resultCount] = item;
						resultCount++;
					}
				}
				return result;
			}
			else
			{
				return new string[0];
			}
		}

		/// <summary>
		/// Returns null when the file is missing or reading fails, and an empty list for an empty
		/// file.
		/// </summary>
		public static List<String> ReaderFiles(String filePath)
		{
			List<String> result = new List<String>();
			try
			{
				if(File.Exists(filePath))
				{
					using(StreamReader reader = new StreamReader(filePath, System.Text.Encoding.Default))
					{
						string strLine = reader.ReadLine();
						while(strLine != null)
						{									
							result.Add(strLine);									
							strLine = reader.ReadLine();
						}
						return result;
					}																		
				}
				else
				{
					return null;
				}
			}
			catch(Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Returns true when the file does not exist as well.
		/// </summary>
		public static bool DeleteFile(String filename)
		{
			try
			{
				if(File.Exists(filename))
					File.Delete(filename);
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Orders by ascending LastWriteTime, with nulls first; a non-null argument that is not a
		/// FileInfo throws InvalidCastException.
		/// </summary>
		public class LastWriteTimeComparer : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				if ((x == null) && (y == null))
				{
					return 0;
				}
				else if (x == null)
				{
					return -1;
				}
				else if(y == null)
				{
					return 1;
				}
				FileInfo sortX = (FileInfo)x;
				FileInfo sortY = (FileInfo)y;
				return sortX.LastWriteTime.CompareTo(sortY.LastWriteTime);
			}
		}
	}
}
