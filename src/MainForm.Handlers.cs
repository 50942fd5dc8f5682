using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FSLib.App.SimpleUpdater;
using HandyModule;
using HandyProcess;
using HandyProcess.Models;
using ICRSystem.Enums;
using ICRSystem.Models;

namespace ICRSystem
{
    /// <summary>
    /// The line (run, stop, reset, reprint, scan check, printing), scanner routing and the menus.
    /// </summary>
    public partial class MainForm : BaseForm
    {
        private readonly BindingProcess bindingProcess = new BindingProcess();
        //重码校验缓存
        private readonly ProcessingBuffer checkExisted = new ProcessingBuffer();
        private readonly ProcessingBuffer checkRepeat1 = new ProcessingBuffer();
        private readonly ProcessingBuffer checkRepeat2 = new ProcessingBuffer();
        private CameraCounterList counterList;
        private readonly List<object> scannerRows = new List<object>();
        private readonly List<object> printerRows = new List<object>();

        /// <summary>
        /// Scanned data is offered here first; a handler that sets Handled takes it into its input box.
        /// </summary>
        private event EventHandler<ScannerDataRouteEventArgs> ScannerDataEvent;

        private void InitializeLine()
        {
            bindingProcess.OnDataCheckedEvent += BindingProcess_OnDataCheckedEvent;
            bindingProcess.OnDataPrintedEvent += BindingProcess_OnDataPrintedEvent;
            bindingProcess.OnErrorMessagedEvent += (s, e) => RecordManager.LogError(e.Message);
            // The keys "Scanner" and "Printer" must match those Timer_Tick passes to SetScanItems.
            counterList = new CameraCounterList(dListBoxCounter);
            counterList.AddScanItems("Scanner", "扫码统计");
            counterList.AddScanItems("Printer", "喷码统计", "打印数量：", "已打印码：", "剩余码：");
        }

        /// <summary>运行/停止系统</summary>
        private void DButtonSwitch_Click(object sender, EventArgs e)
        {
            if (bindingProcess.WorkingState)
            {
                bindingProcess.StopJob();
                bindingProcess.CloseConnect();
                timer.Enabled = false;
                dButtonSwitch.Text = "运行系统";
                RecordManager.LogInformation("系统已停止.");
                return;
            }
            using (DownloadForm download = new DownloadForm())
            {
                if (download.ShowDialog(this) == DialogResult.OK)
                {
                    SetCurrentOrder(Program.Manager.Select<WorkOrder>(a => a.OrderNo == download.OrderNo).FirstOrDefault(),
                        DataManager.Instance.SelectProduct(download.ProductCode));
                }
            }
            OrderManager.checkedForm.Order = OrderManager.OrderInfo;
            // Running needs a confirmed order with an OrderSN. A cancelled download still reaches
            // this dialog with whatever order is current.
            if (OrderManager.checkedForm.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(OrderManager.OrderInfo.OrderSN))
            {
                return;
            }
            bindingProcess.WorkTask = OrderManager.OrderInfo;
            // Falls back to DefaultPara when no hardware entry is named SelectedData.
            bindingProcess.Parameter = Program.Parameter.HardwareList.Find(a => a.Name == Program.Parameter.SelectedData) ?? Program.Parameter.DefaultPara;
            // Counts start from zero on each run.
            bindingProcess.Counter.Clear();
            // A failed open still calls CloseConnect, so any connection that did open is released
            // before returning.
            if (!bindingProcess.OpenConnect(Program.Parameter.PmSCM, Program.Parameter.PmScanner, Program.Parameter.PmLaser))
            {
                bindingProcess.CloseConnect();
                return;
            }
            bindingProcess.StartJob();
            // The timer starts only after the job has started; stopping turns it off so counts
            // freeze.
            timer.Enabled = true;
            dButtonSwitch.Text = "停止系统";
            RecordManager.LogInformation($"系统已运行,工单:{OrderManager.OrderInfo.OrderNo}.");
        }

        /// <summary>
        /// Makes the chosen work order, with the product's packing, the current order (the package the coder prints from).
        /// </summary>
        private static void SetCurrentOrder(WorkOrder order, ProductModel product)
        {
            // With no order, the current order info is left as it was, so the check dialog shows
            // the previous order.
            if (order == null)
            {
                return;
            }
            WorkOrderModel info = OrderManager.OrderInfo;
            info.OrderSN = order.OrderSN;
            info.OrderNo = order.OrderNo;
            info.BatchNo = order.BatchNo;
            // Product fields win when the product was found; otherwise the order's own values are
            // kept.
            info.ProductCode = product?.Id ?? order.ProductCode;
            info.ProductName = product?.Name ?? order.ProductName;
            info.ProduceDate = order.ProduceDate;
            info.ExpiredDate = order.ExpiredDate;
            info.PlannedQuantity = order.PlanNumber;
            // The product's ratio wins over the order's. A null ratio becomes "", which splits
            // into one part and so gives 1.
            string[] packings = (product?.RelationPackages ?? order.PackingRatio ?? "").Split(':');
            // Packing ratio "big:small" gives the number of level-1 packages, using integer
            // division: "24:6" gives 4 and "10:3" gives 3. An empty, malformed or one-part ratio,
            // or a zero "small", gives 1.
            info.Lv1GradePackageNumbers = packings.Length >= 2 && int.TryParse(packings[0], out int big) && int.TryParse(packings[1], out int small) && small > 0 ? big / small : 1;
        }

        /// <summary>
        /// A scan: routed to an input box if one claims it, otherwise checked against the level-2 code rules.
        /// </summary>
        private void BindingProcess_OnDataCheckedEvent(object sender, DataCheckEventArgs<string> e)
        {
            var route = new ScannerDataRouteEventArgs(e.Data);
            // Routing comes first. A claimed scan is neither checked, logged nor listed, and
            // e.Result is left as it came.
            ScannerDataEvent?.Invoke(this, route);
            if (route.Handled)
            {
                return;
            }
            // Every occurrence of the prefix followed by the split char is removed, not only a
            // leading one.
            string code = e.Data.Replace(Program.Parameter.Lv2ReplaceURL + Program.Parameter.Lv2SplitChar, "");
            e.Result = checkExisted.InsertCode(code, Program.Parameter.Lv2CheckEnable, true, Program.Parameter.Lv2CodeLength, out string message);
            if (e.Result)
            {
                RecordManager.LogInformation($"{code}校验成功.");
            }
            else
            {
                RecordManager.LogWarning($"{code}校验失败,{message}.");
            }
            AddRow(dGridListScannerData, scannerRows, new { Id = e.Index, Code = code, Result = e.Result ? "OK" : "NG", Time = DateTime.Now.ToString("HH:mm:ss") });
        }

        /// <summary>
        /// A print done: the next unprinted code of the current package goes to the coder and is marked printed.
        /// </summary>
        private void BindingProcess_OnDataPrintedEvent(object sender, DataPrintEventArgs e)
        {
            // Codes are keyed by OrderSN, while the warning names the OrderNo.
            string package = OrderManager.OrderInfo.OrderSN;
            DataPackage data = Program.Manager.Instance.Select<DataPackage>().Where(a => a.Package == package && a.Printed == false).First();
            if (data == null)
            {
                RecordManager.LogWarning($"码包{OrderManager.OrderInfo.OrderNo}没有可打印的码,请导入码包.");
                return;
            }
            bindingProcess.PrintLevelCodeData(VariableManager.GetPrintDatas(Program.Parameter.LaserVariables, data));
            // The code is marked printed only after it has been sent to the coder, and only that
            // row, by Id.
            Program.Manager.Instance.Update<DataPackage>().Set(a => a.Printed, true).Where(a => a.Id == data.Id).ExecuteAffrows();
            AddRow(dGridListPrinterData, printerRows, new { Id = e.Counter, data.Barcode, data.Code, Time = DateTime.Now.ToString("HH:mm:ss") });
        }

        private void AddRow(DSkin.Controls.DSkinGridList grid, List<object> rows, object row)
        {
            // Queued onto the UI thread, so the row lists and grids are only touched there.
            BeginInvoke(new Action(() =>
            {
                rows.Insert(0, row);
                // Newest rows go first and at most 200 are kept; the oldest is dropped.
                if (rows.Count > 200)
                {
                    rows.RemoveAt(rows.Count - 1);
                }
                // A new copy is bound each time, so the grid gets a fresh data source instead of
                // the list it already holds.
                grid.DataSource = rows.ToList();
            }));
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            BindingCounter counter = bindingProcess.Counter;
            // The third figure is goods counted minus level-2 codes counted.
            counterList.SetScanItems("Scanner", counter.GoodsCounter, counter.Lv2Counter, counter.GoodsCounter - counter.Lv2Counter);
            string package = OrderManager.OrderInfo.OrderSN;
            // Printed and left are counted from the store on every tick, for the current package
            // only.
            long printed = Program.Manager.Instance.Select<DataPackage>().Where(a => a.Package == package && a.Printed == true).Count();
            long left = Program.Manager.Instance.Select<DataPackage>().Where(a => a.Package == package && a.Printed == false).Count();
            counterList.SetScanItems("Printer", counter.PrinterCounter, (int)printed, (int)left);
        }

        /// <summary>复位报警</summary>
        private void DButtonCheck_Click(object sender, EventArgs e)
        {
            bindingProcess.SoftReset();
            RecordManager.LogInformation("已发送复位报警.");
        }

        /// <summary>
        /// 补印: a box code is printed again as it is; for a bag code the box code it is linked to is printed.
        /// </summary>
        private void DButtonReprint_Click(object sender, EventArgs e)
        {
            string code = dTextBoxReprint.Text.Trim();
            if (code.Length == 0)
            {
                MessageBoxTips.Show("请输入补印的码！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A code found as a relation's Lv2Code or as a package Barcode is taken as a box code.
            // Anything else is looked up as a bag code.
            EReprintType type = Program.Manager.Instance.Select<SC_Lv1Lv2Table>().Where(a => a.Lv2Code == code).Any() || Program.Manager.Instance.Select<DataPackage>().Where(a => a.Barcode == code).Any()
                ? EReprintType.ReprintByLv2Code : EReprintType.ReprintByLv1Code;
            string lv2Code = type == EReprintType.ReprintByLv2Code ? code : Program.Manager.Select<SC_Lv1Lv2Table>(a => a.Lv1Code == code).Select(a => a.Lv2Code).FirstOrDefault();
            // The lookup runs before the running check, so a missing link is reported even while
            // stopped.
            if (lv2Code == null || !bindingProcess.WorkingState)
            {
                string info = lv2Code == null ? $"{code}不存在关联数据,{type.GetDescription()}失败！" : "请先运行系统！";
                listRecord.AddSubItems(info, 3);
                MessageBoxTips.Show(info, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A box code with no package row is still printed, with empty Code and Data.
            DataPackage data = Program.Manager.Select<DataPackage>(a => a.Barcode == lv2Code).FirstOrDefault() ?? new DataPackage { Barcode = lv2Code, Code = string.Empty, Data = string.Empty };
            bindingProcess.PrintLevelCodeData(VariableManager.GetPrintDatas(Program.Parameter.LaserVariables, data));
            string message = $"{lv2Code}{type.GetDescription()}已发送;";
            RecordManager.LogInformation(message);
            listRecord.AddSubItems(message);
            // The box is cleared only after a reprint was sent.
            dTextBoxReprint.Text = string.Empty;
        }

        private void ClearScannerDataFinished()
        {
            // Setting the event to null drops every handler, the query box's included.
            ScannerDataEvent = null;
        }

        private void QueryData_ScannerDataFinished(object sender, ScannerDataRouteEventArgs e)
        {
            // Claiming the scan stops it from being checked as a line scan.
            e.Handled = true;
            BeginInvoke(new Action(() => dTextBoxQueryData.Text = e.Data));
        }

        /// <summary>
        /// Later scans go into the box, as the query box takes them.
        /// </summary>
        private void RouteScannerData(TextBox box)
        {
            // Clearing first means only the last box clicked takes scans.
            ClearScannerDataFinished();
            ScannerDataEvent += (s, e) =>
            {
                e.Handled = true;
                BeginInvoke(new Action(() => box.Text = e.Data));
            };
        }

        private void DTextBoxReprint_MouseClick(object sender, MouseEventArgs e)
        {
            RouteScannerData(dTextBoxReprint);
        }

        private void DTextBoxUpdateOldCode_DoubleClick(object sender, EventArgs e)
        {
            RouteScannerData(dTextBoxUpdateOldCode);
        }

        private void DTextBoxUpdateNewCode_MouseClick(object sender, MouseEventArgs e)
        {
            RouteScannerData(dTextBoxUpdateNewCode);
        }

        private void DTextBoxDeleteCode_MouseClick(object sender, MouseEventArgs e)
        {
            RouteScannerData(dTextBoxDeleteCode);
        }

        /// <summary>
        /// A window with the object in a property grid; 保存 runs save.
        /// </summary>
        private Form ShowPropertyView(string title, object value, Action save)
        {
            var form = new Form { Size = new Size(600, 700), StartPosition = FormStartPosition.CenterParent, Text = title };
            var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = value };
            var button = new Button { Dock = DockStyle.Bottom, Height = 36, Text = "保存" };
            button.Click += (s, e) =>
            {
                // Save runs before the window closes; the log line follows it.
                save();
                RecordManager.LogInformation($"{title}已保存.");
                form.Close();
            };
            form.Controls.Add(grid);
            form.Controls.Add(button);
            form.Show(this);
            return form;
        }

        /// <summary>软件设置</summary>
        private void TsmiTraySettings_Click(object sender, EventArgs e)
        {
            ShowPropertyView("软件设置", Program.Settings, SettingManager.SaveApplicationConfigAsync);
        }

        /// <summary>软件参数</summary>
        private void TsmiMoreParameter_Click(object sender, EventArgs e)
        {
            ShowPropertyView("软件参数", Program.Parameter, SettingManager.SaveParametersConfigAsync);
        }

        /// <summary>相机设置</summary>
        private void TsmiMoreCamera_Click(object sender, EventArgs e)
        {
            ShowPropertyView("相机设置", Program.Parameter.PmScanner, SettingManager.SaveParametersConfigAsync);
        }

        /// <summary>信息管理: the products and work teams synced from the platform.</summary>
        private void TsmiMoreMasterData_Click(object sender, EventArgs e)
        {
            var form = new Form { Size = new Size(900, 600), StartPosition = FormStartPosition.CenterParent, Text = "信息管理" };
            var tabs = new TabControl { Dock = DockStyle.Fill };
            var products = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
            var teams = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
            foreach (var page in new[] { ("产品信息", products), ("班组信息", teams) })
            {
                var tab = new TabPage(page.Item1);
                tab.Controls.Add(page.Item2);
                tabs.TabPages.Add(tab);
            }
            void Reload()
            {
                products.DataSource = Program.Manager.Select<ProductModel>();
                teams.DataSource = Program.Manager.Select<WorkTeamModel>();
            }
            // 同步 fetches products and teams from the platform, shows the outcome and lists them again.
            var sync = new Button { Text = "同步", Dock = DockStyle.Bottom, Height = 36 };
            sync.Click += async (s, a) =>
            {
                LoadingResult result = await BackendInterfaceManager.SynchronousData();
                MessageBoxTips.Show(result.Message, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The lists reload after the message box is closed, whatever the sync result.
                Reload();
            };
            Reload();
            form.Controls.Add(tabs);
            form.Controls.Add(sync);
            form.Show(this);
        }

        /// <summary>检查更新</summary>
        private void TsmiMoreUpdates_Click(object sender, EventArgs e)
        {
            // Nothing happens when no updater instance exists.
            Updater.Instance?.BeginCheckUpdateInProcess();
        }

        /// <summary>调试日志</summary>
        private void TsmiTrayShowDebugLog_Click(object sender, EventArgs e)
        {
            ShowLogFile(HandyToolkit.RecordManager.DebugFilePath);
        }

        /// <summary>关于</summary>
        private void TsmiTrayAbout_Click(object sender, EventArgs e)
        {
            MessageBoxTips.Show($"{Application.ProductName} {Application.ProductVersion}", "关 于", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Releases what the line opened; Dispose calls it.
        /// </summary>
        private void DisposeMethod()
        {
            // Stops the job and closes connections only while running; a stopped line has already
            // done both.
            if (bindingProcess.WorkingState)
            {
                bindingProcess.StopJob();
                bindingProcess.CloseConnect();
            }
        }
    }
}
