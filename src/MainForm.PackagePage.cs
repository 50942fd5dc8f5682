/*
 * Drives the code package grid on the main form. The query handler rebuilds the grid's columns.
 * For the All selection it loads every WorkOrder, counts its total and printed DataPackage rows,
 * and binds one row per order. The last column's cells raise Delete and Export tasks, which the
 * AcceptTask handler receives with the order's OrderSN as e.Data. Delete removes rows from three
 * tables and Export writes an xlsx file. After either action the handler calls the query handler
 * again to refresh the grid.
 */
using HandyModule;
using HandyProcess;
using HandyProcess.Models;
using ICRSystem.Enums;
using ICRSystem.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ICRSystem
{
    /// <summary>
    /// 系统主界面
    /// </summary>
    public partial class MainForm : BaseForm
    {
        #region 码包表格；
        private void DButtonQueryOrder_Click(object sender, EventArgs e)
        {
            // An empty combo box text stops the query before the grid is touched.
            if (dComboBoxSelectWork.Text.Length == 0)
            {
                MessageBoxTips.Show("请选择查询类型！",
                    "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The selected index is turned into a string and parsed as the enum's numeric value,
            // so the combo box item order must match the enum values; index 2, for example, yields
            // the member whose value is 2.
            ESelectWorkType selectWorkType = (ESelectWorkType)Enum.Parse(typeof(ESelectWorkType),
                dComboBoxSelectWork.SelectedIndex.ToString());

            // Columns are cleared before being added, so repeated queries do not stack duplicate
            // columns.
            dGridListWorkOrder.Columns.Clear();
            dGridListWorkOrder.Columns.Add(new DSkin.Controls.DSkinGridListColumn
            {
                Name = "码包编号",
                DataPropertyName = "OrderNo",
                Width = 300,
            });
            dGridListWorkOrder.Columns.Add(new DSkin.Controls.DSkinGridListColumn
            {
                Name = "码包名称",
                DataPropertyName = "BatchNo",
                Width = 300,
            });
            dGridListWorkOrder.Columns.Add(new DSkin.Controls.DSkinGridListColumn
            {
                Name = "条码数量",
                DataPropertyName = "TotalQuantity",
                Width = 200
            });
            dGridListWorkOrder.Columns.Add(new DSkin.Controls.DSkinGridListColumn
            {
                Name = "已打印数量",
                DataPropertyName = "PrintedQuantity",
                Width = 200
            });
            dGridListWorkOrder.Columns.Add(new DSkin.Controls.DSkinGridListColumn
            {
                Name = "导入日期",
                DataPropertyName = "CreationDate",
                Width = 200
            });
            // This column carries OrderSN and uses the GridListDeleteExport cell template, whose
            // tasks reach DGridListWorkOrder_AcceptTask with that OrderSN as e.Data.
            dGridListWorkOrder.Columns.Add(new DSkin.Controls.DSkinGridListColumn
            {
                Name = "操作",
                DataPropertyName = "Operation",
                Width = 100,
                CellTemplate = typeof(GridListDeleteExport)
            });

            // Only the All type assigns query. For any other type the new columns are set, but
            // DataSource is not reassigned, so the grid keeps whatever rows it had.
            List<WorkOrder> query = null;
            if (selectWorkType == ESelectWorkType.All)
            {
                query = Program.Manager.Select<WorkOrder>();
            }
            if (query != null)
            {
                List<object> rows = new List<object>();
                foreach (WorkOrder item in query)
                {
                    // Two counts are run per order, both matching DataPackage.Package to the
                    // order's OrderSN; the second also requires Printed. An order with 500
                    // packages, 120 of them printed, shows 500 and 120.
                    long totalQuantity = Program.Manager.Instance.Select<DataPackage>()
                        .Where(a => a.Package == item.OrderSN).Count();
                    long printedQuantity = Program.Manager.Instance.Select<DataPackage>()
                        .Where(a => a.Package == item.OrderSN && a.Printed == true).Count();
                    // The anonymous property names must equal the columns' DataPropertyName
                    // values, or those cells stay empty.
                    rows.Add(new
                    {
                        item.OrderNo,
                        item.BatchNo,
                        TotalQuantity = totalQuantity,
                        PrintedQuantity = printedQuantity,
                        item.CreationDate,
                        Operation = item.OrderSN
                    });
                }
                dGridListWorkOrder.DataSource = rows;
            }
        }
        /// <summary>
        /// 重置查询；
        /// </summary>
        private void DButtonResetQuery_Click(object sender, EventArgs e)
        {
            // Selects the first combo box entry and clears the text box, then reruns the query
            // with the same sender and arguments.
            dComboBoxSelectWork.SelectedIndex = 0;
            dTextBoxQueryWork.Text = string.Empty;
            DButtonQueryOrder_Click(sender, e);
        }
        /// <summary>
        /// 表格内容操作；
        /// </summary>
        private async void DGridListWorkOrder_AcceptTask(object sender, DSkin.DirectUI.AcceptTaskEventArgs e)
        {
            switch (e.TaskName)
            {
                case "Delete":
                    {
                        if (MessageBoxTips.Show("请确认是否删除码包编号为:" + e.Data?.ToString()
                            + "的码包数据？", "提示",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The order is removed together with its DataPackage rows, keyed by
                            // Package, and its SC_Lv1Lv2Table rows, keyed by OrderSN.
                            Program.Manager.Delete<WorkOrder>(a => a.OrderSN == e.Data.ToString());
                            Program.Manager.Delete<DataPackage>(a => a.Package == e.Data.ToString());
                            Program.Manager.Delete<SC_Lv1Lv2Table>(a => a.OrderSN == e.Data.ToString());

                            // Requerying removes the deleted order from the grid.
                            DButtonQueryOrder_Click(sender, e);
                        }
                    }
                    break;
                case "Export":
                    {
                        if (MessageBoxTips.Show("请确认是否导出码包编号为:" + e.Data + "的采集数据？", "提示",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            using SaveFileDialog fileDialog = new SaveFileDialog()
                            {
                                Filter = "数据文件 (*.xlsx)|*.xlsx"
                            };
                            if (fileDialog.ShowDialog() == DialogResult.OK)
                            {
                                // The export is awaited, so the UI thread is not blocked while the
                                // file is written. The result's Result flag picks either an
                                // information log or an error log, and both cases show the
                                // message.
                                var result = await BackendInterfaceManager.ExportData(fileDialog.FileName, e.Data.ToString());
                                if (result.Result)
                                {
                                    RecordManager.LogInformation($"{result.Message}.");
                                    MessageBoxTips.Show($"{result.Message}.", "消 息",
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else
                                {
                                    RecordManager.LogError($"{result.Message}，请检查.");
                                    MessageBoxTips.Show($"{result.Message}，请检查.", "消 息",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                // The grid is refreshed after every export attempt, whether it
                                // succeeded or failed.
                                DButtonQueryOrder_Click(sender, e);
                            }
                        }
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 释放资源；
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // DisposeMethod and components are handled only on explicit disposal, with
            // DisposeMethod running before the container is disposed; base.Dispose runs in every
            // case.
            if (disposing && components != null)
            {
                DisposeMethod();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
