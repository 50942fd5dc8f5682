/*
 * Provides one process-wide lock object, created on first use through a nested static holder, plus
 * static Lock and Unlock calls built on Monitor.
 */
using System.Threading;

namespace ICRSystem.Translate
{
	/// <summary>
	/// 操作Sqlite数据库的对象锁(单例模式实现)
	/// </summary>
	public class SqliteLocker
	{
		/// <summary>
		/// 利用静态构造函数保证线程安全
		/// </summary>
		private static class LazyHolder
		{
			public static readonly SqliteLocker Instance = new SqliteLocker();
		}
		
		public static SqliteLocker GetInstance()
		{
			return LazyHolder.Instance;
		}

		private SqliteLocker()
		{

		}

		/// <summary>
		/// 锁定
		/// </summary>
		public static bool Lock()
		{
			// Monitor is re-entrant per thread, and Unlock must run on the same thread that
			// locked, or Monitor.Exit throws SynchronizationLockException.
			Monitor.Enter(GetInstance());
			return true;
		}

		/// <summary>
		/// 解锁
		/// </summary>
		public static void Unlock()
		{
			Monitor.Exit(GetInstance());
		}
	}
}
