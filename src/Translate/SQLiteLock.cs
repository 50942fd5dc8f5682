/*
 * Wraps the process-wide SqliteLocker lock in IDisposable, so a using block enters it on
 * construction and leaves it on Dispose.
 */
using System;
using System.Diagnostics;

namespace ICRSystem.Translate
{
	/// <summary>
	/// SQLite数据库加读锁
	/// </summary>
	public sealed class SQLiteLock : IDisposable
	{
		/// <summary>
		/// Unlock runs only when Lock succeeded, so Dispose never exits a monitor this thread does
		/// not hold.
		/// </summary>
		private bool bLocked = false;

		public SQLiteLock()
		{
			AcquireWriteLock();
		}

		/// <summary>
		/// 在构造函数中加读锁
		/// </summary>
		private void AcquireWriteLock()
		{
			try
			{
				bLocked = SqliteLocker.Lock();
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// 在Dispose()方法中释放锁
		/// </summary>
		private void ReleaseWriteLock()
		{
			if (this.bLocked)
			{
				SqliteLocker.Unlock();
			}
		}

		public void Dispose()
		{
			ReleaseWriteLock();
		}
	}
}
