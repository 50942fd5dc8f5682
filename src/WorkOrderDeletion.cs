/*
 * Deletes one work order after saving a JSON backup of it. Delete checks that the order exists,
 * then inside a database transaction reads it again, writes a snapshot file and deletes by serial
 * number. RequireNotProducing is a separate guard that Delete does not call.
 */
using HandyProcess;
using HandyProcess.Models;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace ICRSystem
{
    internal static class WorkOrderDeletion
    {
        public static WorkOrder RequireOrder(DBManager db, string orderSN)
        {
            if (string.IsNullOrWhiteSpace(orderSN))
                throw new InvalidOperationException("请选择需要删除的工单。");

            // A null result from First becomes the "no longer exists" error instead of being
            // returned.
            return db.Instance.Select<WorkOrder>()
                .Where(x => x.OrderSN == orderSN)
                .First()
                ?? throw new InvalidOperationException("工单已不存在，请刷新列表。");
        }

        public static void RequireNotProducing(string orderSN, bool producing, params string[] activeOrders)
        {
            if (string.IsNullOrWhiteSpace(orderSN))
                throw new InvalidOperationException("请选择需要删除的工单。");

            // The order is blocked only when producing is true and its serial matches an active
            // order exactly, including case.
            if (producing && activeOrders.Any(id => string.Equals(id, orderSN, StringComparison.Ordinal)))
                throw new InvalidOperationException("该工单正在生产，不能删除。其他工单可正常删除。");
        }

        public static string Backup(string backupFolder, object snapshot)
        {
            Directory.CreateDirectory(backupFolder);
            // A millisecond timestamp plus a GUID gives each backup a distinct name, and CreateNew
            // throws rather than overwrite an existing file.
            string file = Path.Combine(
                backupFolder,
                "WorkOrder-" + DateTime.Now.ToString("yyyyMMddHHmmssfff")
                + "-" + Guid.NewGuid().ToString("N") + ".json");

            byte[] bytes = Encoding.UTF8.GetBytes(
                JsonConvert.SerializeObject(snapshot, Formatting.Indented));
            using (FileStream stream = new FileStream(
                file, FileMode.CreateNew, FileAccess.Write, FileShare.None))
            {
                stream.Write(bytes, 0, bytes.Length);
                // Flushing to disk makes the backup durable before the row is deleted.
                stream.Flush(true);
            }
            return file;
        }

        public static string Delete(DBManager db, string orderSN, string backupFolder)
        {
            // This early check fails fast; the order is read again inside the transaction for the
            // snapshot.
            RequireOrder(db, orderSN);
            string backup = null;

            db.Instance.Transaction(() =>
            {
                WorkOrder order = RequireOrder(db, orderSN);
                var snapshot = new
                {
                    SchemaVersion = 1,
                    CreatedAt = DateTime.Now,
                    WorkOrder = order
                };

                // The file is not part of the transaction, so it remains even if the delete that
                // follows fails.
                backup = Backup(backupFolder, snapshot);
                int deleted = db.Instance.Delete<WorkOrder>()
                    .Where(x => x.OrderSN == orderSN)
                    .ExecuteAffrows();

                // Zero matched rows or more than one both count as failure.
                if (deleted != 1)
                    throw new InvalidOperationException(
                        "工单删除未完成，请刷新后重试。");
            });

            return backup;
        }
    }
}
