/*
 * Adds three lookup indexes to SC_Lv1Lv2Table, but only when the FreeSql connection targets
 * SQLite, and logs how long the check took.
 */
using System;
using System.Diagnostics;
using FreeSql;
using HandyProcess;
using HandyToolkit;

namespace ICRSystem
{
    internal static class SqlitePerformanceIndexes
    {
        public static void Ensure(DBManager manager)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");
            // The index statements below use SQLite syntax, so other providers return without any
            // change.
            if (manager.Instance.Ado.DataType != DataType.Sqlite)
                return;

            Stopwatch stopwatch = Stopwatch.StartNew();
            DebugHelper.WriteLine("中端 SQLite 查询索引检查开始。");
            // All three statements run in one transaction, and IF NOT EXISTS makes repeat calls
            // only re-check existing indexes.
            manager.Instance.Transaction(delegate
            {
                manager.Instance.Ado.ExecuteNonQuery("CREATE INDEX IF NOT EXISTS IX_ICR2_BagBox_Box ON SC_Lv1Lv2Table(Lv2Code)");
                // Both composite indexes lead with OrderSN, which serves filters on the order
                // alone or combined with upload state or box code.
                manager.Instance.Ado.ExecuteNonQuery("CREATE INDEX IF NOT EXISTS IX_ICR2_BagBox_OrderUpload ON SC_Lv1Lv2Table(OrderSN, UpLoadState)");
                manager.Instance.Ado.ExecuteNonQuery("CREATE INDEX IF NOT EXISTS IX_ICR2_BagBox_OrderBox ON SC_Lv1Lv2Table(OrderSN, Lv2Code)");
            });
            DebugHelper.WriteLine("中端 SQLite 查询索引检查完成，耗时:{0}ms。", stopwatch.ElapsedMilliseconds);
        }
    }
}
