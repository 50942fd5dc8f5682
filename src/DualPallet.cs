/*
 * Maps the dual-pallet station's FreeSql tables (orders, receipts, boxes, lanes, stacks, scans,
 * per-prefix sequences) and defines a few helpers around them: view rows with CSV export, a filter
 * that picks box-to-stack rows ready to upload, a service that handles relation-maintenance
 * requests, and hashing and reply helpers for box work-order messages. PdaRelationService.Handle
 * checks a request and answers queries straight from the relation tables. It runs Maintenance,
 * Revision and BoxPool inside one database transaction, through MaintainBags or MaintainPallet
 * depending on the mode fixed at construction. Failures come back as unsuccessful ProcessingResult
 * replies instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using FreeSql.DataAnnotations;
using HandyProcess;
using HandyProcess.Models;
using HandyProcess.Transport;

namespace ICRSystem
{
    [Table(Name = "DualPalletOrder")]
    public class DualPalletOrder
    {
        [Column(IsPrimary = true)]
        public string OrderSN { get; set; }

        /// <summary>
        /// In FreeSql, StringLength = -1 maps the column to the provider's unbounded text type, so
        /// a long snapshot is not truncated.
        /// </summary>
        [Column(StringLength = -1)]
        public string Snapshot { get; set; }
        public string IdentityHash { get; set; }
    }

    [Table(Name = "DualPalletReceipt")]
    public class DualPalletReceipt
    {
        [Column(IsPrimary = true)]
        public string RequestId { get; set; }

        public string PayloadHash { get; set; }
        public DateTime ReceivedAt { get; set; }
    }

    [Table(Name = "DualPalletBox")]
    public class DualPalletBox
    {
        [Column(IsPrimary = true)]
        public string BoxCode { get; set; }

        public string OrderSN { get; set; }
        public string State { get; set; }
    }

    [Table(Name = "DualPalletLocalOrder")]
    public sealed class DualPalletLocalOrder
    {
        [Column(IsPrimary = true)]
        public string OrderSN { get; set; }
        public int? BackendId { get; set; }
        public bool ProductionLocked { get; set; }
        public bool Archived { get; set; }
        public bool CompletionPending { get; set; }
        public DateTime? CompletedAt { get; set; }
    }

    [Table(Name = "DualPalletLane")]
    public class DualPalletLane
    {
        [Column(IsPrimary = true)]
        public string Lane { get; set; }

        public string OrderSN { get; set; }
        public string CurrentCode { get; set; }
    }

    /// <summary>
    /// State holds plain strings; DualPalletUploadFilter treats only "Closed" stacks as finished.
    /// </summary>
    [Table(Name = "DualPalletStack")]
    public class DualPalletStack
    {
        [Column(IsPrimary = true)]
        public string Code { get; set; }

        public string Lane { get; set; }
        public string OrderSN { get; set; }
        [Column(StringLength = -1)]
        public string OrderSnapshot { get; set; }
        public long PalletNumber { get; set; }
        public int Capacity { get; set; }
        public int BoxCount { get; set; }
        public string State { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? ClosedAt { get; set; }
    }

    /// <summary>
    /// The composite index covers lookups by stack code together with the Valid flag.
    /// </summary>
    [Table(Name = "DualPalletScan")]
    [Index("IX_DualPalletScan_Stack_Valid", "StackCode,Valid")]
    public class DualPalletScan
    {
        [Column(IsPrimary = true, IsIdentity = true)]
        public long Id { get; set; }

        public string BoxCode { get; set; }
        public string Lane { get; set; }
        public string StackCode { get; set; }
        public bool Valid { get; set; }
        public string State { get; set; }
        public string Message { get; set; }
        public DateTime ScannedAt { get; set; }
        public DateTime? ConfirmedAt { get; set; }
    }

    [Table(Name = "DualPalletSequence")]
    public class DualPalletSequence
    {
        [Column(IsPrimary = true)]
        public string Prefix { get; set; }
        public DateTime LastSecond { get; set; }
    }

    public sealed class PalletCounterView
    {
        public string Lane { get; set; }
        public long CameraCount { get; set; }
        public int BoundCount { get; set; }
        public int Capacity { get; set; }
        public string CurrentCode { get; set; }
        public string LastClosedCode { get; set; }
    }

    public sealed class RelationView
    {
        public long PalletNumber { get; set; }
        public string BoxNumber { get; set; }
        /// <summary>
        /// Computed, not stored: PalletNumber 12 with BoxNumber "5" gives "12-5", and invariant
        /// culture keeps digit grouping out of the number.
        /// </summary>
        public string SerialNumber { get { return PalletNumber.ToString(CultureInfo.InvariantCulture) + "-" + BoxNumber; } }
        public string Lv2Code { get; set; }
        public string Lv3Code { get; set; }
        public string Lane { get; set; }
        public string OrderNo { get; set; }
        public string ProductCode { get; set; }
        public string BatchNo { get; set; }
        public string State { get; set; }
        public DateTime CodeDate { get; set; }
        public string Uploaded { get; set; }
        /// <summary>
        /// Null becomes an empty field. A leading =, +, -, @, tab or CR gets an apostrophe so a
        /// spreadsheet reads the cell as text rather than a formula. Embedded quotes are then
        /// doubled and the whole field is quoted, so a"b becomes "a""b" and =1 becomes "'=1".
        /// </summary>
        static string Csv(string text) { text = text ?? ""; if (text.Length > 0 && "=+-@\t\r".Contains(text[0])) text = "'" + text; return "\"" + text.Replace("\"", "\"\"") + "\""; }
        public static string ToCsv(IEnumerable<RelationView> rows)
        {
            // The header labels are box code, stack code, lane, work order, product code, batch,
            // stack state, link time and upload, matching the value order below. Rows are joined
            // with CRLF and have no trailing newline, so an empty input gives just the header plus
            // CRLF. PalletNumber, BoxNumber and SerialNumber are not exported.
            return "箱码,垛码,通道,工单编号,产品代码,批次,垛状态,关联时间,上传\r\n" + string.Join("\r\n", rows.Select(x => string.Join(",", new[] { x.Lv2Code, x.Lv3Code, x.Lane, x.OrderNo, x.ProductCode, x.BatchNo, x.State, x.CodeDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), x.Uploaded }.Select(Csv))));
        }
    }

    public static class DualPalletUploadFilter
    {
        /// <summary>
        /// Loads the codes of this order's closed stacks and the stack codes of every Pending or
        /// Review scan, from any order, into hash sets. It then keeps the rows of this order whose
        /// Lv3Code is a closed stack with no unresolved scan. Example: stacks S1 and S2 are closed
        /// and S2 has a Review scan, so only the S1 rows are returned.
        /// </summary>
        public static List<HandyProcess.Models.SC_Lv2Lv3Table> SelectClosed(HandyProcess.DBManager manager, string orderSN, IEnumerable<HandyProcess.Models.SC_Lv2Lv3Table> rows)
        {
            var closed = manager.Instance.Select<DualPalletStack>().Where(x => x.State == "Closed" && x.OrderSN == orderSN).ToList().Select(x => x.Code).ToHashSet();
            var unresolved = manager.Instance.Select<DualPalletScan>().Where(x => x.State == "Pending" || x.State == "Review").ToList().Select(x => x.StackCode).ToHashSet();
            return rows.Where(x => x.OrderSN == orderSN && closed.Contains(x.Lv3Code) && !unresolved.Contains(x.Lv3Code)).ToList();
        }
    }

    public sealed class PdaRelationService
    {
        readonly DBManager db;
        readonly bool pallet;
        /// <summary>
        /// With boxPallet true the station maintains box-to-stack links (Level 2, SC_Lv2Lv3Table);
        /// otherwise it maintains Level 0/1 links in SC_Lv1Lv2Table.
        /// </summary>
        public PdaRelationService(DBManager database, bool boxPallet)
        {
            db = database ?? throw new ArgumentNullException("database");
            pallet = boxPallet;
        }
        public static bool IsRequest(ProcessingArgs args) { return args != null && (args.Type == ProcessingType.Maintenance || args.Type == ProcessingType.Query || args.Type == ProcessingType.Revision || args.Type == ProcessingType.BoxPool || args.Type == ProcessingType.MaintenanceDelete); }
        /// <summary>
        /// Retryable is always false, and RequestId is null when args is null.
        /// </summary>
        public static ProcessingResult Reply(ProcessingArgs args, bool success, string code, string message) { return new ProcessingResult { RequestId = args == null ? null : args.RequestId, Success = success, ErrorCode = code, Message = message, Retryable = false, TimestampUtcMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }; }
        /// <summary>
        /// The checks run in a fixed order: shape, type, level, codes, busy state, then work. Query
        /// returns before any transaction. The optional callbacks are used only in pallet mode.
        /// </summary>
        public ProcessingResult Handle(ProcessingArgs args, WorkOrderModel order, bool busy, Action<ProcessingArgs, string[]> validatePallet = null, Action<ProcessingArgs, string[]> updatePallet = null)
        {
            if (args == null || args.Data == null) return Reply(args, false, "INVALID_REQUEST", "请求数据不能为空。");
            // Deletion is refused outright, before the level or busy checks.
            if (args.Type == ProcessingType.MaintenanceDelete) return Reply(args, false, "UNSUPPORTED_TYPE", "请使用工控机现有截垛功能。");
            var data = args.Data;
            // A pallet station accepts only Level 2; a bag station accepts Level 0 or 1, so Level
            // 2 there gets UNSUPPORTED_LEVEL.
            if ((pallet ? data.Level != 2 : (data.Level != 0 && data.Level != 1))) return Reply(args, false, "UNSUPPORTED_LEVEL", "该工位不支持此关系层级。");
            // Revision needs two different non-blank codes; every other type needs a non-blank
            // Value.
            if (args.Type == ProcessingType.Revision) { if (string.IsNullOrWhiteSpace(data.OldData) || string.IsNullOrWhiteSpace(data.NewData) || data.OldData == data.NewData) return Reply(args, false, "INVALID_CODE", "旧码、新码不能为空且不能相同。"); }
            else if (string.IsNullOrWhiteSpace(data.Value)) return Reply(args, false, "INVALID_CODE", "条码不能为空。");
            // Queries are served even while the station is busy; anything that writes is refused.
            if (args.Type != ProcessingType.Query && busy) return Reply(args, false, "STATION_BUSY", "请停止生产并等待待处理关系全部入库后再维护数据。");
            try
            {
                if (args.Type == ProcessingType.Query)
                {
                    string[] values;
                    // Pallet mode first finds the stacks holding the box, then returns every box
                    // code on those stacks, including the queried box itself. In bag mode, Level 0
                    // treats Value as a box code and returns its child codes, and Level 1 does the
                    // reverse.
                    if (pallet) { var stacks = db.Instance.Select<SC_Lv2Lv3Table>().Where(x => x.Lv2Code == data.Value).ToList(x => x.Lv3Code); values = db.Instance.Select<SC_Lv2Lv3Table>().Where(x => stacks.Contains(x.Lv3Code)).ToList(x => x.Lv2Code).ToArray(); }
                    else if (data.Level == 0) values = db.Instance.Select<SC_Lv1Lv2Table>().Where(x => x.Lv2Code == data.Value).ToList(x => x.Lv1Code).ToArray();
                    else values = db.Instance.Select<SC_Lv1Lv2Table>().Where(x => x.Lv1Code == data.Value).ToList(x => x.Lv2Code).ToArray();
                    
                    return new ProcessingResult { RequestId = args.RequestId, Success = true, Message = "查询成功。", Data = new ProcessingData { Level = data.Level, Value = data.Value, Codes = values } , TimestampUtcMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
                }
                // Maintenance on a bag station must use Level 1. Codes must be non-empty, with no
                // blank entry and no ordinal duplicates; ["A","A"] has one distinct code against a
                // length of 2, so it is rejected.
                bool invalidCodes = (args.Type == ProcessingType.Maintenance) && (!(pallet || data.Level == 1) || data.Codes == null || data.Codes.Length == 0 || data.Codes.Any(string.IsNullOrWhiteSpace) || data.Codes.Distinct(StringComparer.Ordinal).Count() != data.Codes.Length);
                if (invalidCodes) return Reply(args, false, "INVALID_CODES", "补录须提供非空、不重复的子码列表；袋箱补录使用 Level=1。");
                // Only Maintenance needs a current work order, because only it creates rows
                // stamped with the order's fields.
                if (args.Type == ProcessingType.Maintenance && string.IsNullOrWhiteSpace(order == null ? null : order.OrderSN)) return Reply(args, false, "NO_CURRENT_WORK_ORDER", "请先在工控机选择工单。");
                // Nothing in Handle checks the type against IsRequest, so any type other than
                // these three is rejected here.
                if (args.Type != ProcessingType.Maintenance && args.Type != ProcessingType.Revision && args.Type != ProcessingType.BoxPool) return Reply(args, false, "UNSUPPORTED_TYPE", "不支持的处理类型。");
                // An exception thrown inside the action rolls the transaction back.
                // InvalidOperationException messages are passed to the caller as
                // INVALID_OPERATION; any other failure becomes a generic DATABASE_ERROR.
                db.Instance.Transaction(() => { if (pallet) MaintainPallet(args, order, validatePallet, updatePallet); else MaintainBags(args, order); });
                return Reply(args, true, null, "数据维护成功，已保存到本地数据库。");
            }
            catch (InvalidOperationException ex) { return Reply(args, false, "INVALID_OPERATION", ex.Message); }
            catch (Exception) { return Reply(args, false, "DATABASE_ERROR", "数据维护失败，请查看工控机数据库状态后重试。"); }
        }
        void MaintainBags(ProcessingArgs args, WorkOrderModel order)
        {
            var data = args.Data;
            if (args.Type == ProcessingType.Maintenance)
            {
                // A child code already linked to any box aborts the whole batch, not just that
                // code.
                if (db.Instance.Select<SC_Lv1Lv2Table>().Where(x => data.Codes.Contains(x.Lv1Code)).Any()) throw new InvalidOperationException("子码已存在关联数据，未执行补录。");
                var existing = db.Instance.Select<SC_Lv1Lv2Table>().Where(x => x.Lv2Code == data.Value).ToList();
                // The target box may be empty. If it has rows, they must all match this order's
                // OrderSN, ProductCode and BatchNo, and none may be uploaded.
                if (existing.Any(x => x.OrderSN != order.OrderSN || x.ProductCode != order.ProductCode || x.BatchNo != order.BatchNo || x.UpLoadState)) throw new InvalidOperationException("目标箱属于其他工单或已上传，不能补录。");
                var rows = data.Codes.Select(code => new SC_Lv1Lv2Table { OrderSN = order.OrderSN, OrderNo = order.OrderNo, BatchNo = order.BatchNo, ProductCode = order.ProductCode, Lv1Code = code, Lv2Code = data.Value, CodeDate = DateTime.Now, HandleState = false, UpLoadState = false, OtherAttribute = "PDA" }).ToList();
                // A short insert count throws, which rolls back the rows already written.
                if (db.Insert(rows) != rows.Count) throw new InvalidOperationException("补录写入数量不符，已回滚。");
            }
            else
            {
                // Revision looks up OldData; BoxPool falls through to the same path as a delete
                // keyed on Value.
                string old = args.Type == ProcessingType.Revision ? data.OldData : data.Value;
                // Level 0 matches on the box code (Lv2Code) and Level 1 on the child code
                // (Lv1Code).
                var rows = db.Instance.Select<SC_Lv1Lv2Table>().Where(x => data.Level == 0 ? x.Lv2Code == old : x.Lv1Code == old).ToList();
                if (rows.Count == 0) throw new InvalidOperationException("条码不存在关联数据。");
                if (rows.Any(x => x.UpLoadState)) throw new InvalidOperationException("关联已上传，请使用平台数据维护功能。");
                if (args.Type == ProcessingType.Revision)
                {
                    // Revision updates every row carrying the old code, but only when the new code
                    // is not yet used at the same level.
                    if (db.Instance.Select<SC_Lv1Lv2Table>().Where(x => data.Level == 0 ? x.Lv2Code == data.NewData : x.Lv1Code == data.NewData).Any()) throw new InvalidOperationException("新码已存在关联数据。");
                    if (data.Level == 0) db.Instance.Update<SC_Lv1Lv2Table>().Set(x => x.Lv2Code, data.NewData).Where(x => x.Lv2Code == data.OldData).ExecuteAffrows();
                    else db.Instance.Update<SC_Lv1Lv2Table>().Set(x => x.Lv1Code, data.NewData).Where(x => x.Lv1Code == data.OldData).ExecuteAffrows();
                }
                else db.Instance.Delete<SC_Lv1Lv2Table>().Where(x => data.Level == 0 ? x.Lv2Code == data.Value : x.Lv1Code == data.Value).ExecuteAffrows();
            }
        }
        void MaintainPallet(ProcessingArgs args, WorkOrderModel order, Action<ProcessingArgs, string[]> validate, Action<ProcessingArgs, string[]> updated)
        {
            var data = args.Data; string[] palletCodes;
            if (args.Type == ProcessingType.Maintenance)
            {
                palletCodes = new[] { data.Value };
                var existing = db.Instance.Select<SC_Lv2Lv3Table>().Where(x => x.Lv3Code == data.Value).ToList();
                // Unlike bag maintenance, the stack must already exist with rows that all belong
                // to the current order and are not uploaded.
                if (existing.Count == 0 || existing.Any(x => x.OrderSN != order.OrderSN || x.ProductCode != order.ProductCode || x.BatchNo != order.BatchNo || x.UpLoadState)) throw new InvalidOperationException("只能向当前工单已有且未上传的垛补录。");
                int capacity = order.Lv2GradePackageNumbers > 0 ? order.Lv2GradePackageNumbers : order.Lv1GradePackageNumbers;
                // Capacity is Lv2GradePackageNumbers, or Lv1GradePackageNumbers when that is not
                // positive. Example: capacity 10 with 8 existing rows and 3 new codes gives 11,
                // which is rejected.
                if (capacity <= 0 || existing.Count + data.Codes.Length > capacity) throw new InvalidOperationException("补录后超出垛容量或包装比例无效。");
                if (db.Instance.Select<SC_Lv2Lv3Table>().Where(x => data.Codes.Contains(x.Lv2Code)).Any()) throw new InvalidOperationException("箱码已存在关联数据，未执行补录。");
                // The validation callback runs after the database checks but before any write;
                // throwing from it aborts the request inside the transaction.
                validate?.Invoke(args, palletCodes);
                // OtherAttribute holds a position index, and text that does not parse counts as 0.
                int lastIndex = existing.Select(x => int.TryParse(x.OtherAttribute, out var n) ? n : 0).DefaultIfEmpty(0).Max();
                var codeDate = existing.Max(x => x.CodeDate);
                // New positions continue after the larger of the row count and the highest index.
                // Rows indexed "1", "2" and "5" give max(3, 5) = 5, so two new boxes get "6" and
                // "7". They also reuse the stack's latest CodeDate; existing is non-empty here, so
                // Max cannot fail.
                var rows = data.Codes.Select((code, i) => new SC_Lv2Lv3Table { OrderSN = order.OrderSN, OrderNo = order.OrderNo, BatchNo = order.BatchNo, ProductCode = order.ProductCode, Lv2Code = code, Lv3Code = data.Value, CodeDate = codeDate, HandleState = false, UpLoadState = false, OtherAttribute = (System.Math.Max(existing.Count, lastIndex) + i + 1).ToString() }).ToList();
                if (db.Insert(rows) != rows.Count) throw new InvalidOperationException("补录写入数量不符，已回滚。");
            }
            else
            {
                string old = args.Type == ProcessingType.Revision ? data.OldData : data.Value;
                var source = db.Instance.Select<SC_Lv2Lv3Table>().Where(x => x.Lv2Code == old).ToList(); if (source.Count == 0) throw new InvalidOperationException("箱码不存在关联数据。"); if (source.Any(x => x.UpLoadState)) throw new InvalidOperationException("关联已上传，请使用平台数据维护功能。");
                // This collects the distinct stacks that held the box, which are passed to both
                // callbacks.
                palletCodes = source.Select(x => x.Lv3Code).Distinct().ToArray();
                if (args.Type == ProcessingType.Revision && db.Instance.Select<SC_Lv2Lv3Table>().Where(x => x.Lv2Code == data.NewData).Any()) throw new InvalidOperationException("新箱码已存在关联数据。");
                validate?.Invoke(args, palletCodes);
                // BoxPool, like a plain delete, removes every link of the box.
                if (args.Type == ProcessingType.Revision) db.Instance.Update<SC_Lv2Lv3Table>().Set(x => x.Lv2Code, data.NewData).Where(x => x.Lv2Code == data.OldData).ExecuteAffrows();
                else db.Instance.Delete<SC_Lv2Lv3Table>().Where(x => x.Lv2Code == data.Value).ExecuteAffrows();
            }
            // This runs after the writes but still inside the transaction, so an exception from
            // the callback also rolls the changes back.
            updated?.Invoke(args, palletCodes);
        }
    }
    public static class BoxWorkOrderProtocol
    {
        public const ProcessingType BoxWorkOrderReceived = (ProcessingType)9;
        /// <summary>
        /// Serializes the value with Json.NET's default settings, hashes the UTF-8 bytes with
        /// SHA-256, and returns 64 uppercase hex characters with no dashes. Equal objects hash
        /// alike only if they serialize to identical JSON, including property order.
        /// </summary>
        public static string Hash(object value) { using (var sha = System.Security.Cryptography.SHA256.Create()) { return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(value)))).Replace("-", ""); } }
        /// <summary>
        /// Works like PdaRelationService.Reply but takes the request id directly and lets the
        /// caller mark the failure as retryable.
        /// </summary>
        public static HandyProcess.Transport.ProcessingResult Reply(string id, bool success, string code, string message, bool retryable = false) { return new HandyProcess.Transport.ProcessingResult { RequestId = id, Success = success, ErrorCode = code, Message = message, Retryable = retryable, TimestampUtcMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }; }
    }
}
