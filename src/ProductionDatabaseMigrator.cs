/*
 * Brings the database schema in line with the six SC_ relation and summary table classes through
 * CodeFirst.SyncStructure. It throws on a null manager and writes debug lines before and after.
 */
using HandyProcess;
using HandyProcess.Models;
using HandyToolkit;
using System;

namespace ICRSystem
{
    internal static class ProductionDatabaseMigrator
    {
        public static void Sync(DBManager manager)
        {
            if (manager == null) { throw new ArgumentNullException(nameof(manager)); }

            DebugHelper.WriteLine("生产数据库结构同步开始。");
            manager.Instance.CodeFirst.SyncStructure(
                typeof(SC_BottleTable), typeof(SC_Lv1Lv2Table), typeof(SC_Lv2Lv3Table),
                typeof(SC_Lv3Lv4Table), typeof(SC_Lv4Lv5Table), typeof(SC_SummaryTable));
            DebugHelper.WriteLine("生产数据库结构同步完成。");
        }
    }
}
