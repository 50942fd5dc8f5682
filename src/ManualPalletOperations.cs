/*
 * Records manual box top-ups and pallet closures for a work order in FreeSql tables.
 * ManualPalletOperations reads box-to-pallet rows from SC_Lv2Lv3Table to decide whether scanning
 * resumes on the latest pallet. It also generates pallet codes found in neither table, appends
 * scanned box codes and writes closure rows into Workstation5ClosedPallet. Append and Close both
 * run ValidateStack first, which compares the caller's expected box count with the saved count, so
 * callers must pass the count they last saw. StackCodeGenerator is a separate, lock-guarded code
 * source whose issued timestamps only move forward, and SupplementCaseForm forwards each received
 * scan to a caller-supplied append callback.
 */
using FreeSql.DataAnnotations;
using HandyProcess;
using HandyProcess.Models;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;

namespace ICRSystem
{
    /// <summary>
    /// 人工操作垛表记录（独立表，FreeSql CodeFirst 自动建表）
    /// </summary>
    [Table(Name = "Workstation5ClosedPallet")]
    public class Workstation5ClosedPallet
    {
        /// <summary>
        /// The pair OrderSN and StackCode is the composite key, giving one closure row per pallet
        /// per order.
        /// </summary>
        [Column(IsPrimary = true)]
        public string OrderSN { get; set; }

        [Column(IsPrimary = true)]
        public string StackCode { get; set; }

        /// <summary>
        /// The box count confirmed at closing, which equals the saved row count that ValidateStack
        /// has just checked.
        /// </summary>
        public int BoxCount { get; set; }

        public DateTime ClosedAt { get; set; }
    }

    /// <summary>
    /// 人工补扫与结垛的数据访问和业务规则。
    /// 结垛记录写入独立表 <see cref="Workstation5ClosedPallet"/>。
    /// </summary>
    internal sealed class ManualPalletOperations
    {
        private readonly DBManager manager;

        public ManualPalletOperations(DBManager manager)
        {
            this.manager = manager ?? throw new ArgumentNullException(nameof(manager));
            // Brings the closure table in line with this class before any query runs against it.
            manager.Instance.CodeFirst.SyncStructure<Workstation5ClosedPallet>();
        }

        /// <summary>查询垛是否已记录为结束（独立表判断）。</summary>
        public bool IsClosed(string orderSN, string stackCode)
        {
            // A pallet counts as closed only when a closure row exists; box rows are not
            // consulted.
            return manager.Instance.Select<Workstation5ClosedPallet>()
                .Where(a => a.OrderSN == orderSN && a.StackCode == stackCode)
                .Any();
        }

        /// <summary>解析续扫决策。</summary>
        public PalletStackResumeDecision ResolveResume(WorkOrderModel order)
        {
            // Lv2GradePackageNumbers is the number of boxes per pallet and becomes the capacity,
            // so zero or a negative value is rejected here.
            if (order == null || string.IsNullOrWhiteSpace(order.OrderSN) || order.Lv2GradePackageNumbers <= 0)
                throw new InvalidOperationException("请先选择有效工单并配置箱/垛比例。");
            var d = new PalletStackResumeDecision { Capacity = order.Lv2GradePackageNumbers };
            // The row with the latest CodeDate among rows that have a pallet code picks the pallet
            // to resume; rows without a pallet code are ignored.
            var latest = manager.Instance.Select<SC_Lv2Lv3Table>()
                .Where(a => a.OrderSN == order.OrderSN && a.Lv3Code != null && a.Lv3Code != string.Empty)
                .OrderByDescending(a => a.CodeDate)
                .ToOne();
            if (latest == null) return d; // 无记录：不续扫，直接新建
            // Counts every row of that pallet within this order, not only the latest one.
            long count = manager.Instance.Select<SC_Lv2Lv3Table>()
                .Where(a => a.OrderSN == order.OrderSN && a.Lv3Code == latest.Lv3Code)
                .Count();
            d.StackCode = latest.Lv3Code;
            d.CurrentBoxCount = count > int.MaxValue ? int.MaxValue : (int)count;
            // 该垛已满或已结束则不续扫，下一箱应另起新垛
            d.HasExistingStack = true;
            // Example with capacity 20: 20 saved boxes force a new pallet, while 12 saved boxes
            // and no closure row resume that pallet with CurrentBoxCount 12.
            d.ForceNewStack = count >= d.Capacity || IsClosed(order.OrderSN, latest.Lv3Code);
            return d;
        }

        /// <summary>判断垛号是否已被使用。</summary>
        public bool IsStackCodeUsed(string code)
        {
            // A code counts as used if it appears as a pallet code in box rows of any order or in
            // any closure row.
            if (manager.Instance.Select<SC_Lv2Lv3Table>().Where(a => a.Lv3Code == code).Any())
                return true;
            return manager.Instance.Select<Workstation5ClosedPallet>().Where(a => a.StackCode == code).Any();
        }

        /// <summary>按产线前缀 + 秒级时间生成唯一垛号。</summary>
        public string CreateStackCode(string prefix, DateTime now, string previousCode)
        {
            // The format drops sub-second parts. If the code for now is taken or equals
            // previousCode, the code for one second later is tried, and so on until a free one is
            // found.
            DateTime t = now;
            while (true)
            {
                string c = prefix + t.ToString("yyMMddHHmmss");
                if (c != previousCode && !IsStackCodeUsed(c)) return c;
                t = t.AddSeconds(1);
            }
        }

        /// <summary>补扫外箱码，挂到指定垛。</summary>
        public SC_Lv2Lv3Table Append(WorkOrderModel order, string stackCode, int expectedCount, string rawCode, string replaceUrl, char splitChar, int codeLength)
        {
            ValidateStack(order, stackCode, expectedCount); // 防重复提交变成重复记录
            // expectedCount is the saved box count, so it must stay below capacity: with capacity
            // 20, a count of 19 admits the 20th box and a count of 20 is refused.
            int capacity = order.Lv2GradePackageNumbers;
            if (capacity <= 0 || expectedCount >= capacity)
                throw new InvalidOperationException("当前垛已满或箱/垛比例无效，请先结垛。");
            string code = (rawCode ?? string.Empty).Trim(); // 只清首尾空格；中间内容原样校验
            // The configured URL text is removed wherever it occurs, before splitting.
            if (!string.IsNullOrEmpty(replaceUrl)) code = code.Replace(replaceUrl, string.Empty);
            if (splitChar != '\0') { var parts = code.Split(splitChar); code = parts[parts.Length - 1].Trim(); } // 提取尾部编号
            // Example with split char '/' and length 10: ' x/y/ 0123456789 ' becomes '0123456789'
            // and passes; any other length, or an inner CR, LF or tab, fails.
            if (string.IsNullOrWhiteSpace(code) || codeLength <= 0 || code.Length != codeLength || code.IndexOfAny(new[] { '\r', '\n', '\t' }) >= 0)
                throw new InvalidOperationException($"箱码格式不正确，长度应为 {codeLength}。");
            // The lookup is not filtered by order, so a box code can be linked only once across
            // all orders.
            if (manager.Instance.Select<SC_Lv2Lv3Table>().Where(a => a.Lv2Code == code).Any())
                throw new InvalidOperationException("此箱码已有关联记录，不能重复补扫。");
            var lineRow = new SC_Lv2Lv3Table // 持久化
            {
                OrderSN = order.OrderSN,
                OrderNo = order.OrderNo,
                BatchNo = order.BatchNo,
                ProductCode = order.ProductCode,
                CodeDate = DateTime.Now,
                Lv2Code = code,
                Lv3Code = stackCode,
                HandleState = false,
                UpLoadState = false,
                OtherAttribute = (expectedCount + 1).ToString(),
            };
            // OtherAttribute holds the box's 1-based position on the pallet, expectedCount + 1.
            // Any result other than exactly one affected row is reported as a failure.
            if (manager.Instance.Insert(lineRow).ExecuteAffrows() != 1)
                throw new InvalidOperationException("补扫保存失败，未增加计数，请重试。");
            return lineRow;
        }

        /// <summary>结垛。</summary>
        public void Close(WorkOrderModel order, string stackCode, int expectedCount)
        {
            ValidateStack(order, stackCode, expectedCount);
            // An empty pallet cannot be closed, but a pallet that is not full can be closed at any
            // count from 1 up.
            if (expectedCount <= 0) throw new InvalidOperationException("当前垛没有箱码，不能强制结垛。");
            var row = new Workstation5ClosedPallet { OrderSN = order.OrderSN, StackCode = stackCode, BoxCount = expectedCount, ClosedAt = DateTime.Now };
            if (manager.Instance.Insert(row).ExecuteAffrows() != 1)
                throw new InvalidOperationException("结垛状态保存失败，请重试。");
        }

        /// <summary>核对工单、垛号和已保存计数，防止重复结垛或补扫错误垛。</summary>
        private void ValidateStack(WorkOrderModel order, string stackCode, int expectedCount)
        {
            if (order == null || string.IsNullOrWhiteSpace(order.OrderSN) || string.IsNullOrWhiteSpace(stackCode))
                throw new InvalidOperationException("请先选择工单并建立当前垛。");
            // Closure is checked before counting, so a second Close on the same pallet is reported
            // as already closed instead of reaching the insert.
            if (IsClosed(order.OrderSN, stackCode))
                throw new InvalidOperationException("当前垛已经结束，不能继续补扫或重复结垛。");
            long actual = manager.Instance.Select<SC_Lv2Lv3Table>()
                .Where(a => a.OrderSN == order.OrderSN && a.Lv3Code == stackCode)
                .Count();
            // Example: the caller expects 5 but 6 rows are saved because another submission landed
            // first, so the operation stops instead of saving a row whose position repeats an
            // existing one.
            if (expectedCount < 0 || actual != expectedCount)
                throw new InvalidOperationException("当前垛数据尚未全部保存或计数不一致，请稍后重试并核对箱垛记录。");
        }
    }

    /// <summary>并发安全的唯一垛号生成器。</summary>
    public class StackCodeGenerator
    {
        /// <summary>
        /// The timestamp of the last code issued, in whole seconds; MinValue lets the first call
        /// use now unchanged.
        /// </summary>
        private DateTime lastTime = DateTime.MinValue;
        private readonly object sync = new object();

        public string Next(string lineCode, DateTime now, Func<string, bool> isUsed = null)
        {
            lock (sync)
            {
                // Truncates now to whole seconds to match the code format.
                DateTime t = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
                // A second call within the same second is pushed to lastTime plus one second, so
                // it gets the next second's code.
                if (t <= lastTime) t = lastTime.AddSeconds(1);
                string code = lineCode + t.ToString("yyMMddHHmmss");
                // Without isUsed, only this instance's own lastTime prevents repeats.
                while (isUsed != null && isUsed.Invoke(code))
                {
                    t = t.AddSeconds(1);
                    code = lineCode + t.ToString("yyMMddHHmmss");
                }
                lastTime = t;
                return code;
            }
        }
    }

    /// <summary>
    /// “验证扫描枪补扫”对话框：收到扫码后调用补扫回调并列出结果，
    /// 不触发结垛。
    /// </summary>
    internal sealed class SupplementCaseForm : Form
    {
        /// <summary>
        /// Produces the heading text and is called at construction and after each successful
        /// append.
        /// </summary>
        private readonly Func<string> getSummary;
        /// <summary>
        /// Takes the raw scan and returns the saved code; any exception it throws is shown as a
        /// failure line.
        /// </summary>
        private readonly Func<string, string> append;
        private readonly Label heading;
        private readonly ListBox results;

        public SupplementCaseForm(Func<string> getSummary, Func<string, string> append)
        {
            this.getSummary = getSummary ?? throw new ArgumentNullException(nameof(getSummary));
            this.append = append ?? throw new ArgumentNullException(nameof(append));
            Text = "验证扫描枪补扫";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(660, 390);
            Font = new Font("微软雅黑", 11F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            heading = new Label { Name = "heading", Left = 20, Top = 16, Width = 620, Height = 64, Text = getSummary() };
            var guide = new Label
            {
                Name = "scannerGuide",
                Left = 20,
                Top = 84,
                Width = 620,
                Height = 56,
                Text = "等待验证扫描枪收码。\r\n请使用软件参数中配置的验证扫描枪，扫描漏采箱码后自动补入当前垛。",
            };
            results = new ListBox { Name = "scanResults", Left = 20, Top = 148, Width = 620, Height = 175, HorizontalScrollbar = true };
            // Done closes the dialog with DialogResult.Cancel, and CancelButton also binds it to
            // Escape.
            var done = new Button { Text = "完成", Left = 510, Top = 338, Width = 130, Height = 36, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { heading, guide, results, done });
            CancelButton = done;
        }

        /// <summary>收码回调由调用方在 UI 线程调度；只操作本窗体。</summary>
        public void ReceiveScan(string raw)
        {
            // Scans that arrive after the dialog is hidden or disposed are dropped.
            if (IsDisposed || !Visible) return;
            try
            {
                string code = append(raw);
                // The newest result goes to the top of the list, and the heading is refreshed only
                // on success.
                results.Items.Insert(0, "成功：" + code);
                heading.Text = getSummary();
            }
            catch (Exception error)
            {
                results.Items.Insert(0, "失败：" + error.Message);
            }
        }
    }
}
