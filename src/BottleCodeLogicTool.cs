/*
 * Tracks bottles through a camera station between an entry trigger and an exit trigger, and
 * decides which decoded code belongs to each bottle. An entry trigger appends a new track to a
 * first-in-first-out active list. Decoder output is parsed into hits, and each hit is assigned to
 * one active track by predicting every track's image X from its elapsed time and the rolling
 * average transit time. An exit trigger removes the oldest active track, scores that track's
 * collected codes into a result, and adds the measured transit time to the average. All mutable
 * state is guarded by one lock; log lines, camera-state changes and finished results are collected
 * inside the lock and raised as events only after it is released. A timer periodically finalizes
 * pending-exit tracks whose confirmation delay has passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ICRSystem
{
    /// <summary>
    /// 培养瓶码识读逻辑工具类（参数可调版）
    /// </summary>
    public class BottleCodeLogicTool : IDisposable
    {
        // ====================== 枚举定义 ======================

        /// <summary>
        /// 出站失败原因枚举
        /// </summary>
        public enum BottleFailReason
        {
            /// <summary>
            /// 无失败（成功）
            /// </summary>
            None = 0,

            /// <summary>
            /// 出站触发时没有活动瓶（无法识别当前出站瓶）
            /// </summary>
            NoActiveBottleOnExit = 1,

            /// <summary>
            /// 瓶子处于工位期间未识读到任何二维码
            /// </summary>
            NoRead = 2,

            /// <summary>
            /// 候选码存在歧义（多个码匹配度接近，结果不可靠）
            /// </summary>
            CandidateAmbiguous = 3,

            /// <summary>
            /// 未知原因
            /// </summary>
            Unknown = 99
        }

        // ====================== 参数属性（可调，带默认值） ======================

        /// <summary>
        /// 图像宽度（单位：像素） 默认：1280
        /// </summary>
        public int ImageWidthPx
        {
            get { return _imageWidthPx; }
            // Widths below 1 become 1, so the fallback ratio in MatchTrack never divides by zero.
            // PredictX scales its 0..1 ratio by this value, so every predicted X lies in
            // 0..ImageWidthPx.
            set { _imageWidthPx = value <= 0 ? 1 : value; }
        }

        /// <summary>
        /// 左侧边缘阈值（单位：像素） 默认：80
        /// </summary>
        public int LeftEdgeThresholdPx
        {
            get { return _leftEdgeThresholdPx; }
            // Negative values become 0. A hit whose X is at or below this value goes straight to
            // the newest track in MatchTrack, and it adds a left-edge bonus when BuildBottleResult
            // scores codes.
            set { _leftEdgeThresholdPx = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// 右侧边缘阈值（单位：像素） 默认：1200
        /// </summary>
        public int RightEdgeThresholdPx
        {
            get { return _rightEdgeThresholdPx; }
            // A hit whose X is at or above this value goes straight to the oldest active track in
            // MatchTrack, and it earns the larger right-edge bonus in BuildBottleResult.
            set { _rightEdgeThresholdPx = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// X轴分桶宽度（单位：像素） 默认：60
        /// </summary>
        public int DedupXBucketPx
        {
            get { return _dedupXBucketPx; }
            // BuildBottleResult uses this as an integer divisor, so values below 1 become 1. With
            // 60, X values 0..59 fall in bucket 0 and 60..119 in bucket 1.
            set { _dedupXBucketPx = value <= 0 ? 1 : value; }
        }

        /// <summary>
        /// 眼睛去抖时间（单位：毫秒） 默认：80
        /// </summary>
        public int EyeDebounceMs
        {
            get { return _eyeDebounceMs; }
            // A trigger is dropped when it comes less than this many milliseconds after the last
            // accepted trigger of the same kind. A trigger stamped earlier than the last accepted
            // one gives a negative difference and is always dropped, even when this value is 0.
            set { _eyeDebounceMs = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// 默认入站+出站总时长（单位：毫秒） 默认：2200
        /// </summary>
        public double DefaultTransitMs
        {
            get { return _defaultTransitMs; }
            // GetAverageTransitMs uses this only while no transit sample exists. PredictX raises
            // any visible span below 300 ms to 300, so very small values act like 300.
            set { _defaultTransitMs = value <= 0 ? 1 : value; }
        }

        /// <summary>
        /// 历史平均时间窗口大小 默认：20
        /// </summary>
        public int TransitAverageWindow
        {
            get { return _transitAverageWindow; }
            // Sets how many recent transit samples are kept. Lowering it trims the queue only on
            // the next AddTransitSample call.
            set { _transitAverageWindow = value <= 0 ? 1 : value; }
        }

        /// <summary>
        /// 入口到图像左边的物理时间（单位：毫秒） 默认：0
        /// </summary>
        public int EntryToImageLeftMs { get; set; }

        /// <summary>
        /// 图像右边到出口的物理时间（单位：毫秒） 默认：0
        /// </summary>
        public int ImageRightToExitMs { get; set; }

        /// <summary>
        /// 基础匹配容许偏差（单位：像素） 默认：180
        /// </summary>
        public int BaseMatchTolerancePx
        {
            get { return _baseMatchTolerancePx; }
            // IsHitReasonableForTrack keeps a hit on a code's current owner when the hit lies
            // within this many pixels of that track's predicted X.
            set { _baseMatchTolerancePx = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// 连续性容许偏差（单位：像素） 默认：260
        /// </summary>
        public int ContinuityTolerancePx
        {
            get { return _continuityTolerancePx; }
            // Used in two places: IsHitReasonableForTrack compares it with the distance from the
            // code's last X, and MatchTrack compares it with the jump from the track's last hit
            // when deciding between a continuity bonus and a continuity penalty.
            set { _continuityTolerancePx = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// 出站确认延迟（单位：毫秒） 默认：100
        /// </summary>
        public int ExitConfirmDelayMs
        {
            get { return _exitConfirmDelayMs; }
            // Minimum number of milliseconds after a track's exit trigger before
            // FlushDuePendingLocked finalizes it.
            set { _exitConfirmDelayMs = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// 超时轮询器周期（单位：毫秒） 默认：30
        /// </summary>
        public int FlushTimerPeriodMs
        {
            get { return _flushTimerPeriodMs; }
            set
            {
                // Periods of 0 or less become 1 ms. During construction _flushTimer is still null,
                // so only the field is set and the constructor creates the timer afterwards. Later
                // changes reschedule the running timer, and a timer disposed at the same moment is
                // ignored.
                var normalized = value <= 0 ? 1 : value;
                _flushTimerPeriodMs = normalized;
                if (_flushTimer != null && !_disposed)
                {
                    try { _flushTimer.Change(normalized, normalized); }
                    catch (ObjectDisposedException) { }
                }
            }
        }

        /// <summary>
        /// 歧义最小分数差（二次确认阈值） 默认：60.0
        /// </summary>
        public double AmbiguousScoreDiffMin
        {
            get { return _ambiguousScoreDiffMin; }
            // When the top two code scores differ by less than this, the bottle is reported as
            // ambiguous. With 0 no gap counts as too small, because the test is strictly
            // less-than.
            set { _ambiguousScoreDiffMin = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// 是否启用调试日志 默认：false
        /// </summary>
        public bool EnableDebugLog { get; set; }

        /// <summary>
        /// 相机状态变化事件（true=有瓶运行，false=全部空闲）
        /// </summary>
        public event Action<bool> CameraRunChanged;

        /// <summary>
        /// 瓶子处理完成事件（最终输出结果）
        /// </summary>
        public event Action<BottleResult> BottleCompleted;

        /// <summary>
        /// 调试日志事件（供外部监听）
        /// </summary>
        public event Action<string> DebugLog;

        // ====================== 内部类型定义 ======================

        private enum BottleTrackState
        {
            Active = 0,
            PendingExit,
            Finalized
        }

        /// <summary>
        /// Holds one bottle from entry to finalization. Hits keeps every assigned hit in arrival
        /// order. CodeStats keeps a running summary per distinct code, which MatchTrack reads for
        /// fast ownership checks.
        /// </summary>
        private sealed class BottleTrack
        {
            public long Id { get; set; }

            /// <summary>
            /// 入站触发时间（由 PLC 触发判断传入的绝对时间）
            /// </summary>
            public DateTime EntryTime { get; set; }

            /// <summary>
            /// 出站触发时间（由 PLC 触发判断传入的绝对时间）
            /// </summary>
            public DateTime? ExitTriggerTime { get; set; }

            public DateTime? FinalizedTime { get; set; }

            public BottleTrackState State { get; set; }

            /// <summary>
            /// The last element serves as the previous hit in MatchTrack's continuity scoring.
            /// BuildBottleResult groups the whole list by code.
            /// </summary>
            public List<CodeHit> Hits { get; private set; }

            /// <summary>
            /// Keyed by the decoded string through the default comparer, so codes that differ only
            /// in case are counted separately.
            /// </summary>
            public Dictionary<string, CodeStat> CodeStats { get; private set; }

            public BottleTrack()
            {
                Hits = new List<CodeHit>();
                CodeStats = new Dictionary<string, CodeStat>();
            }
        }

        /// <summary>
        /// Both creation paths, ParseDecoderLine and OnCodeHit, fill Url and Code with the same
        /// decoded string.
        /// </summary>
        private sealed class CodeHit
        {
            public DateTime Timestamp { get; set; }
            public int X { get; set; }
            public int Y { get; set; }
            public string Url { get; set; }
            public string Code { get; set; }
        }

        private sealed class CodeStat
        {
            public int Count { get; set; }
            public int LastX { get; set; }
            public DateTime LastTime { get; set; }
            public int MinX { get; set; }
            public int MaxX { get; set; }

            /// <summary>
            /// MinX and MaxX start at the opposite extremes, so the first hit's X replaces both in
            /// OnCodeHitLocked.
            /// </summary>
            public CodeStat()
            {
                MinX = int.MaxValue;
                MaxX = int.MinValue;
            }
        }

        /// <summary>
        /// Pairs a track with its predicted X at the hit's time; MatchTrack sorts these in
        /// descending order before building segments.
        /// </summary>
        private sealed class TrackScoreSeed
        {
            public BottleTrack Track { get; set; }
            public double PredictedX { get; set; }
        }

        /// <summary>
        /// The range of image X that lies nearer to this track's prediction than to its neighbours'
        /// predictions; a hit outside the range is penalised.
        /// </summary>
        private sealed class TrackSegment
        {
            public BottleTrack Track { get; set; }
            public double PredictedX { get; set; }
            public double LeftBound { get; set; }
            public double RightBound { get; set; }
        }

        /// <summary>
        /// Per-code totals computed in BuildBottleResult; only Score decides the winner, and the
        /// other fields go into the Reason text.
        /// </summary>
        private sealed class CandidateScore
        {
            public string Code { get; set; }
            public double Score { get; set; }
            public int FrameCount { get; set; }
            public int BucketCount { get; set; }
            public int MinX { get; set; }
            public int MaxX { get; set; }
            public int Span { get; set; }
        }

        /// <summary>
        /// 单个瓶子的识读结果
        /// </summary>
        public class BottleResult
        {
            /// <summary>
            /// 瓶子ID
            /// </summary>
            public long BottleId { get; set; }

            /// <summary>
            /// 入站时间
            /// </summary>
            public DateTime EntryTime { get; set; }

            /// <summary>
            /// 出站时间
            /// </summary>
            public DateTime ExitTime { get; set; }

            /// <summary>
            /// 识别是否成功
            /// </summary>
            public bool Success { get; set; }

            /// <summary>
            /// 识别到的瓶码（失败时为 null）
            /// </summary>
            public string Code { get; set; }

            /// <summary>
            /// 失败原因（成功时为 None）
            /// </summary>
            public BottleFailReason FailReason { get; set; }

            /// <summary>
            /// 详细原因描述（成功/失败信息）
            /// </summary>
            public string Reason { get; set; }

            /// <summary>
            /// 该瓶总识读帧数
            /// </summary>
            public int TotalHits { get; set; }
        }

        // ====================== 内部状态 ======================

        /// <summary>
        /// 静态编译正则表达式，提高解析性能
        /// </summary>
        private static readonly Regex DecodeRegex = new Regex(
            @"\((?<x>\d+)\s*,\s*(?<y>\d+)\)\s*,(?<value>.*?)(?=(?:\s*;\s*\(\d+\s*,\s*\d+\)\s*,)|$)",
            RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Guards every mutable field below. Methods whose names end in Locked expect the caller to
        /// already hold it.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Kept in entry order: First is the oldest bottle, which is predicted farthest right, and
        /// Last is the newest. An exit trigger always removes First.
        /// </summary>
        private readonly LinkedList<BottleTrack> _activeTracks = new LinkedList<BottleTrack>();
        /// <summary>
        /// Tracks waiting for a delayed exit confirmation. They leave only through
        /// FinalizePendingTrackLocked or Reset.
        /// </summary>
        private readonly LinkedList<BottleTrack> _pendingExitTracks = new LinkedList<BottleTrack>();
        /// <summary>
        /// Rolling window of transit durations in milliseconds. _transitHistorySum is updated
        /// alongside it, so computing the average does not walk the queue.
        /// </summary>
        private readonly Queue<double> _transitHistory = new Queue<double>();

        private double _transitHistorySum;
        /// <summary>
        /// Starting at MinValue means the first entry or exit trigger is never debounced.
        /// </summary>
        private DateTime _lastEntryTime = DateTime.MinValue;
        private DateTime _lastExitTime = DateTime.MinValue;
        /// <summary>
        /// Incremented before use, so the first bottle gets Id 1; Reset sets it back to 0.
        /// </summary>
        private long _nextBottleId;

        private readonly Timer _flushTimer;

        // 参数缓存字段
        private int _imageWidthPx;
        private int _leftEdgeThresholdPx;
        private int _rightEdgeThresholdPx;
        private int _dedupXBucketPx;
        private int _eyeDebounceMs;
        private double _defaultTransitMs;
        private int _transitAverageWindow;
        private int _baseMatchTolerancePx;
        private int _continuityTolerancePx;
        private int _exitConfirmDelayMs;
        private int _flushTimerPeriodMs;
        private double _ambiguousScoreDiffMin;

        // ====================== 构造函数 ======================

        public BottleCodeLogicTool()
        {
            // 初始化默认参数
            ImageWidthPx = 1280;
            LeftEdgeThresholdPx = 80;
            RightEdgeThresholdPx = 1200;
            DedupXBucketPx = 60;
            EyeDebounceMs = 80;
            DefaultTransitMs = 2200.0;
            TransitAverageWindow = 20;
            EntryToImageLeftMs = 0;
            ImageRightToExitMs = 0;
            BaseMatchTolerancePx = 180;
            ContinuityTolerancePx = 260;
            ExitConfirmDelayMs = 100;
            FlushTimerPeriodMs = 30;
            AmbiguousScoreDiffMin = 60.0;
            EnableDebugLog = false;

            // Created last, after every parameter has its default, so the first tick sees a fully
            // initialised object. Ticks run OnFlushTimerTick on thread-pool threads, first after
            // one period and then once per period.
            _flushTimer = new Timer(OnFlushTimerTick, null, FlushTimerPeriodMs, FlushTimerPeriodMs);
        }

        // ====================== 公共方法 ======================

        // ---------------- 只读状态属性 ----------------

        /// <summary>
        /// 当前活动瓶数量
        /// </summary>
        public int ActiveBottleCount
        {
            get
            {
                lock (_sync)
                {
                    return _activeTracks.Count;
                }
            }
        }

        /// <summary>
        /// 当前待确认出站瓶数量
        /// </summary>
        public int PendingExitBottleCount
        {
            get
            {
                lock (_sync)
                {
                    return _pendingExitTracks.Count;
                }
            }
        }

        /// <summary>
        /// 相机是否处于工作状态
        /// </summary>
        public bool IsRunning
        {
            get
            {
                lock (_sync)
                {
                    // True whenever at least one active track exists; pending tracks do not count.
                    return HasRunningBottleLocked();
                }
            }
        }

        // ---------------- 事件触发方法 ----------------

        /// <summary>
        /// 入口触发（使用当前系统时间）
        /// </summary>
        public void OnEntryTriggered()
        {
            // Uses the local clock. Debounce and PredictX subtract timestamps from different calls
            // directly, so callers should stay on one time source.
            OnEntryTriggered(DateTime.Now);
        }

        /// <summary>
        /// 入口触发（使用指定的触发时间）
        /// </summary>
        /// <param name="triggerTime">PLC 提供的绝对入站触发时间</param>
        public void OnEntryTriggered(DateTime triggerTime)
        {
            // These collectors are filled under the lock and handed to EmitOutsideLock.
            // cameraState stays null unless the idle or running state actually changes.
            var logs = new List<string>();
            bool? cameraState = null;
            var completed = new List<BottleResult>();

            lock (_sync)
            {
                // 入口去抖检查
                if ((triggerTime - _lastEntryTime).TotalMilliseconds < EyeDebounceMs)
                {
                    logs.Add("入口触发被去抖忽略");
                }
                else
                {
                    _lastEntryTime = triggerTime;

                    // Captured before the new track is added, so the camera-running event fires
                    // only when the first bottle arrives into an idle station.
                    bool hadRunningBefore = HasRunningBottleLocked();

                    var track = new BottleTrack
                    {
                        Id = ++_nextBottleId,
                        EntryTime = triggerTime,
                        State = BottleTrackState.Active
                    };

                    // Appending at the tail keeps the entry order that exit handling and
                    // MatchTrack's edge rules depend on.
                    _activeTracks.AddLast(track);

                    logs.Add(string.Format(
                        "入口触发 -> 新增瓶子 BottleId={0}, EntryTime={1:HH:mm:ss.fff}, Active={2}",
                        track.Id, track.EntryTime, _activeTracks.Count));

                    if (!hadRunningBefore && HasRunningBottleLocked())
                        cameraState = true;
                }
            }

            // 事件在锁外发出，防止死锁
            EmitOutsideLock(logs, completed, cameraState);
        }

        /// <summary>
        /// 出口触发（使用当前系统时间，即时完成出站判定）
        /// </summary>
        /// <returns>出站结果（成功或失败原因）</returns>
        public BottleResult OnExitTriggered()
        {
            return OnExitTriggered(DateTime.Now);
        }

        /// <summary>
        /// 出口触发（使用指定的触发时间，即时完成出站判定）
        /// </summary>
        /// <param name="triggerTime">PLC 提供的绝对出站触发时间</param>
        /// <returns>出站结果（成功或失败原因）</returns>
        public BottleResult OnExitTriggered(DateTime triggerTime)
        {
            // The result stays null when the exit is debounced. The caller then gets null, and no
            // BottleCompleted event is raised.
            var logs = new List<string>();
            bool? cameraState = null;
            var completed = new List<BottleResult>();
            BottleResult result = null;

            lock (_sync)
            {
                // 出口去抖检查
                if ((triggerTime - _lastExitTime).TotalMilliseconds < EyeDebounceMs)
                {
                    logs.Add("出口触发被去抖忽略");
                }
                else
                {
                    _lastExitTime = triggerTime;

                    // 无活动瓶：返回失败结果
                    if (_activeTracks.First == null)
                    {
                        result = new BottleResult
                        {
                            BottleId = 0,
                            EntryTime = DateTime.MinValue,
                            ExitTime = triggerTime,
                            Success = false,
                            Code = null,
                            FailReason = BottleFailReason.NoActiveBottleOnExit,
                            Reason = "出口触发时没有可出站的活动瓶",
                            TotalHits = 0
                        };
                        completed.Add(result);

                        logs.Add("出口触发 -> 当前没有活动瓶，返回 NoActiveBottleOnExit，并触发 BottleCompleted");
                    }
                    else
                    {
                        // 活动瓶队头出站：从 ActiveList 头部取出，并立即完成出站判定
                        var track = _activeTracks.First.Value;
                        // The exiting bottle is taken to be the oldest one that entered. Removing
                        // it before finalizing means later hits can no longer be assigned to it,
                        // and it lets HasRunningBottleLocked see the new count.
                        _activeTracks.RemoveFirst();

                        track.ExitTriggerTime = triggerTime;

                        logs.Add(string.Format(
                            "出口触发 -> 立即取瓶码 BottleId={0}, EntryTime={1:HH:mm:ss.fff}, ExitTriggerTime={2:HH:mm:ss.fff}, Hits={3}, Active={4}",
                            track.Id, track.EntryTime, triggerTime, track.Hits.Count, _activeTracks.Count));

                        // 立即构建瓶子结果（出站时取瓶码）
                        result = FinalizePendingTrackLocked(track, triggerTime, logs, ref cameraState);
                        if (result != null)
                            completed.Add(result);
                    }
                }
            }

            // 事件在锁外发出，防止死锁
            EmitOutsideLock(logs, completed, cameraState);

            return result;
        }

        // ---------------- 解码器数据处理 ----------------

        /// <summary>
        /// 处理解码器输出的一行数据（使用当前系统时间作为接收时间）
        /// </summary>
        /// <param name="line">解码器输出的原始行</param>
        public void OnDecoderLine(string line)
        {
            OnDecoderLine(line, DateTime.Now);
        }

        /// <summary>
        /// 处理解码器输出的一行数据（指定接收时间）
        /// </summary>
        /// <param name="line">解码器输出的原始行</param>
        /// <param name="receivedTime">接收时间</param>
        public void OnDecoderLine(string line, DateTime receivedTime)
        {
            var logs = new List<string>();
            bool? cameraState = null;
            var completed = new List<BottleResult>();

            // Parsing happens before the lock is taken. If int.Parse throws for an oversized
            // number, the exception leaves this method before any state has changed.
            var hits = ParseDecoderLine(line, receivedTime);
            logs.Add(string.Format("收到相机数据 -> Time={0:HH:mm:ss.fff}, ParsedCount={1}, Raw={2}",
                receivedTime, hits.Count, line));

            lock (_sync)
            {
                // Hits from one line are handled in order. Each hit updates Hits and CodeStats,
                // and the next hit's scoring sees those updates.
                foreach (var hit in hits)
                    OnCodeHitLocked(hit, logs);
            }

            EmitOutsideLock(logs, completed, cameraState);
        }

        /// <summary>
        /// 原生兼容接口：逐个接收解析后的二维码（使用当前系统时间）
        /// </summary>
        public void OnCodeHit(int x, int y, string value)
        {
            OnCodeHit(x, y, value, DateTime.Now);
        }

        /// <summary>
        /// 原生兼容接口：逐个接收解析后的二维码（指定接收时间）
        /// </summary>
        /// <param name="x">X坐标</param>
        /// <param name="y">Y坐标</param>
        /// <param name="value">二维码内容</param>
        /// <param name="receivedTime">接收时间</param>
        public void OnCodeHit(int x, int y, string value, DateTime receivedTime)
        {
            string url = value;
            // A null or empty value is ignored without a log entry.
            if (string.IsNullOrEmpty(url))
                return;

            var logs = new List<string>();
            bool? cameraState = null;
            var completed = new List<BottleResult>();

            // Built with the same fields as a hit from ParseDecoderLine, so both entry points
            // share OnCodeHitLocked.
            var hit = new CodeHit
            {
                Timestamp = receivedTime,
                X = x,
                Y = y,
                Url = value,
                Code = url
            };

            lock (_sync)
            {
                OnCodeHitLocked(hit, logs);
            }

            EmitOutsideLock(logs, completed, cameraState);
        }

        // ---------------- 超时确认与强制完成 ----------------

        /// <summary>
        /// 手动推进到期的待确认出站瓶（用于兼容测试）
        /// </summary>
        public void FlushPendingExits()
        {
            FlushPendingExits(DateTime.Now);
        }

        /// <summary>
        /// 手动推进到期的待确认出站瓶（指定时间点）
        /// </summary>
        /// <param name="now">用于推进的时间点</param>
        public void FlushPendingExits(DateTime now)
        {
            var logs = new List<string>();
            bool? cameraState = null;
            var completed = new List<BottleResult>();

            lock (_sync)
            {
                // Pending tracks are flushed only when some exist; otherwise a log entry is
                // written and nothing else happens.
                if (_pendingExitTracks.Count > 0)
                {
                    FlushDuePendingLocked(now, completed, logs, ref cameraState);
                }
                else
                {
                    logs.Add("FlushPendingExits -> 当前版本无待确认出站瓶，忽略");
                }
            }

            EmitOutsideLock(logs, completed, cameraState);
        }

        /// <summary>
        /// 强制将所有待确认出站瓶立刻完成（用于兼容测试）
        /// </summary>
        public void ForceFinalizeAllPendingExits()
        {
            var logs = new List<string>();
            bool? cameraState = null;
            var completed = new List<BottleResult>();

            lock (_sync)
            {
                if (_pendingExitTracks.Count == 0)
                {
                    logs.Add("ForceFinalizeAllPendingExits -> 当前版本无待确认出站瓶，忽略");
                }
                else
                {
                    // next is read before finalizing, because FinalizePendingTrackLocked removes
                    // the track from this list, and after that the node no longer links to its
                    // successor.
                    var node = _pendingExitTracks.First;
                    while (node != null)
                    {
                        var next = node.Next;
                        var track = node.Value;
                        // Uses the current clock as the finalize time and finalizes every pending
                        // track, whether or not its confirmation delay has passed.
                        var r = FinalizePendingTrackLocked(track, DateTime.Now, logs, ref cameraState);
                        if (r != null)
                            completed.Add(r);
                        node = next;
                    }
                }
            }

            EmitOutsideLock(logs, completed, cameraState);
        }

        // ---------------- 复位与快照 ----------------

        /// <summary>
        /// 清空所有活动瓶、待确认出站瓶和历史通过时间
        /// </summary>
        public void Reset()
        {
            var logs = new List<string>();
            // Starts as false rather than null, so listeners always receive a camera-idle event,
            // even if the station was already idle.
            bool? cameraState = false;
            var completed = new List<BottleResult>();

            lock (_sync)
            {
                // Cleared tracks produce no BottleCompleted results. Parameters and event
                // subscriptions stay unchanged.
                _activeTracks.Clear();
                _pendingExitTracks.Clear();
                _transitHistory.Clear();
                _transitHistorySum = 0;
                // After a reset, bottle Ids start again at 1.
                _nextBottleId = 0;
                _lastEntryTime = DateTime.MinValue;
                // Clearing both debounce timestamps means the next entry and exit triggers are
                // accepted immediately.
                _lastExitTime = DateTime.MinValue;

                logs.Add("系统复位 -> 已清空活动瓶、兼容保留的待确认队列、历史通过时间");
            }

            EmitOutsideLock(logs, completed, cameraState);
        }

        /// <summary>
        /// 获取当前内部状态快照（用于调试）
        /// </summary>
        public string GetDebugSnapshot()
        {
            // The whole snapshot is built under the lock, so counts and track lists match.
            // AverageTransitMs shows DefaultTransitMs while no transit sample exists.
            lock (_sync)
            {
                var sb = new StringBuilder();
                sb.AppendLine("==== BottleCodeLogicTool Snapshot ====");
                sb.AppendLine("ActiveBottleCount  = " + _activeTracks.Count);
                sb.AppendLine("PendingBottleCount = " + _pendingExitTracks.Count);
                sb.AppendLine("AverageTransitMs   = " + GetAverageTransitMs().ToString("F1"));
                sb.AppendLine("IsRunning          = " + HasRunningBottleLocked());

                int idx = 0;
                sb.AppendLine("---- Active Tracks ----");
                foreach (var track in _activeTracks)
                {
                    idx++;
                    sb.AppendFormat("#{0} BottleId={1}, State={2}, Entry={3:HH:mm:ss.fff}, Hits={4}",
                        idx, track.Id, track.State, track.EntryTime, track.Hits.Count);
                    sb.AppendLine();
                    AppendCodeStats(sb, track);
                }

                idx = 0;
                sb.AppendLine("---- Pending Exit Tracks ----");
                foreach (var track in _pendingExitTracks)
                {
                    idx++;
                    sb.AppendFormat("#{0} BottleId={1}, State={2}, Entry={3:HH:mm:ss.fff}, ExitTrigger={4}, Hits={5}",
                        idx, track.Id, track.State, track.EntryTime,
                        track.ExitTriggerTime.HasValue ? track.ExitTriggerTime.Value.ToString("HH:mm:ss.fff") : "null",
                        track.Hits.Count);
                    sb.AppendLine();
                    AppendCodeStats(sb, track);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Later calls do nothing. Disposing the timer stops future ticks, while a tick that
            // has already started checks _disposed only at its beginning.
            if (_disposed)
                return;

            _disposed = true;
            if (_flushTimer != null)
                _flushTimer.Dispose();
        }

        private bool _disposed;

        // ====================== 内部方法 ======================

        private void OnFlushTimerTick(object state)
        {
            // Once the object is disposed, a tick that was already queued does nothing.
            if (_disposed) return;

            var logs = new List<string>();
            bool? cameraState = null;
            var completed = new List<BottleResult>();

            lock (_sync)
            {
                if (_pendingExitTracks.Count > 0)
                {
                    // The delay is measured against DateTime.Now, so ExitTriggerTime values must
                    // use the same clock for ExitConfirmDelayMs to mean real milliseconds.
                    FlushDuePendingLocked(DateTime.Now, completed, logs, ref cameraState);
                }
            }

            EmitOutsideLock(logs, completed, cameraState);
        }

        private void OnCodeHitLocked(CodeHit hit, List<string> logs)
        {
            // A hit that arrives while no bottle is active is logged and discarded; it is not kept
            // for bottles that enter later.
            if (!HasRunningBottleLocked())
            {
                logs.Add(string.Format("二维码丢弃 -> 当前无活动瓶, Code={0}, X={1}, Y={2}",
                    hit.Code, hit.X, hit.Y));
                return;
            }

            var track = MatchTrack(hit);
            if (track == null)
            {
                logs.Add(string.Format("二维码无法归属 -> Code={0}, X={1}, Y={2}",
                    hit.Code, hit.X, hit.Y));
                return;
            }

            // The hit is stored first, and then its code's summary is created or updated.
            track.Hits.Add(hit);

            CodeStat stat;
            if (!track.CodeStats.TryGetValue(hit.Code, out stat))
            {
                stat = new CodeStat();
                track.CodeStats[hit.Code] = stat;
            }

            // Count, LastTime and LastX follow the newest hit for this code, while MinX and MaxX
            // only widen.
            stat.Count++;
            stat.LastTime = hit.Timestamp;
            stat.LastX = hit.X;
            stat.MinX = Math.Min(stat.MinX, hit.X);
            stat.MaxX = Math.Max(stat.MaxX, hit.X);

            logs.Add(string.Format("二维码归属 -> Code={0}, X={1}, Y={2}, BottleId={3}, State={4}",
                hit.Code, hit.X, hit.Y, track.Id, track.State));
        }

        private BottleTrack MatchTrack(CodeHit hit)
        {
            // A copy of the active tracks in entry order: index 0 is the oldest bottle and the
            // last index is the newest.
            var candidates = BuildCandidateTrackListLocked();
            if (candidates.Count == 0)
                return null;

            // A single active bottle takes every hit without any scoring.
            if (candidates.Count == 1)
                return candidates[0];

            double avgTransitMs = GetAverageTransitMs();

            // 1) Code 已存在：先按码归属
            var codeOwner = FindCodeOwner(hit.Code, candidates);
            // The owner is the track that has already seen this code most often. It keeps the hit
            // only if the position is plausible; otherwise the edge and scoring rules below
            // decide, and they may still choose the same track.
            if (codeOwner != null && IsHitReasonableForTrack(codeOwner, hit, avgTransitMs))
                return codeOwner;

            // 2) 靠近边缘先锁边界瓶
            if (hit.X <= LeftEdgeThresholdPx)
                return candidates[candidates.Count - 1];
            if (hit.X >= RightEdgeThresholdPx)
                return candidates[0];

            // 3) 按预测位置排序 + 多目标优化匹配
            var predicted = candidates
                .Select(t => new TrackScoreSeed
                {
                    Track = t,
                    PredictedX = PredictX(t, hit.Timestamp, avgTransitMs)
                })
                .OrderByDescending(v => v.PredictedX)
                .ToList();

            // Example: with a 2200 ms average, track A entered 1650 ms and track B 550 ms before
            // the hit. They are predicted at 960 and 320, which gives segments A=[640,1280] and
            // B=[0,640].
            var segments = BuildSegments(predicted);

            BottleTrack bestTrack = null;
            double bestScore = double.MaxValue;

            // Lower score is better. Continuing the example with a new code at X 900: A costs
            // |900-960| = 60, while B costs 580 plus (900-640)*2.2 = 572, which is 1152, so A
            // wins.
            for (int i = 0; i < segments.Count; i++)
            {
                var seg = segments[i];
                var track = seg.Track;

                double score = 0.0;
                // The base cost is one point per pixel between the hit and the track's predicted
                // X.
                score += Math.Abs(hit.X - seg.PredictedX) * 1.0;

                // A hit outside the track's own segment pays 2.2 more points per pixel beyond the
                // segment boundary.
                if (hit.X < seg.LeftBound)
                    score += (seg.LeftBound - hit.X) * 2.2;
                if (hit.X > seg.RightBound)
                    score += (hit.X - seg.RightBound) * 2.2;

                CodeStat stat;
                if (track.CodeStats.TryGetValue(hit.Code, out stat))
                {
                    // A track that already holds this code gets 260 off, plus 18 per earlier
                    // sighting capped at 80 (a count of 5 would give 90, so it is capped). It then
                    // pays 0.12 per pixel of distance from the code's last X. A count of 2
                    // therefore removes 296 before the distance term.
                    score -= 260.0;
                    score -= Math.Min(80, stat.Count * 18);
                    score += Math.Abs(hit.X - stat.LastX) * 0.12;
                }

                if (track.Hits.Count > 0)
                {
                    var last = track.Hits[track.Hits.Count - 1];
                    // Continuity is considered only when the track's last hit came 0 to 800 ms
                    // before this hit; a hit with an earlier timestamp is skipped here.
                    double dt = (hit.Timestamp - last.Timestamp).TotalMilliseconds;
                    if (dt >= 0 && dt <= 800)
                    {
                        int dx = Math.Abs(hit.X - last.X);
                        if (dx <= ContinuityTolerancePx)
                            score -= 40.0;
                        else
                            score += (dx - ContinuityTolerancePx) * 0.25;
                    }
                }

                // At width 1280, the oldest track gets 35 off for hits beyond X 921.6, and the
                // newest track gets 35 off for hits before X 358.4.
                if (track == candidates[0] && hit.X > ImageWidthPx * 0.72)
                    score -= 35.0;
                if (track == candidates[candidates.Count - 1] && hit.X < ImageWidthPx * 0.28)
                    score -= 35.0;

                // Strictly less-than means a tie goes to the segment met first, which is the track
                // with the higher predicted X.
                if (score < bestScore)
                {
                    bestScore = score;
                    bestTrack = track;
                }
            }

            if (bestTrack != null)
                return bestTrack;

            // 兜底：按预测相对位置映射
            double ratioFromLeft = (double)hit.X / ImageWidthPx;
            int idx = (int)Math.Round((1.0 - ratioFromLeft) * (candidates.Count - 1));
            // Clamps the index, since X values outside 0..ImageWidthPx, for example from
            // OnCodeHit, would otherwise give an index out of range.
            idx = Math.Max(0, Math.Min(candidates.Count - 1, idx));
            return candidates[idx];
        }

        private List<BottleTrack> BuildCandidateTrackListLocked()
        {
            var list = new List<BottleTrack>();

            // 仅 Active 瓶参与匹配
            foreach (var t in _activeTracks)
                list.Add(t);

            return list;
        }

        private BottleTrack FindCodeOwner(string code, List<BottleTrack> tracks)
        {
            // Strictly greater-than means that when two tracks have the same count, the earlier
            // one in the list, which is the older bottle, stays the owner.
            BottleTrack owner = null;
            int maxCount = 0;

            for (int i = 0; i < tracks.Count; i++)
            {
                var t = tracks[i];
                CodeStat stat;
                if (t.CodeStats.TryGetValue(code, out stat))
                {
                    if (stat.Count > maxCount)
                    {
                        maxCount = stat.Count;
                        owner = t;
                    }
                }
            }

            // A maxCount of 0 means no candidate has seen this code yet.
            if (maxCount <= 0) return null;
            return owner;
        }

        private bool IsHitReasonableForTrack(BottleTrack track, CodeHit hit, double avgTransitMs)
        {
            // The hit is accepted if it is near the time-based prediction, or if it is near this
            // code's last seen X; either test alone is enough.
            double pred = PredictX(track, hit.Timestamp, avgTransitMs);
            if (Math.Abs(hit.X - pred) <= BaseMatchTolerancePx)
                return true;

            CodeStat stat;
            if (track.CodeStats.TryGetValue(hit.Code, out stat))
            {
                if (Math.Abs(hit.X - stat.LastX) <= ContinuityTolerancePx)
                    return true;
            }

            return false;
        }

        private List<TrackSegment> BuildSegments(List<TrackScoreSeed> predicted)
        {
            var segments = new List<TrackSegment>(predicted.Count);

            // The list is sorted in descending order of predicted X. The first track's right bound
            // is the image width, the last track's left bound is 0, and interior bounds are the
            // midpoints between neighbouring predictions.
            for (int i = 0; i < predicted.Count; i++)
            {
                double leftBoundaryTarget;
                if (i == predicted.Count - 1)
                    leftBoundaryTarget = 0.0;
                else
                    leftBoundaryTarget = (predicted[i].PredictedX + predicted[i + 1].PredictedX) / 2.0;

                double rightBoundaryTarget;
                if (i == 0)
                    rightBoundaryTarget = ImageWidthPx;
                else
                    rightBoundaryTarget = (predicted[i].PredictedX + predicted[i - 1].PredictedX) / 2.0;

                // Min and Max guarantee that LeftBound is never greater than RightBound.
                double leftBound = Math.Min(leftBoundaryTarget, rightBoundaryTarget);
                double rightBound = Math.Max(leftBoundaryTarget, rightBoundaryTarget);

                segments.Add(new TrackSegment
                {
                    Track = predicted[i].Track,
                    PredictedX = predicted[i].PredictedX,
                    LeftBound = leftBound,
                    RightBound = rightBound
                });
            }

            return segments;
        }

        private double PredictX(BottleTrack track, DateTime now, double totalTransitMs)
        {
            // The visible span is the transit time minus the time spent before and after the
            // image. It is raised to at least 300 ms, so the ratio below never divides by zero or
            // by a negative number.
            double effectiveSpan = totalTransitMs - EntryToImageLeftMs - ImageRightToExitMs;
            if (effectiveSpan < 300.0)
                effectiveSpan = 300.0;

            // Time before the bottle reaches the image gives 0, which places it at X 0; past the
            // visible span the ratio is capped at 1, which places it at ImageWidthPx.
            double elapsedMs = (now - track.EntryTime).TotalMilliseconds - EntryToImageLeftMs;
            if (elapsedMs < 0) elapsedMs = 0;

            double ratio = elapsedMs / effectiveSpan;
            if (ratio < 0) ratio = 0;
            if (ratio > 1) ratio = 1;

            // Example: a 2200 ms span with 1100 ms elapsed gives a ratio of 0.5, so X is 640 at
            // width 1280.
            return ratio * ImageWidthPx;
        }

        private void FlushDuePendingLocked(DateTime now, List<BottleResult> completed,
            List<string> logs, ref bool? cameraState)
        {
            if (_pendingExitTracks.Count == 0)
                return;

            var node = _pendingExitTracks.First;
            while (node != null)
            {
                var next = node.Next;
                var track = node.Value;

                // A pending track with no exit time is never finalized here; only
                // ForceFinalizeAllPendingExits or Reset removes it.
                if (!track.ExitTriggerTime.HasValue)
                {
                    node = next;
                    continue;
                }

                double elapsedMs = (now - track.ExitTriggerTime.Value).TotalMilliseconds;
                // Example: with a 100 ms delay, an exit at time 0 is finalized by the first flush
                // at or after 100 ms.
                if (elapsedMs >= ExitConfirmDelayMs)
                {
                    var r = FinalizePendingTrackLocked(track, now, logs, ref cameraState);
                    if (r != null)
                        completed.Add(r);
                }

                node = next;
            }
        }

        private BottleResult FinalizePendingTrackLocked(BottleTrack track, DateTime finalizeTime,
            List<string> logs, ref bool? cameraState)
        {
            if (track == null)
                return null;

            // 从待确认列表中移除
            _pendingExitTracks.Remove(track);

            // The result is built before the state changes, from all hits collected so far.
            var result = BuildBottleResult(track);

            // 历史通过时间入样本
            if (track.ExitTriggerTime.HasValue)
            {
                double transitMs = (track.ExitTriggerTime.Value - track.EntryTime).TotalMilliseconds;
                // Durations of 100 ms or less are ignored. An exit 2150 ms after entry adds 2150
                // to the rolling average.
                if (transitMs > 100.0)
                    AddTransitSample(transitMs);
            }

            track.State = BottleTrackState.Finalized;
            track.FinalizedTime = finalizeTime;

            logs.Add(string.Format("出站确认完成 -> BottleId={0}, Success={1}, FailReason={2}, Code={3}, Reason={4}",
                result.BottleId, result.Success, result.FailReason, result.Code ?? "null", result.Reason));

            // Reports idle every time a finalization leaves no active track.
            if (!HasRunningBottleLocked())
                cameraState = false;

            return result;
        }

        private BottleResult BuildBottleResult(BottleTrack track)
        {
            var result = new BottleResult
            {
                BottleId = track.Id,
                EntryTime = track.EntryTime,
                ExitTime = track.ExitTriggerTime ?? DateTime.MinValue,
                TotalHits = track.Hits.Count
            };

            // A bottle with no hits fails as NoRead, and no candidate scoring takes place.
            if (track.Hits.Count == 0)
            {
                result.Success = false;
                result.Code = null;
                result.FailReason = BottleFailReason.NoRead;
                result.Reason = "该瓶在工位期间未识读到任何二维码";
                return result;
            }

            // Every distinct code is scored. Example: code A at X 100, 160, 220 and 700 gives 4
            // buckets, 4 frames, span 600 and max 700, so 480+40+108+56 = 684. Code B seen once at
            // X 1210 gives 120+10+0+96.8+70 = 296.8. The gap is 387.2, so A wins.
            var candidates = track.Hits
                .GroupBy(h => h.Code)
                .Select(g =>
                {
                    int frameCount = g.Count();
                    // Integer division truncates toward zero, so negative X values from OnCodeHit
                    // share bucket 0 with small positive ones; for example, -30 and 30 both land
                    // in bucket 0.
                    int bucketCount = g.Select(h => h.X / DedupXBucketPx).Distinct().Count();
                    int minX = g.Min(h => h.X);
                    int maxX = g.Max(h => h.X);
                    int span = maxX - minX;
                    bool touchLeft = minX <= LeftEdgeThresholdPx;
                    bool touchRight = maxX >= RightEdgeThresholdPx;

                    double score = 0.0;
                    // Buckets carry the most weight, so a code seen across many positions beats
                    // one seen repeatedly at a single spot.
                    score += bucketCount * 120.0;
                    score += frameCount * 10.0;
                    score += span * 0.18;
                    score += maxX * 0.08;
                    if (touchLeft) score += 20.0;
                    if (touchRight) score += 70.0;

                    return new CandidateScore
                    {
                        Code = g.Key,
                        Score = score,
                        FrameCount = frameCount,
                        BucketCount = bucketCount,
                        MinX = minX,
                        MaxX = maxX,
                        Span = span
                    };
                })
                .OrderByDescending(c => c.Score)
                .ToList();

            // At least one candidate exists because Hits is not empty here. The descending sort is
            // stable, so when scores are equal the code whose first hit came earliest comes first.
            var top = candidates[0];

            // 二次确认：如果 Top1-Top2 分数差过小，判定为歧义
            if (candidates.Count > 1)
            {
                var second = candidates[1];
                // Group keys are distinct, so the top two candidates always hold different codes.
                // Equal scores give a gap of 0, which is judged ambiguous unless
                // AmbiguousScoreDiffMin is 0.
                double scoreDiff = top.Score - second.Score;

                // 如果最高分和次高分差距小于阈值，且不是同一个码，判定为歧义
                if (top.Code != second.Code && scoreDiff < AmbiguousScoreDiffMin)
                {
                    result.Success = false;
                    result.Code = null;
                    result.FailReason = BottleFailReason.CandidateAmbiguous;
                    result.Reason = string.Format(
                        "候选码存在歧义：Top1={0}(score={1:F1}), Top2={2}(score={3:F1}), Diff={4:F1} < {5:F1}",
                        top.Code, top.Score,
                        second.Code, second.Score,
                        scoreDiff, AmbiguousScoreDiffMin);
                    return result;
                }
            }

            // The winner's figures go into Reason, so the log shows why this code was chosen.
            result.Success = true;
            result.Code = top.Code;
            result.FailReason = BottleFailReason.None;
            result.Reason = string.Format(
                "候选数={0}; winner={1}; bucket={2}; frames={3}; x=[{4},{5}]; span={6}; score={7:F1}",
                candidates.Count, top.Code, top.BucketCount, top.FrameCount, top.MinX, top.MaxX, top.Span, top.Score);

            return result;
        }

        private List<CodeHit> ParseDecoderLine(string line, DateTime receivedAt)
        {
            var list = new List<CodeHit>();
            // A null, empty or whitespace-only line gives an empty list.
            if (string.IsNullOrWhiteSpace(line))
                return list;

            // Each match is "(x,y),value", with entries separated by semicolons.
            // "(100,200),ABC;(300,40),DEF" gives two hits, ABC and DEF. The value ends lazily
            // before "; (digits,digits)," or at the end of the line, so a semicolon not followed
            // by a coordinate pair stays part of the value.
            var matches = DecodeRegex.Matches(line);
            foreach (Match match in matches)
            {
                if (!match.Success) continue;

                // The coordinate groups contain only digits, but int.Parse throws
                // OverflowException when they exceed the int range.
                int x = int.Parse(match.Groups["x"].Value);
                int y = int.Parse(match.Groups["y"].Value);
                string value = match.Groups["value"].Value;
                // An entry with an empty value is skipped, while the other entries in the same
                // line are kept.
                if (string.IsNullOrEmpty(value))
                    continue;

                list.Add(new CodeHit
                {
                    Timestamp = receivedAt,
                    X = x,
                    Y = y,
                    Url = value,
                    Code = value
                });
            }

            return list;
        }

        private void AddTransitSample(double value)
        {
            _transitHistory.Enqueue(value);
            _transitHistorySum += value;

            // Oldest samples are removed until the window fits. With a window of 20, the 21st
            // sample pushes out the first, and the running sum is reduced by that sample.
            while (_transitHistory.Count > TransitAverageWindow)
            {
                _transitHistorySum -= _transitHistory.Dequeue();
            }
        }

        private double GetAverageTransitMs()
        {
            // Falls back to DefaultTransitMs until the first exit records a sample.
            if (_transitHistory.Count == 0)
                return DefaultTransitMs;

            return _transitHistorySum / _transitHistory.Count;
        }

        private bool HasRunningBottleLocked()
        {
            // Only active tracks count toward the running state.
            return _activeTracks.Count > 0;
        }

        private void AppendCodeStats(StringBuilder sb, BottleTrack track)
        {
            // A track with no codes adds only its header line to the snapshot.
            if (track.CodeStats.Count == 0)
                return;

            foreach (var kv in track.CodeStats)
            {
                var stat = kv.Value;
                sb.AppendFormat("    Code={0}, Count={1}, LastX={2}, Range=[{3},{4}]",
                    kv.Key, stat.Count, stat.LastX, stat.MinX, stat.MaxX);
                sb.AppendLine();
            }
        }

        /// <summary>
        /// 锁外发出日志 / 相机状态 / 完成事件
        /// </summary>
        private void EmitOutsideLock(List<string> logs, List<BottleResult> completed, bool? cameraState)
        {
            // The handlers are copied to locals, so an unsubscribe that happens during emission
            // cannot cause a null call.
            var onDebug = DebugLog;
            var onCameraRun = CameraRunChanged;
            var onCompleted = BottleCompleted;

            // 日志输出
            if (logs != null && logs.Count > 0 && EnableDebugLog && onDebug != null)
            {
                // Log lines are raised only when EnableDebugLog is set. Each line is stamped with
                // the time it is emitted, not the time of the event it describes.
                for (int i = 0; i < logs.Count; i++)
                {
                    // Handler exceptions are swallowed, so one failing subscriber neither stops
                    // the remaining lines nor reaches the caller or the timer thread.
                    try { onDebug(DateTime.Now.ToString("HH:mm:ss.fff") + " " + logs[i]); }
                    catch { }
                }
            }

            // 相机状态变化事件
            if (cameraState.HasValue && onCameraRun != null)
            {
                // The camera state is raised after the logs and before any completed results.
                try { onCameraRun(cameraState.Value); }
                catch { }
            }

            // 瓶子完成事件
            if (completed != null && completed.Count > 0 && onCompleted != null)
            {
                // Results are raised in the order they were finalized inside the lock.
                for (int i = 0; i < completed.Count; i++)
                {
                    try { onCompleted(completed[i]); }
                    catch { }
                }
            }
        }
    }
}
