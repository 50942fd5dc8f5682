/*
 * Runs the main form's query, code-package import and data-sync buttons. The query handler checks
 * that a query type and a search text are given. It rebuilds the columns of dGridListQuery, then
 * picks a database query from the type combo box's selected index and binds the results to the
 * grid. The import handler lets the user pick one .xlsx file and awaits
 * BackendInterfaceManager.SynchronousCode on it. It logs and shows the outcome, then refreshes the
 * order list through DButtonQueryOrder_Click. The sync handler awaits
 * BackendInterfaceManager.SynchronousData under a wait cursor and then does the same refresh.
 */
namespace ICRSystem
{
    using DSkin.Controls;
    using FreeSql;
    using HandyModule;
    using HandyProcess;
    using HandyProcess.Models;
    using ICRSystem.Enums;
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    public partial class MainForm : BaseForm
    {
        private void DButtonQuery_Click(object sender, EventArgs e)
        {
            // Both checks only test for zero length, so text made only of spaces passes and is
            // used unchanged as the search value.
            if (this.dComboBoxQueryType.Text.Length == 0)
            {
                MessageBoxTips.Show("请选择查询类型！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (this.dTextBoxQueryData.Text.Length == 0)
            {
                MessageBoxTips.Show("请输入查询内容！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string text = this.dTextBoxQueryData.Text;
            // The combo box position is turned into a string and parsed as the enum's numeric
            // value, so item order in the combo box must match the enum's values. For example,
            // index 0 becomes "0", which becomes the member whose value is 0. With nothing
            // selected the index is -1, which parses to an undefined value and ends in the default
            // branch.
            ESelectDataType eSelectDataType = (ESelectDataType)Enum.Parse(typeof(ESelectDataType), this.dComboBoxQueryType.SelectedIndex.ToString());
            // Each query adds its columns again, so they are cleared first; without this, repeated
            // clicks would stack duplicate columns.
            this.dGridListQuery.Columns.Clear();
            // These ten columns are shared by every query type. Each DataPropertyName must match a
            // property name on the bound row type, including the anonymous type built by the join
            // queries, or the cell stays empty.
            this.dGridListQuery.Columns.Add(new DSkinGridListColumn
            {
                Name = "工单序列",
                DataPropertyName = "OrderSN",
                Width = 150,
                ItemType = ControlType.Label
            });
            this.dGridListQuery.Columns.Add(new DSkinGridListColumn
            {
                Name = "工单编号",
                DataPropertyName = "OrderNo",
                Width = 150,
                ItemType = ControlType.Label
            });
            this.dGridListQuery.Columns.Add(new DSkinGridListColumn
            {
                Name = "批次编号",
                DataPropertyName = "BatchNo",
                Width = 150,
                ItemType = ControlType.Label
            });
            this.dGridListQuery.Columns.Add(new DSkinGridListColumn
            {
                Name = "产品代码",
                DataPropertyName = "ProductCode",
                Width = 150,
                ItemType = ControlType.Label
            });
            this.dGridListQuery.Columns.Add(new DSkinGridListColumn
            {
                Name = "关联时间",
                DataPropertyName = "CodeDate",
                Width = 150,
                ItemType = ControlType.Label
            });
            this.dGridListQuery.Columns.Add(new DSkinGridListColumn
            {
                Name = "生产日期",
                DataPropertyName = "ProduceDate",
                Width = 150,
                ItemType = ControlType.Label
            });
            this.dGridListQuery.Columns.Add(new DSkinGridListColumn
            {
                Name = "有效日期",
                DataPropertyName = "ExpiredDate",
                Width = 150,
                ItemType = ControlType.Label
            });
            this.dGridListQuery.Columns.Add(new DSkinGridListColumn
            {
                Name = "处理标志",
                DataPropertyName = "HandleState",
                Width = 150,
                ItemType = ControlType.Label
            });
            this.dGridListQuery.Columns.Add(new DSkinGridListColumn
            {
                Name = "上传标志",
                DataPropertyName = "UpLoadState",
                Width = 150,
                ItemType = ControlType.Label
            });
            this.dGridListQuery.Columns.Add(new DSkinGridListColumn
            {
                Name = "备注",
                DataPropertyName = "OtherAttribute",
                Width = 150,
                ItemType = ControlType.Label
            });
            // Each case inserts its code columns at positions 0, 1 (and 2) ahead of the shared
            // ten, so code columns come first. Every case then binds its result and returns. The
            // default case returns after the shared columns are rebuilt but before any new
            // DataSource is set, so the grid keeps whatever rows it had.
            switch (eSelectDataType)
            {
                case ESelectDataType.SelectLv1Lv2DataByLv1Code:
                    this.dGridListQuery.Columns.Insert(0, new DSkinGridListColumn
                    {
                        Name = "瓶码",
                        DataPropertyName = "Lv1Code",
                        Width = 300,
                        ItemType = ControlType.Label
                    });
                    this.dGridListQuery.Columns.Insert(1, new DSkinGridListColumn
                    {
                        Name = "盒码",
                        DataPropertyName = "Lv2Code",
                        Width = 300,
                        ItemType = ControlType.Label
                    });
                    // The search text is captured by the lambda and compared for exact equality.
                    // ToArray runs the query at once, so the grid gets a fixed snapshot of the
                    // matching rows.
                    this.dGridListQuery.DataSource = Program.Manager.Select<SC_Lv1Lv2Table>((SC_Lv1Lv2Table a) => a.Lv1Code == text).ToArray<SC_Lv1Lv2Table>();
                    return;
                case ESelectDataType.SelectLv1Lv2DataByLv2Code:
                    this.dGridListQuery.Columns.Insert(0, new DSkinGridListColumn
                    {
                        Name = "瓶码",
                        DataPropertyName = "Lv1Code",
                        Width = 300,
                        ItemType = ControlType.Label
                    });
                    this.dGridListQuery.Columns.Insert(1, new DSkinGridListColumn
                    {
                        Name = "盒码",
                        DataPropertyName = "Lv2Code",
                        Width = 300,
                        ItemType = ControlType.Label
                    });
                    // Same bottle/box columns as the case above, but rows are matched on the box
                    // code, so one box can return several bottle rows.
                    this.dGridListQuery.DataSource = Program.Manager.Select<SC_Lv1Lv2Table>((SC_Lv1Lv2Table a) => a.Lv2Code == text).ToArray<SC_Lv1Lv2Table>();
                    return;
                case ESelectDataType.SelectLv1Lv2DataByOrderNo:
                    this.dGridListQuery.Columns.Insert(0, new DSkinGridListColumn
                    {
                        Name = "瓶码",
                        DataPropertyName = "Lv1Code",
                        Width = 300,
                        ItemType = ControlType.Label
                    });
                    this.dGridListQuery.Columns.Insert(1, new DSkinGridListColumn
                    {
                        Name = "盒码",
                        DataPropertyName = "Lv2Code",
                        Width = 300,
                        ItemType = ControlType.Label
                    });
                    // Despite the case name, the filter compares against OrderSN, so the user must
                    // enter the order serial value, not the order number.
                    this.dGridListQuery.DataSource = Program.Manager.Select<SC_Lv1Lv2Table>((SC_Lv1Lv2Table a) => a.OrderSN == text).ToArray();
                    return;
                // Box/case queries add their two code columns without setting ItemType, so those
                // columns use the grid's default cell type rather than Label.
                case ESelectDataType.SelectLv2Lv3DataByLv2Code:
                    this.dGridListQuery.Columns.Insert(0, new DSkinGridListColumn
                    {
                        Name = "盒码",
                        DataPropertyName = "Lv2Code",
                        Width = 300
                    });
                    this.dGridListQuery.Columns.Insert(1, new DSkinGridListColumn
                    {
                        Name = "箱码",
                        DataPropertyName = "Lv3Code",
                        Width = 300
                    });
                    // Reads the box-to-case table, matching the entered text exactly against the
                    // box code.
                    this.dGridListQuery.DataSource = Program.Manager.Select<SC_Lv2Lv3Table>((SC_Lv2Lv3Table a) => a.Lv2Code == text).ToArray<SC_Lv2Lv3Table>();
                    return;
                case ESelectDataType.SelectLv2Lv3DataByLv3Code:
                    this.dGridListQuery.Columns.Insert(0, new DSkinGridListColumn
                    {
                        Name = "盒码",
                        DataPropertyName = "Lv2Code",
                        Width = 300
                    });
                    this.dGridListQuery.Columns.Insert(1, new DSkinGridListColumn
                    {
                        Name = "箱码",
                        DataPropertyName = "Lv3Code",
                        Width = 300
                    });
                    // Matching on the case code returns every box row recorded under that case.
                    this.dGridListQuery.DataSource = Program.Manager.Select<SC_Lv2Lv3Table>((SC_Lv2Lv3Table a) => a.Lv3Code == text).ToArray<SC_Lv2Lv3Table>();
                    return;
                case ESelectDataType.SelectLv2Lv3DataByOrderNo:
                    this.dGridListQuery.Columns.Insert(0, new DSkinGridListColumn
                    {
                        Name = "盒码",
                        DataPropertyName = "Lv2Code",
                        Width = 300
                    });
                    this.dGridListQuery.Columns.Insert(1, new DSkinGridListColumn
                    {
                        Name = "箱码",
                        DataPropertyName = "Lv3Code",
                        Width = 300
                    });
                    // As in the bottle/box order case, the order filter uses OrderSN.
                    this.dGridListQuery.DataSource = Program.Manager.Select<SC_Lv2Lv3Table>((SC_Lv2Lv3Table a) => a.OrderSN == text).ToArray<SC_Lv2Lv3Table>();
                    return;
                case ESelectDataType.SelectLv1Lv2Lv3DataByLv2Code:
                    this.dGridListQuery.Columns.Insert(0, new DSkinGridListColumn
                    {
                        Name = "瓶码",
                        DataPropertyName = "Lv1Code",
                        Width = 300
                    });
                    this.dGridListQuery.Columns.Insert(1, new DSkinGridListColumn
                    {
                        Name = "盒码",
                        DataPropertyName = "Lv2Code",
                        Width = 300
                    });
                    this.dGridListQuery.Columns.Insert(2, new DSkinGridListColumn
                    {
                        Name = "箱码",
                        DataPropertyName = "Lv3Code",
                        Width = 300
                    });
                    // This uses the underlying FreeSql instance directly to left-join box/case
                    // rows (a) to bottle/box rows (b) on the box code. A box with no bottle rows
                    // still appears, with Lv1Code empty. A box with N bottles yields N rows, one
                    // per bottle. Sorting by case code keeps rows of the same case together. All
                    // fields except Lv1Code come from the box/case side.
                    this.dGridListQuery.DataSource = Program.Manager.Instance.Select<SC_Lv2Lv3Table, SC_Lv1Lv2Table>().LeftJoin((a, b) => a.Lv2Code == b.Lv2Code).Where((a, b) => a.Lv2Code == text).OrderBy((a, b) => a.Lv3Code)
                                                     .ToList((a, b) => new
                                                     {
                                                         Lv1Code = b.Lv1Code,
                                                         Lv2Code = a.Lv2Code,
                                                         Lv3Code = a.Lv3Code,
                                                         OrderSN = a.OrderSN,
                                                         OrderNo = a.OrderNo,
                                                         BatchNo = a.BatchNo,
                                                         ProductCode = a.ProductCode,
                                                         CodeDate = a.CodeDate,
                                                         ProduceDate = a.ProduceDate,
                                                         ExpiredDate = a.ExpiredDate,
                                                         HandleState = a.HandleState,
                                                         UpLoadState = a.UpLoadState,
                                                         OtherAttribute = a.OtherAttribute
                                                     });
                    return;
                case ESelectDataType.SelectLv1Lv2Lv3DataByOrderNo:
                    this.dGridListQuery.Columns.Insert(0, new DSkinGridListColumn
                    {
                        Name = "瓶码",
                        DataPropertyName = "Lv1Code",
                        Width = 300
                    });
                    this.dGridListQuery.Columns.Insert(1, new DSkinGridListColumn
                    {
                        Name = "盒码",
                        DataPropertyName = "Lv2Code",
                        Width = 300
                    });
                    this.dGridListQuery.Columns.Insert(2, new DSkinGridListColumn
                    {
                        Name = "箱码",
                        DataPropertyName = "Lv3Code",
                        Width = 300
                    });
                    // Same join and projection as the box-code case, but filtered on the box/case
                    // row's OrderSN. The result is a List rather than an array.
                    this.dGridListQuery.DataSource = Program.Manager.Instance.Select<SC_Lv2Lv3Table, SC_Lv1Lv2Table>().LeftJoin((a, b) => a.Lv2Code == b.Lv2Code).Where((a, b) => a.OrderSN == text).OrderBy((a, b) => a.Lv3Code)
                                                     .ToList((a, b) => new
                                                     {
                                                         Lv1Code = b.Lv1Code,
                                                         Lv2Code = a.Lv2Code,
                                                         Lv3Code = a.Lv3Code,
                                                         OrderSN = a.OrderSN,
                                                         OrderNo = a.OrderNo,
                                                         BatchNo = a.BatchNo,
                                                         ProductCode = a.ProductCode,
                                                         CodeDate = a.CodeDate,
                                                         ProduceDate = a.ProduceDate,
                                                         ExpiredDate = a.ExpiredDate,
                                                         HandleState = a.HandleState,
                                                         UpLoadState = a.UpLoadState,
                                                         OtherAttribute = a.OtherAttribute
                                                     });
                    return;
                default:
                    return;
            }
        }

        private void DButtonExPort_Click(object sender, EventArgs e)
        {
        }

        private void DGridListQuery_AcceptTask(object sender, DSkin.DirectUI.AcceptTaskEventArgs e)
        {
        }

        /// <summary>
        /// This is an async void event handler, so an exception from the awaited call is raised on
        /// the UI context rather than returned. The dialog is disposed only when the method
        /// finishes, after the await.
        /// </summary>
        private async void DButtonInsert_Click(object sender, EventArgs e)
        {
            using OpenFileDialog ofdQPath = new OpenFileDialog()
            {
                Filter = "码包文件 (*.xlsx)|*.xlsx",
                Multiselect = false
            };
            // Cancelling the dialog ends the handler without logging, messaging or refreshing.
            if (ofdQPath.ShowDialog() == DialogResult.OK)
            {
                // 获得码包文件路径
                string filePath = ofdQPath.FileName;
                // 判断码包文件是否存在
                if (File.Exists(filePath))
                {
                    // 进行码包的比对
                    LoadingResult loadingResult = await BackendInterfaceManager.SynchronousCode(filePath);

                    // The Result flag only decides the log level and the message suffix; both
                    // paths show the same dialog and icon.
                    if (loadingResult.Result)
                    {
                        RecordManager.LogInformation($"{loadingResult.Message}.");
                        MessageBoxTips.Show($"{loadingResult.Message}.", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        RecordManager.LogError($"{loadingResult.Message}，请检查.");
                        MessageBoxTips.Show($"{loadingResult.Message}，请检查.", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    // The order list is refreshed after both success and failure, since a partial
                    // import may have changed stored data. It is not refreshed when the file is
                    // missing.
                    DButtonQueryOrder_Click(sender, e);
                }
                else
                {
                    // A missing file is logged as information rather than as an error, and the
                    // path is appended to the message.
                    RecordManager.LogInformation($"选择的码包文件不存在，请检查.{filePath}");
                    MessageBoxTips.Show($"选择的码包文件不存在，请检查.{filePath}", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private async void DButtonSyncData_Click(object sender, EventArgs e)
        {
            // The wait cursor is set around the synchronisation and the order refresh that follows
            // it.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // The await resumes on the UI thread through the Windows Forms synchronization
            // context, so the refresh and cursor reset below can touch controls. If
            // SynchronousData throws, neither line below runs and the wait cursor is not reset
            // here.
            await BackendInterfaceManager.SynchronousData();

            // The same sender and event args are passed on so the order query runs exactly as if
            // its own button had been clicked.
            DButtonQueryOrder_Click(sender, e);

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
    }
}
