/*
 * Takes in bag-to-box relation messages, checks them against the stored work order, writes each
 * one as a JSON file in a pending directory, indexes it in memory and adds its box code to the
 * check buffer. A background pass (ProcessPending) later claims each file by renaming it to
 * .processing and hands any attached forward message to EnqueueForwardMessage. It then writes one
 * relation row per bag code plus a processing receipt in a single database transaction, and
 * finally deletes the file. Receipts carry a payload hash, so a repeated RequestId with the same
 * content is answered idempotently and reuse with different content is rejected. A
 * PermanentQueueException moves a message to the Failed directory; any other exception restores
 * the file and schedules an exponential backoff. Nested lock acquisitions follow the order
 * processingRoot, acceptRoot, syncRoot, and the maintenance methods only try each lock and refuse
 * rather than wait.
 */
using FreeSql;
using HandyProcess;
using HandyProcess.Models;
using HandyProcess.Transport;
using HandyToolkit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace ICRSystem
{
    /// <summary>
    /// Depends on RecoverPendingToMemory being called after construction, so that files left on
    /// disk by an earlier run are indexed and re-enter the check buffer.
    /// </summary>
    public sealed class BagBoxRelationInbox
    {
        /// <summary>
        /// Box codes are inserted when a relation is queued or found already stored, and deleted
        /// only when a failed relation has no other pending request and no stored rows.
        /// </summary>
        private readonly ProcessingBuffer checkBuffer;
        /// <summary>
        /// Holds &lt;RequestId&gt;.json files waiting to be processed, the same name with
        /// .processing while a pass owns it, and &lt;RequestId&gt;.json.tmp while Accept is writing
        /// it.
        /// </summary>
        private readonly string pendingDirectory;
        /// <summary>
        /// Receives messages that retrying cannot fix, each with a .error.txt file beside it giving
        /// the local time and the reason.
        /// </summary>
        private readonly string failedDirectory;
        /// <summary>
        /// Guards the two pending indexes, the retry maps, nextMetricsAtUtc and every rename or
        /// delete inside the pending directory.
        /// </summary>
        private readonly object syncRoot = new object();
        /// <summary>
        /// Held across the whole check-then-write sequence of Accept, so two requests with the same
        /// RequestId cannot both pass the duplicate checks and both write a file.
        /// </summary>
        private readonly object acceptRoot = new object();
        /// <summary>
        /// Serializes background passes; the maintenance methods also take it so that they cannot
        /// run while a relation is being stored.
        /// </summary>
        private readonly object processingRoot = new object();
        /// <summary>
        /// Maps each queued RequestId to its relation; its Count is what the maintenance methods
        /// treat as work that is not yet stored.
        /// </summary>
        private readonly Dictionary<string, QueuedRelation> pendingByRequestId =
            new Dictionary<string, QueuedRelation>(StringComparer.Ordinal);
        /// <summary>
        /// Maps box code to the RequestIds still queued for it; an entry tells
        /// RemoveFailedRelationFromBuffer that the box is still expected.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> pendingByBox =
            new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);
        /// <summary>
        /// Keyed by full file path and compared case-insensitively; ClearRetryState removes both
        /// the .json and the .processing name of a message.
        /// </summary>
        private readonly Dictionary<string, int> retryCounts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Earliest UTC time a file may be picked up again; GetEligibleQueuedFiles skips a path
        /// while its time is still in the future.
        /// </summary>
        private readonly Dictionary<string, DateTime> retryAfter = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Starts at MinValue so the first pass logs queue metrics at once, and after that at most
        /// once every 30 seconds.
        /// </summary>
        private DateTime nextMetricsAtUtc = DateTime.MinValue;

        /// <summary>
        /// Called once per accepted message; a non-null result is stored inside the persisted
        /// envelope so it survives restarts.
        /// </summary>
        public Func<ProcessingArgs?, ProcessingArgs?> CreateForwardMessage { get; set; }
        /// <summary>
        /// Must be set whenever forward messages are produced, otherwise DispatchForward throws and
        /// the message stays queued and goes through backoff.
        /// </summary>
        public Action<ProcessingArgs?> EnqueueForwardMessage { get; set; }

        public BagBoxRelationInbox(ProcessingBuffer buffer)
            : this(buffer, Program.PersonalFolder)
        {
        }

        /// <summary>
        /// Creates both directories if they are missing, for example
        /// &lt;personalFolder&gt;\Transfer\BagBoxInbox\Pending.
        /// </summary>
        internal BagBoxRelationInbox(ProcessingBuffer buffer, string personalFolder)
        {
            checkBuffer = buffer ?? throw new ArgumentNullException(nameof(buffer));
            if (string.IsNullOrWhiteSpace(personalFolder))
            {
                throw new ArgumentException("个人数据目录不能为空。", nameof(personalFolder));
            }
            pendingDirectory = Path.Combine(personalFolder!, "Transfer", "BagBoxInbox", "Pending");
            failedDirectory = Path.Combine(personalFolder!, "Transfer", "BagBoxInbox", "Failed");
            Directory.CreateDirectory(pendingDirectory);
            Directory.CreateDirectory(failedDirectory);
        }

        /// <summary>
        /// Rebuilds the in-memory index from every .json and .processing file, oldest first, and
        /// returns how many were restored. Files that fail Validate are skipped but left on disk. A
        /// file that disappears between listing and reading is ignored. Work orders are not checked
        /// here; that happens again when the file is processed.
        /// </summary>
        public int RecoverPendingToMemory()
        {
            var restored = 0;
            lock (syncRoot)
            {
                // Cleared first so that calling this again does not keep entries whose files have
                // since been removed.
                pendingByRequestId.Clear();
                pendingByBox.Clear();
                foreach (var file in GetQueuedFiles())
                {
                    try
                    {
                        var message = ReadMessage(file);
                        var relation = message?.Data?.BagBoxRelation;
                        // Validate fails for a null message, so the null-forgiving accesses that
                        // follow only run on a complete relation.
                        var validation = Validate(message);
                        if (!validation.Success)
                        {
                            continue;
                        }
                        AddPendingIndex(message!.RequestId!, relation);
                        checkBuffer.InsertData(relation!.BoxCode!, out _);
                        restored++;
                    }
                    catch (FileNotFoundException)
                    {
                    }
                    catch (Exception ex)
                    {
                        DebugHelper.WriteException(ex.ToString(), ex.GetType().ToString());
                    }
                }
            }
            return restored;
        }

        /// <summary>
        /// Wraps AcceptCore so that any unexpected exception becomes a retryable ACCEPT_FAILED
        /// result instead of escaping to the transport.
        /// </summary>
        public ProcessingResult Accept(ProcessingArgs args, WorkOrderModel? currentOrder)
        {
            var sw = Stopwatch.StartNew();
            var timings = new StageTimings("校验消息");
            ProcessingResult result;
            try
            {
                result = AcceptCore(args, timings);
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex.ToString(), ex.GetType().ToString());
                result = Failure(args?.RequestId, "ACCEPT_FAILED", "袋箱关系接收失败:" + ex.Message, true);
            }
            // Writes the diagnostic line only for failures or slow calls; for example, a
            // successful accept taking 1200 ms is logged, but one taking 40 ms is not.
            if (!result.Success || sw.ElapsedMilliseconds >= 1000)
            {
                timings.Next("等统计锁");
                int pending;
                lock (syncRoot)
                {
                    pending = pendingByRequestId.Count;
                }
                DebugHelper.WriteLine(string.Format("袋箱关系接收完成:{0},RequestId:{1},结果:{2},耗时:{3}ms,Pending:{4},阶段(ms):{5}", args?.Data?.BagBoxRelation?.BoxCode, args?.RequestId, result.ErrorCode, sw.ElapsedMilliseconds, pending, timings));
            }
            return result;
        }

        /// <summary>
        /// Order: validate the message, hold acceptRoot, normalize against the work order, check
        /// the pending queue, check stored receipts, write the file, publish it. Forwarding happens
        /// only after acceptRoot is released.
        /// </summary>
        private ProcessingResult AcceptCore(ProcessingArgs? args, StageTimings timings)
        {
            var requestId = args?.RequestId;
            var validation = Validate(args);
            if (!validation.Success)
            {
                return validation;
            }

            var relation = args!.Data!.BagBoxRelation!;
            timings.Next("等接收锁");
            ReceivedEnvelope? envelope;
            lock (acceptRoot)
            {
                timings.Next("查工单");
                // Overwrites OrderNo, BatchNo and ProductCode on the relation with the work
                // order's values, so the file written below carries the stored metadata. This
                // database query runs before syncRoot is taken.
                var metadataValidation = NormalizeAndValidateWorkOrder(relation, requestId!);
                if (metadataValidation != null)
                {
                    return metadataValidation;
                }
                timings.Next("等队列锁");
                lock (syncRoot)
                {
                    timings.Next("队列去重");
                    // Finding the request already queued returns ALREADY_QUEUED (or a conflict)
                    // without writing a second file.
                    var pendingValidation = CheckPendingRelations(relation, requestId!);
                    if (pendingValidation != null)
                    {
                        return pendingValidation;
                    }
                }

                timings.Next("查回执");
                // A receipt means the relation is already stored; it only counts as the same
                // request if OrderSN, BoxCode and, when present, the payload hash all match.
                var receipt = GetReceipt(requestId!);
                if (receipt != null)
                {
                    if (!ReceiptMatches(receipt, relation))
                    {
                        return Failure(requestId, "REQUEST_ID_CONFLICT", "该RequestId已用于其他袋箱关系。", false);
                    }
                    timings.Next("已处理箱码验证");
                    // The box is put back into the check buffer only if relation rows for it
                    // really exist in the database.
                    if (Program.Manager.Instance.Select<SC_Lv1Lv2Table>().Where(x => x.Lv2Code == relation.BoxCode).Any())
                    {
                        checkBuffer.InsertData(relation.BoxCode!, out _);
                    }
                    return Success(requestId, "该袋箱关系已处理。", "ALREADY_PROCESSED");
                }

                timings.Next("构建转发");
                var finalFile = GetPendingFile(requestId!);
                envelope = new ReceivedEnvelope
                {
                    RequestId = args.RequestId,
                    Type = args.Type,
                    Data = args.Data,
                    TimestampUtcMs = args.TimestampUtcMs,
                    ForwardMessage = CreateForwardMessage?.Invoke(args)
                };
                timings.Next("队列落盘");
                // When there is no forward message, the plain args are serialized; ReadMessage
                // reads both shapes as a ReceivedEnvelope with a null ForwardMessage. The content
                // is fully flushed to a temp file first, so the rename below never exposes a
                // half-written .json.
                var tempFile = WritePendingTemp(finalFile, JsonConvert.SerializeObject(envelope.ForwardMessage == null ? args : envelope));
                timings.Next("等发布锁");
                // Renaming the file, indexing it and filling the buffer under syncRoot lets
                // holders of syncRoot see all three changes together or none of them.
                lock (syncRoot)
                {
                    timings.Next("发布队列");
                    File.Move(tempFile, finalFile);
                    AddPendingIndex(requestId!, relation);
                    checkBuffer.InsertData(relation.BoxCode!, out _);
                }
            }

            timings.Next("转发落盘");
            try
            {
                // A failure here is only logged, because the message is already durable. Its
                // stored envelope still carries ForwardMessage, and ProcessPending hands it to
                // DispatchForward again when it claims the file.
                DispatchForward(envelope);
            }
            catch (Exception ex)
            {
                RecordManager.LogError("箱垛转发移交待重试:" + ex.Message);
            }
            return Success(requestId!, "袋箱关系已进入持久队列。", "QUEUED");
        }

        /// <summary>
        /// Runs a PDA action only when no processing pass, accept or other syncRoot holder is
        /// active, trying each lock without waiting and answering STATION_BUSY otherwise. Apart
        /// from receipt messages, it also refuses while any relation is still queued. All three
        /// locks are held while the action runs.
        /// </summary>
        public ProcessingResult MaintainPda(ProcessingArgs args, Func<ProcessingResult> action)
        {
            if (!Monitor.TryEnter(processingRoot))
            {
                return PdaRelationService.Reply(args, false, "STATION_BUSY", "关系正在入库，请稍后重试。");
            }
            try
            {
                if (!Monitor.TryEnter(acceptRoot))
                {
                    return PdaRelationService.Reply(args, false, "STATION_BUSY", "正在接收关系，请稍后重试。");
                }
                try
                {
                    if (!Monitor.TryEnter(syncRoot))
                    {
                        return PdaRelationService.Reply(args, false, "STATION_BUSY", "正在恢复关系，请稍后重试。");
                    }
                    try
                    {
                        // Receipt messages may pass while relations are still queued; every other
                        // type needs the in-memory queue to be empty.
                        if (args.Type != ProcessingType.BagBoxRelationReceipt && pendingByRequestId.Count > 0)
                        {
                            return PdaRelationService.Reply(args, false, "STATION_BUSY", "前段关系尚未全部入库，请稍后重试。");
                        }
                        return action();
                    }
                    finally
                    {
                        Monitor.Exit(syncRoot);
                    }
                }
                finally
                {
                    Monitor.Exit(acceptRoot);
                }
            }
            finally
            {
                Monitor.Exit(processingRoot);
            }
        }

        /// <summary>
        /// Same as MaintainWorkOrder with no order filter, so any queued relation blocks the
        /// action.
        /// </summary>
        public void MaintainWorkOrders(Action action)
        {
            MaintainWorkOrder(action, null);
        }

        /// <summary>
        /// Like MaintainPda, but signals a busy lock or pending work by throwing
        /// InvalidOperationException. With a null orderSN, any indexed relation or any file on disk
        /// blocks the action. With an orderSN, only indexed relations or files whose OrderSN
        /// matches block it. The disk check also covers files not yet indexed; an exception while
        /// reading one propagates after the locks are released.
        /// </summary>
        public void MaintainWorkOrder(Action action, string? orderSN)
        {
            if (!Monitor.TryEnter(processingRoot))
            {
                throw new InvalidOperationException("关系正在入库，请稍后重试。");
            }
            try
            {
                if (!Monitor.TryEnter(acceptRoot))
                {
                    throw new InvalidOperationException("正在接收关系，请稍后重试。");
                }
                try
                {
                    if (!Monitor.TryEnter(syncRoot))
                    {
                        throw new InvalidOperationException("正在恢复关系，请稍后重试。");
                    }
                    try
                    {
                        var hasPending = orderSN == null
                            ? pendingByRequestId.Count > 0 || GetQueuedFiles().Length > 0
                            : pendingByRequestId.Values.Any(x => x.Relation.OrderSN == orderSN)
                              || GetQueuedFiles().Any(file => ReadMessage(file)?.Data?.BagBoxRelation?.OrderSN == orderSN);
                        if (hasPending)
                        {
                            throw new InvalidOperationException("该工单仍有前段关系待入库，请稍后再删除工单。");
                        }
                        action();
                    }
                    finally
                    {
                        Monitor.Exit(syncRoot);
                    }
                }
                finally
                {
                    Monitor.Exit(acceptRoot);
                }
            }
            finally
            {
                Monitor.Exit(processingRoot);
            }
        }

        /// <summary>
        /// Blocks until any running pass or maintenance action finishes, then handles at most
        /// maxCount eligible files, 20 by default.
        /// </summary>
        public void ProcessPending(int maxCount = 20)
        {
            lock (processingRoot)
            {
                ProcessPendingCore(maxCount);
            }
        }

        /// <summary>
        /// Each file goes through a claim, forward, revalidate, store, complete sequence. Every
        /// failure path ends in either the Failed directory or a backoff, so one bad file never
        /// stops the rest of the batch.
        /// </summary>
        private void ProcessPendingCore(int maxCount)
        {
            // The list is taken outside syncRoot, so a file may be gone by the time it is claimed.
            foreach (var file in GetEligibleQueuedFiles(maxCount))
            {
                var sw = Stopwatch.StartNew();
                var timings = new StageTimings("等领取锁");
                string? claimedFile = null;
                ProcessingArgs? args = null;
                var failed = false;
                try
                {
                    lock (syncRoot)
                    {
                        timings.Next("读取队列");
                        if (!File.Exists(file))
                        {
                            // Leaving through continue still runs the finally block, which logs
                            // only if this iteration was slow.
                            continue;
                        }
                        // Renaming to .processing under syncRoot marks the file as owned by this
                        // pass; a file that is already .processing keeps its name.
                        claimedFile = ClaimForProcessing(file);
                        args = ReadMessage(claimedFile);
                    }
                    timings.Next("转发落盘");
                    // The forward message is handed on before validation, so even a message later
                    // moved to Failed has already been forwarded.
                    DispatchForward(args);
                    timings.Next("校验消息");
                    var relation = args?.Data?.BagBoxRelation;
                    if (!Validate(args).Success)
                    {
                        // Invalid content will not improve with retries, so it goes to the
                        // permanent failure path.
                        throw new PermanentQueueException("持久队列消息格式无效。");
                    }
                    timings.Next("查工单");
                    // Runs again here because the work order may have changed or been deleted
                    // since the message was accepted.
                    var orderValidation = NormalizeAndValidateWorkOrder(relation!, args!.RequestId!);
                    if (orderValidation != null)
                    {
                        throw new PermanentQueueException(orderValidation.Message!);
                    }

                    timings.Next("查回执");
                    // A matching receipt found outside the transaction means the rows were already
                    // committed but the file was not yet removed, so only cleanup remains.
                    var receipt = GetReceipt(args!.RequestId!);
                    if (receipt != null)
                    {
                        if (!ReceiptMatches(receipt, relation!))
                        {
                            throw new PermanentQueueException("持久队列中的RequestId与已处理关系不一致。");
                        }
                        CompleteQueuedFile(claimedFile!, args.RequestId!, relation!, timings);
                        continue;
                    }

                    timings.Next("开启事务");
                    // Relation rows and receipt are written together. An exception propagates out
                    // of Transaction into the retry branch below, which restores the file.
                    Program.Manager.Instance.Transaction(() =>
                    {
                        timings.Next("事务查回执");
                        // Checked again inside the transaction; if the receipt now exists, nothing
                        // is inserted and the file is completed as already done.
                        if (ReceiptExists(args!.RequestId!))
                        {
                            timings.Next("提交事务");
                            return;
                        }
                        timings.Next("构建关系");
                        // A BoundAtUtcMs of 0 or less means no bind time was sent, so the current
                        // local time is used; otherwise the UTC milliseconds are converted to
                        // local time.
                        var codeDate = relation!.BoundAtUtcMs > 0
                            ? DateTimeOffset.FromUnixTimeMilliseconds(relation.BoundAtUtcMs).LocalDateTime
                            : DateTime.Now;
                        // Produces one row per bag code, all sharing the box code as Lv2Code; a
                        // null BindingIndex is stored as an empty string.
                        var rows = relation.BagCodes!.Select(code => new SC_Lv1Lv2Table
                        {
                            OrderSN = relation.OrderSN,
                            OrderNo = relation.OrderNo,
                            BatchNo = relation.BatchNo,
                            ProductCode = relation.ProductCode,
                            CodeDate = codeDate,
                            Lv1Code = code,
                            Lv2Code = relation.BoxCode,
                            HandleState = false,
                            UpLoadState = false,
                            OtherAttribute = relation.BindingIndex ?? string.Empty
                        }).ToList();
                        timings.Next("写关系");
                        // A short insert count, for example 4 of 5 rows, throws and sends the
                        // message into backoff.
                        var inserted = Program.Manager.Insert(rows);
                        if (inserted != rows.Count)
                        {
                            throw new InvalidOperationException($"袋箱关系应写入{rows.Count}条，实际写入{inserted}条。");
                        }
                        timings.Next("写回执");
                        // The receipt stores the hash of OrderSN, BoxCode and the sorted bag
                        // codes, so later duplicates can be compared without reloading the rows.
                        if (Program.Manager.Insert(new ProcessingReceipt
                        {
                            RequestId = args.RequestId,
                            MessageType = (int)args.Type,
                            OrderSN = relation.OrderSN,
                            BoxCode = relation.BoxCode,
                            PayloadHash = ComputeRelationHash(relation),
                            ProcessedAt = DateTime.Now
                        }) != 1)
                        {
                            throw new InvalidOperationException("处理回执写入失败。");
                        }
                        timings.Next("提交事务");
                    });

                    timings.Next("等完成锁");
                    long relationElapsedMs;
                    lock (syncRoot)
                    {
                        // Read before CompleteQueuedFile removes the index entry; it is 0 if the
                        // request was never indexed.
                        relationElapsedMs = pendingByRequestId.TryGetValue(args.RequestId!, out var queuedRelation)
                            ? queuedRelation.Elapsed.ElapsedMilliseconds
                            : 0L;
                    }
                    CompleteQueuedFile(claimedFile!, args.RequestId!, relation!, timings);
                    timings.Next("界面日志");
                    RecordManager.LogInformation($"前段袋箱关系入库成功:{relation!.BoxCode}-{relation.BagCount},RequestId:{args.RequestId},处理耗时:{sw.ElapsedMilliseconds}ms,本次接收或恢复以来:{relationElapsedMs}ms");
                }
                catch (PermanentQueueException ex)
                {
                    failed = true;
                    timings.Next("失败处理");
                    // Uses the claimed .processing name when the claim succeeded, otherwise the
                    // name from the scan.
                    MoveQueuedToFailed(claimedFile ?? file, args, ex.Message);
                    RecordManager.LogError("前段袋箱关系转入失败队列:RequestId:" + args?.RequestId + ",原因:" + ex.Message);
                }
                catch (Exception ex)
                {
                    failed = true;
                    timings.Next("退避处理");
                    // The file is renamed back to .json and the backoff is keyed on that name,
                    // which is the one the next scan lists; a null result falls back to the
                    // scanned path.
                    var restoredFile = RestorePendingFile(claimedFile);
                    ScheduleRetry(restoredFile ?? file);
                    DebugHelper.WriteException(ex.ToString(), ex.GetType().ToString());
                    RecordManager.LogError("前段袋箱关系后台入库失败，将退避重试:RequestId:" + args?.RequestId + ",原因:" + ex.Message);
                }
                finally
                {
                    // Diagnostics are written for every failure and for any file that took 1000 ms
                    // or longer.
                    if (failed || sw.ElapsedMilliseconds >= 1000)
                    {
                        DebugHelper.WriteLine($"袋箱关系入库诊断:RequestId:{args?.RequestId},失败:{failed},总耗时:{sw.ElapsedMilliseconds}ms,阶段(ms):{timings}");
                    }
                }
            }
            // Runs after the loop even when no file was eligible, subject to the 30-second
            // throttle.
            LogMetricsIfDue();
        }

        /// <summary>
        /// Checks shape only and never touches the database. The RequestId becomes a file name, so
        /// it is limited to 64 characters with no invalid file-name characters. For example,
        /// BagCount 3 with two bag codes returns INVALID_BAG_COUNT.
        /// </summary>
        private ProcessingResult Validate(ProcessingArgs? args)
        {
            var requestId = args?.RequestId;
            if (args == null || string.IsNullOrWhiteSpace(requestId))
            {
                return Failure(requestId, "INVALID_REQUEST_ID", "RequestId不能为空。", false);
            }
            if (requestId!.Length > 64 || requestId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return Failure(requestId, "INVALID_REQUEST_ID", "RequestId格式无效。", false);
            }
            var relation = args.Data?.BagBoxRelation;
            if (relation == null || string.IsNullOrWhiteSpace(relation.OrderSN) || string.IsNullOrWhiteSpace(relation.BoxCode))
            {
                return Failure(requestId, "INVALID_RELATION", "工单号和箱码不能为空。", false);
            }
            if (relation.BagCodes == null || relation.BagCodes.Length == 0)
            {
                return Failure(requestId, "INVALID_RELATION", "袋码集合不能为空。", false);
            }
            if (relation.BagCount != relation.BagCodes.Length)
            {
                return Failure(requestId, "INVALID_BAG_COUNT", "袋码数量与BagCount不一致。", false);
            }
            if (relation.BagCodes.Any(string.IsNullOrWhiteSpace))
            {
                return Failure(requestId, "INVALID_BAG_CODES", "袋码集合存在空值。", false);
            }
            return Success(requestId, "校验通过。", "VALID");
        }

        /// <summary>
        /// Returns null on success and otherwise the failure to send back. A blank supplied field
        /// never conflicts and is filled from the work order. For example, OrderNo "" against a
        /// stored "X" passes and becomes "X", while "Y" against "X" is a metadata mismatch.
        /// </summary>
        private ProcessingResult? NormalizeAndValidateWorkOrder(BagBoxRelationData relation, string requestId)
        {
            var order = Program.Manager.Instance.Select<WorkOrder>().Where(a => a.OrderSN == relation.OrderSN).First();
            if (order == null)
            {
                return Failure(requestId, "WORK_ORDER_NOT_FOUND", "中端不存在工单:" + relation.OrderSN + "。", false);
            }
            if (MetadataConflicts(relation.OrderNo, order.OrderNo)
                || MetadataConflicts(relation.BatchNo, order.BatchNo)
                || MetadataConflicts(relation.ProductCode, order.ProductCode))
            {
                return Failure(requestId, "WORK_ORDER_METADATA_MISMATCH", "袋箱关系中的工单元数据与中端工单不一致。", false);
            }
            relation.OrderNo = order.OrderNo;
            relation.BatchNo = order.BatchNo;
            relation.ProductCode = order.ProductCode;
            return null;
        }

        /// <summary>
        /// Caller holds syncRoot. The in-memory index is checked first, then the disk for a .json
        /// or .processing file that is not yet indexed, for example before recovery has run.
        /// Returns null when the request is not queued.
        /// </summary>
        private ProcessingResult? CheckPendingRelations(BagBoxRelationData relation, string requestId)
        {
            if (pendingByRequestId.TryGetValue(requestId, out var queued))
            {
                if (!SameRequestPayload(queued.Relation, relation))
                {
                    return Failure(requestId, "REQUEST_ID_CONFLICT", "该RequestId已用于其他袋箱关系。", false);
                }
                checkBuffer.InsertData(relation.BoxCode!, out _);
                return Success(requestId, "该袋箱关系已进入持久队列。", "ALREADY_QUEUED");
            }

            var processingFile = GetProcessingFile(requestId);
            var finalFile = GetPendingFile(requestId);
            if (File.Exists(finalFile) || File.Exists(processingFile))
            {
                var existing = ReadMessage(File.Exists(finalFile) ? finalFile : processingFile);
                if (!SameRequestPayload(existing?.Data?.BagBoxRelation, relation))
                {
                    return Failure(requestId, "REQUEST_ID_CONFLICT", "该RequestId已用于其他袋箱关系。", false);
                }
                // Indexes the relation read from disk, not the incoming one, so the index matches
                // what will actually be processed.
                AddPendingIndex(requestId, existing!.Data!.BagBoxRelation!);
                checkBuffer.InsertData(relation.BoxCode!, out _);
                return Success(requestId, "该袋箱关系已进入持久队列。", "ALREADY_QUEUED");
            }
            return null;
        }

        /// <summary>
        /// Returns null when no receipt exists for the RequestId.
        /// </summary>
        private ProcessingReceipt? GetReceipt(string requestId)
        {
            return Program.Manager.Instance.Select<ProcessingReceipt>().Where(a => a.RequestId == requestId).First();
        }

        private bool ReceiptExists(string requestId)
        {
            return Program.Manager.Instance.Select<ProcessingReceipt>().Where(a => a.RequestId == requestId).Any();
        }

        /// <summary>
        /// A receipt with a blank PayloadHash is accepted on OrderSN and BoxCode alone.
        /// </summary>
        private static bool ReceiptMatches(ProcessingReceipt receipt, BagBoxRelationData relation)
        {
            return receipt != null
                   && relation != null
                   && string.Equals(receipt.OrderSN, relation.OrderSN, StringComparison.Ordinal)
                   && string.Equals(receipt.BoxCode, relation.BoxCode, StringComparison.Ordinal)
                   && (string.IsNullOrWhiteSpace(receipt.PayloadHash)
                       || string.Equals(receipt.PayloadHash, ComputeRelationHash(relation), StringComparison.Ordinal));
        }

        /// <summary>
        /// Any existing entry is removed first, so a re-index under a different box code does not
        /// leave the old box mapping behind. The new QueuedRelation restarts the elapsed-time
        /// stopwatch.
        /// </summary>
        private void AddPendingIndex(string requestId, BagBoxRelationData relation)
        {
            if (pendingByRequestId.TryGetValue(requestId, out var queued))
            {
                RemovePendingIndex(requestId, queued.Relation);
            }
            pendingByRequestId[requestId] = new QueuedRelation(requestId, relation);
            if (!pendingByBox.TryGetValue(relation.BoxCode!, out var requestIds))
            {
                pendingByBox[relation.BoxCode!] = requestIds = new HashSet<string>(StringComparer.Ordinal);
            }
            requestIds.Add(requestId);
        }

        /// <summary>
        /// Drops the box entry once its last RequestId is removed; with a null relation only the
        /// RequestId map is touched.
        /// </summary>
        private void RemovePendingIndex(string? requestId, BagBoxRelationData? relation)
        {
            if (!string.IsNullOrWhiteSpace(requestId))
            {
                pendingByRequestId.Remove(requestId!);
            }
            if (relation == null)
            {
                return;
            }
            if (pendingByBox.TryGetValue(relation.BoxCode!, out var requestIds))
            {
                requestIds.Remove(requestId!);
                if (requestIds.Count == 0)
                {
                    pendingByBox.Remove(relation.BoxCode!);
                }
            }
        }

        /// <summary>
        /// Lists .json and .processing files ordered by last write time, oldest first; .json.tmp
        /// files match neither pattern and are never listed.
        /// </summary>
        private string[] GetQueuedFiles()
        {
            return Directory.GetFiles(pendingDirectory, "*.json")
                .Concat(Directory.GetFiles(pendingDirectory, "*.processing"))
                .ToArray()
                .Select(file => new { File = file, Modified = File.GetLastWriteTimeUtc(file) })
                .OrderBy(item => item.Modified)
                .Select(item => item.File)
                .ToArray();
        }

        /// <summary>
        /// Retry times are copied under syncRoot and the directory is scanned without it. Files in
        /// backoff are filtered out before Take, so they do not use up the maxCount slots.
        /// </summary>
        private string[] GetEligibleQueuedFiles(int maxCount)
        {
            Dictionary<string, DateTime> retrySnapshot;
            var now = DateTime.UtcNow;
            lock (syncRoot)
            {
                retrySnapshot = new Dictionary<string, DateTime>(retryAfter, StringComparer.OrdinalIgnoreCase);
            }
            var sw = Stopwatch.StartNew();
            var files = GetQueuedFiles();
            var eligible = files.Where(file => !retrySnapshot.TryGetValue(file, out var notBefore) || notBefore <= now).Take(maxCount).ToArray();
            if (sw.ElapsedMilliseconds >= 1000)
            {
                DebugHelper.WriteLine($"袋箱关系队列慢扫描:文件数:{files.Length},耗时:{sw.ElapsedMilliseconds}ms");
            }
            return eligible;
        }

        private string GetPendingFile(string requestId)
        {
            return Path.Combine(pendingDirectory, requestId + ".json");
        }

        private string GetProcessingFile(string requestId)
        {
            return Path.Combine(pendingDirectory, requestId + ".processing");
        }

        /// <summary>
        /// A file that is already .processing, for example one left from an interrupted pass, is
        /// used as it is.
        /// </summary>
        private string ClaimForProcessing(string queuedFile)
        {
            if (string.Equals(Path.GetExtension(queuedFile), ".processing", StringComparison.OrdinalIgnoreCase))
            {
                return queuedFile;
            }
            var processingFile = Path.ChangeExtension(queuedFile, ".processing");
            File.Move(queuedFile, processingFile);
            return processingFile;
        }

        /// <summary>
        /// Deletes the file, removes the index entry and clears the backoff state in one syncRoot
        /// section.
        /// </summary>
        private void CompleteQueuedFile(string file, string requestId, BagBoxRelationData relation, StageTimings timings)
        {
            timings.Next("等清理锁");
            lock (syncRoot)
            {
                timings.Next("清理队列");
                if (!string.IsNullOrWhiteSpace(file) && File.Exists(file))
                {
                    File.Delete(file);
                }
                RemovePendingIndex(requestId, relation);
                ClearRetryState(file);
            }
        }

        /// <summary>
        /// Returns a non-.processing path unchanged, null if the file is gone, and otherwise the
        /// .json path. If a .json of that name already exists, the .processing file is left in
        /// place. Errors are logged and the original path is returned.
        /// </summary>
        private string? RestorePendingFile(string? processingFile)
        {
            if (string.IsNullOrWhiteSpace(processingFile)
                || !string.Equals(Path.GetExtension(processingFile!), ".processing", StringComparison.OrdinalIgnoreCase))
            {
                return processingFile;
            }
            try
            {
                lock (syncRoot)
                {
                    if (!File.Exists(processingFile))
                    {
                        return null;
                    }
                    var originalFile = Path.ChangeExtension(processingFile!, ".json");
                    if (!File.Exists(originalFile))
                    {
                        File.Move(processingFile!, originalFile);
                    }
                    return originalFile;
                }
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex.ToString(), ex.GetType().ToString());
                return processingFile;
            }
        }

        /// <summary>
        /// Backoff doubles per failure and is capped: attempts 1, 2, 3 … 6 wait 1, 2, 4 … 32
        /// seconds, and attempt 7 or later computes 64 and is capped to 60.
        /// </summary>
        private void ScheduleRetry(string file)
        {
            if (string.IsNullOrWhiteSpace(file))
            {
                return;
            }
            lock (syncRoot)
            {
                retryCounts.TryGetValue(file, out var attempt);
                attempt++;
                retryCounts[file] = attempt;
                var seconds = Math.Min(60, 1 << Math.Min(attempt - 1, 6));
                retryAfter[file] = DateTime.UtcNow.AddSeconds(seconds);
            }
        }

        /// <summary>
        /// Callers hold syncRoot. Both the .json and .processing names are cleared, because the
        /// retry may have been keyed on either one.
        /// </summary>
        private void ClearRetryState(string file)
        {
            if (string.IsNullOrWhiteSpace(file))
            {
                return;
            }
            retryCounts.Remove(file);
            retryAfter.Remove(file);
            var alternate = string.Equals(Path.GetExtension(file), ".json", StringComparison.OrdinalIgnoreCase)
                ? Path.ChangeExtension(file, ".processing")
                : Path.ChangeExtension(file, ".json");
            retryCounts.Remove(alternate);
            retryAfter.Remove(alternate);
        }

        /// <summary>
        /// On a name clash in Failed, a GUID suffix is added, for example abc.json becomes
        /// abc_&lt;guid&gt;.json. Any exception is logged and swallowed, leaving the file wherever
        /// the failing step left it.
        /// </summary>
        private void MoveQueuedToFailed(string file, ProcessingArgs? args, string reason)
        {
            try
            {
                lock (syncRoot)
                {
                    if (!string.IsNullOrWhiteSpace(file) && File.Exists(file))
                    {
                        var targetFile = Path.Combine(failedDirectory, Path.GetFileName(file));
                        if (File.Exists(targetFile))
                        {
                            targetFile = Path.Combine(failedDirectory, $"{Path.GetFileNameWithoutExtension(file)}_{Guid.NewGuid():N}{Path.GetExtension(file)}");
                        }
                        File.Move(file, targetFile);
                        File.WriteAllText(targetFile + ".error.txt", $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}\r\n{reason}", Encoding.UTF8);
                    }
                    RemovePendingIndex(args?.RequestId, args?.Data?.BagBoxRelation);
                    ClearRetryState(file);
                }
                // Runs after syncRoot is released; it takes the lock again itself.
                RemoveFailedRelationFromBuffer(args?.Data?.BagBoxRelation);
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex.ToString(), ex.GetType().ToString());
            }
        }

        /// <summary>
        /// The box stays in the check buffer if another queued request still uses it or stored rows
        /// already exist for it.
        /// </summary>
        private void RemoveFailedRelationFromBuffer(BagBoxRelationData? relation)
        {
            if (relation == null)
            {
                return;
            }
            lock (syncRoot)
            {
                if (pendingByBox.ContainsKey(relation.BoxCode!))
                {
                    return;
                }
                if (!Program.Manager.Instance.Select<SC_Lv1Lv2Table>().Where(a => a.Lv2Code == relation.BoxCode).Any())
                {
                    checkBuffer.DeleteData(relation.BoxCode!, out _);
                }
            }
        }

        /// <summary>
        /// The next due time is reserved under syncRoot before scanning, so concurrent callers
        /// within the 30 seconds return at once. Age is measured from the oldest last write time
        /// among queued files.
        /// </summary>
        private void LogMetricsIfDue()
        {
            var now = DateTime.UtcNow;
            lock (syncRoot)
            {
                if (now < nextMetricsAtUtc)
                {
                    return;
                }
                nextMetricsAtUtc = now.AddSeconds(30);
            }
            var files = GetQueuedFiles();
            var oldestAge = files.Length == 0 ? 0 : Math.Max(0, (now - files.Select(File.GetLastWriteTimeUtc).Min()).TotalSeconds);
            RecordManager.LogInformation($"袋箱关系队列状态:Pending:{files.Length},最老消息:{oldestAge:F1}秒");
        }

        /// <summary>
        /// Only ReceivedEnvelope instances can carry a forward message; plain args and envelopes
        /// without one return immediately.
        /// </summary>
        private void DispatchForward(ProcessingArgs? args)
        {
            var forward = (args as ReceivedEnvelope)?.ForwardMessage;
            if (forward == null)
            {
                return;
            }
            if (EnqueueForwardMessage == null)
            {
                throw new InvalidOperationException("待转发数据尚未配置持久发送队列，保留原消息。");
            }
            EnqueueForwardMessage(forward);
        }

        /// <summary>
        /// Always deserializes as ReceivedEnvelope, whether the file holds plain args or an
        /// envelope.
        /// </summary>
        private ProcessingArgs? ReadMessage(string file)
        {
            return JsonConvert.DeserializeObject<ReceivedEnvelope>(File.ReadAllText(file, Encoding.UTF8));
        }

        /// <summary>
        /// FileMode.Create overwrites any leftover temp file, and Flush(true) pushes the bytes to
        /// disk before the caller renames the file.
        /// </summary>
        private string WritePendingTemp(string targetFile, string content)
        {
            var tempFile = targetFile + ".tmp";
            var bytes = Encoding.UTF8.GetBytes(content);
            using (var stream = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush(true);
            }
            return tempFile;
        }

        /// <summary>
        /// Only a non-blank supplied value that differs ordinally from the stored one counts as a
        /// conflict.
        /// </summary>
        private static bool MetadataConflicts(string? supplied, string? stored)
        {
            return !string.IsNullOrWhiteSpace(supplied) && !string.Equals(supplied, stored, StringComparison.Ordinal);
        }

        /// <summary>
        /// A null on either side counts as different, which callers report as a RequestId conflict.
        /// </summary>
        private static bool SameRequestPayload(BagBoxRelationData? left, BagBoxRelationData? right)
        {
            return left != null && right != null
                && string.Equals(left.OrderSN, right.OrderSN, StringComparison.Ordinal)
                && string.Equals(left.BoxCode, right.BoxCode, StringComparison.Ordinal)
                && SameBagCodes(left.BagCodes, right.BagCodes);
        }

        /// <summary>
        /// Compares the codes as sorted sequences, so ["b","a"] equals ["a","b"], but ["a","a"]
        /// does not equal ["a"].
        /// </summary>
        private static bool SameBagCodes(IEnumerable<string>? left, IEnumerable<string>? right)
        {
            return (left ?? Array.Empty<string>()).OrderBy(code => code, StringComparer.Ordinal)
                .SequenceEqual((right ?? Array.Empty<string>()).OrderBy(code => code, StringComparer.Ordinal), StringComparer.Ordinal);
        }

        /// <summary>
        /// Joins OrderSN, BoxCode and the sorted bag codes with U+001F, hashes the UTF-8 bytes with
        /// SHA-256 and returns 64 lowercase hex characters. Bag order therefore does not change the
        /// hash.
        /// </summary>
        private static string ComputeRelationHash(BagBoxRelationData relation)
        {
            var canonical = string.Join("\u001F", new[] { relation.OrderSN, relation.BoxCode }
                .Concat((relation.BagCodes ?? Array.Empty<string>()).OrderBy(code => code, StringComparer.Ordinal)));
            using (var sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(canonical))).Replace("-", string.Empty).ToLowerInvariant();
            }
        }

        /// <summary>
        /// A success is never marked retryable.
        /// </summary>
        private static ProcessingResult Success(string requestId, string message, string code)
        {
            return new ProcessingResult
            {
                RequestId = requestId,
                Success = true,
                ErrorCode = code,
                Retryable = false,
                Message = message,
                TimestampUtcMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
        }

        private static ProcessingResult Failure(string? requestId, string code, string message, bool retryable)
        {
            return new ProcessingResult
            {
                RequestId = requestId,
                Success = false,
                ErrorCode = code,
                Retryable = retryable,
                Message = message,
                TimestampUtcMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
        }

        /// <summary>
        /// Persisted form of a message: the original fields plus the optional forward message built
        /// at accept time.
        /// </summary>
        private sealed class ReceivedEnvelope : ProcessingArgs
        {
            public ProcessingArgs? ForwardMessage { get; set; }
        }

        /// <summary>
        /// Records how long each named stage took. For example, created with "A", then Next("B") at
        /// 5 ms and Next("C") at 12 ms, ToString gives "A=5,B=7,C=&lt;ms since 12&gt;".
        /// </summary>
        private sealed class StageTimings
        {
            private readonly Stopwatch clock = Stopwatch.StartNew();
            private readonly List<KeyValuePair<string, long>> completed = new List<KeyValuePair<string, long>>();
            private string stage;
            private long startedAt;

            public StageTimings(string firstStage)
            {
                stage = firstStage;
            }

            public void Next(string nextStage)
            {
                var now = clock.ElapsedMilliseconds;
                completed.Add(new KeyValuePair<string, long>(stage, now - startedAt));
                stage = nextStage;
                startedAt = now;
            }

            public override string ToString()
            {
                return string.Join(",", completed.Select(x => $"{x.Key}={x.Value}"))
                    + $",{stage}={clock.ElapsedMilliseconds - startedAt}";
            }
        }

        /// <summary>
        /// Its stopwatch starts when the entry is indexed, so the logged time counts from accept or
        /// recovery, not from the original send.
        /// </summary>
        private sealed class QueuedRelation
        {
            public Stopwatch Elapsed { get; } = Stopwatch.StartNew();

            public QueuedRelation(string requestId, BagBoxRelationData relation)
            {
                RequestId = requestId;
                Relation = relation;
            }
            public string RequestId { get; }
            public BagBoxRelationData Relation { get; }
        }

        /// <summary>
        /// Marks failures that a retry will not fix; ProcessPendingCore moves such messages to the
        /// Failed directory instead of backing off.
        /// </summary>
        private sealed class PermanentQueueException : Exception
        {
            public PermanentQueueException(string message)
                : base(message)
            {
            }
        }
    }
}
