/*
 * Before upload, reduces each order's repeated bag codes to a single row. Inside one transaction
 * it loads the order's rows, groups those with a non-empty bag code, and keeps the first row of
 * each duplicate group after sorting. It then deletes the whole group and re-inserts only that
 * kept row. Log lines are buffered and written only after the transaction returns, so a
 * rolled-back cleanup logs nothing.
 */
using FreeSql;
using HandyProcess.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ICRSystem
{
    /// <summary>
    /// 上传前只保留最后一次采集的同码小袋/一级码。
    /// </summary>
    internal static class BagCodeDeduplicator
    {
        internal static void RemoveOlderDuplicates(IFreeSql database, string orderSN, Action<string> log)
        {
            var messages = new List<string>();
            database.Transaction(() =>
            {
                var groups = database.Select<SC_Lv1Lv2Table>()
                    .Where(a => a.OrderSN == orderSN)
                    .ToList()
                    .Where(a => !string.IsNullOrEmpty(a.Lv1Code))
                    .GroupBy(a => a.Lv1Code)
                    .Where(a => a.Count() > 1);

                foreach (var group in groups)
                {
                    var rows = group
                        .OrderByDescending(a => a.CodeDate)
                        .ThenByDescending(a => a.UpLoadState)
                        // 若时间和状态均无法区分先后，以外箱码作为稳定兜底，避免上传结果随查询顺序波动。
                        .ThenBy(a => a.Lv2Code, StringComparer.Ordinal)
                        .ToList();
                    var latest = rows[0];
                    // This deletes every row with this bag code, then re-inserts the kept one. For
                    // example, three matching rows must delete exactly 3 and insert 1.
                    var deleted = database.Delete<SC_Lv1Lv2Table>()
                        .Where(a => a.OrderSN == orderSN && a.Lv1Code == latest.Lv1Code)
                        .ExecuteAffrows();
                    // A count mismatch means the rows changed since loading. Throwing rolls back
                    // the whole transaction, including groups already processed.
                    if (deleted != rows.Count || database.Insert(latest).ExecuteAffrows() != 1)
                    {
                        throw new InvalidOperationException($"小袋码去重失败，关联数据已变化或保存失败，已回滚本次清理。工单:{orderSN}，小袋码:{latest.Lv1Code}");
                    }
                    foreach (var old in rows.Skip(1))
                    {
                        messages.Add(string.Format("上传前删除重复小袋码，工单:{0}，删除的小袋码:{1}，上一级箱码:{2}，采集时间:{3:yyyy-MM-dd HH:mm:ss.fff}，原上传状态:{4}；保留上一级箱码:{5}，采集时间:{6:yyyy-MM-dd HH:mm:ss.fff}",
                            orderSN, old.Lv1Code, old.Lv2Code, old.CodeDate, old.UpLoadState, latest.Lv2Code, latest.CodeDate));
                    }
                }
            });
            foreach (var message in messages)
            {
                log(message);
            }
        }
    }
}
