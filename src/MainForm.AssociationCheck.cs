/*
 * Runs the association check for a box: a query finds the codes linked to an entered code in the
 * level 1–2 or level 2–3 association tables, and binds them to a grid as pending rows. A scanned
 * value is then compared against the grid, and matching rows are marked normal. Each comparison
 * result is written both to the record log and to the check list. Clicking the query text box
 * routes scanner input to the query handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DSkin.Controls;
using HandyProcess;
using HandyProcess.Models;
using ICRSystem.Enums;
using HandyModule;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

namespace ICRSystem
{
    public partial class MainForm : BaseForm
    {
        #region 核箱程序方法
        #region 查询

        /// <summary>
        /// Rejects an empty query type or query text before touching the grid, so an invalid
        /// request leaves the previous results visible.
        /// </summary>
        private void DButtonSelect_Click(object sender, EventArgs e)
        {
            if (dComboBoxCheckType.Text.Length == 0)
            {
                MessageBoxTips.Show("请选择查询类型！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (dTextBoxCheckData.Text.Length == 0)
            {
                MessageBoxTips.Show("请输入查询内容！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            {
                // Old rows are cleared only after both inputs pass validation.
                dGridListCheckData.Rows.Clear();
            }

            string[] arrSelData = null;
            string queryData = dTextBoxCheckData.Text;
            List<object> arrObjList = new List<object>();

            // The combo box's SelectedIndex is turned into a string and parsed as an enum value.
            // Index 1 becomes "1", which maps to the member whose numeric value is 1, so the order
            // of the combo items must follow the enum's numeric values.
            switch ((ECheckDataType)Enum.Parse(typeof(ECheckDataType), dComboBoxCheckType.SelectedIndex.ToString()))
            {
                case ECheckDataType.SelectLv2CodeDataByLv1Code: //查询：箱码-盒码
                    // Each case queries one association table by one code column and projects the
                    // other column, giving the codes linked to the query text.
                    arrSelData = Program.Manager.Select<SC_Lv1Lv2Table>(a => a.Lv1Code == queryData).Select(a => a.Lv2Code).ToArray();
                    if (arrSelData != null && arrSelData.Length>0)
                    {
                        for (int i = 0; i < arrSelData.Length; i++)
                        {
                            // Ids start at 1, so three returned codes become rows with Id 1, 2 and
                            // 3, each with Result set to pending.
                            arrObjList.Add(new { Id = i + 1, CheckType = "箱码", Data = arrSelData[i], Result = "待校验" });
                        }
                    }
                    else
                    {
                        MessageBoxTips.Show("未查询到数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case ECheckDataType.SelectLv1CodeDataByLv2Code: //查询：盒码-箱码
                    arrSelData = Program.Manager.Select<SC_Lv1Lv2Table>(a => a.Lv2Code == queryData).Select(a => a.Lv1Code).ToArray();
                    if (arrSelData != null && arrSelData.Length > 0)
                    {
                        for (int i = 0; i < arrSelData.Length; i++)
                        {
                            arrObjList.Add(new { Id = i + 1, CheckType = "盒码", Data = arrSelData[i], Result = "待校验" });
                        }
                    }
                    else
                    {
                        MessageBoxTips.Show("未查询到数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case ECheckDataType.SelectLv3CodeDataByLv2Code: //查询：箱码-瓶码
                    arrSelData = Program.Manager.Select<SC_Lv2Lv3Table>(a => a.Lv2Code == queryData).Select(a => a.Lv3Code).ToArray();
                    if (arrSelData != null && arrSelData.Length > 0)
                    {
                        for (int i = 0; i < arrSelData.Length; i++)
                        {
                            arrObjList.Add(new { Id = i + 1, CheckType = "箱码", Data = arrSelData[i], Result = "待校验" });
                        }
                    }
                    else
                    {
                        MessageBoxTips.Show("未查询到数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case ECheckDataType.SelectLv2CodeDataByLv3Code: //查询：瓶码-箱码
                    arrSelData = Program.Manager.Select<SC_Lv2Lv3Table>(a => a.Lv3Code == queryData).Select(a => a.Lv2Code).ToArray();
                    if (arrSelData != null && arrSelData.Length > 0)
                    {
                        for (int i = 0; i < arrSelData.Length; i++)
                        {
                            arrObjList.Add(new { Id = i + 1, CheckType = "瓶码", Data = arrSelData[i], Result = "待校验" });
                        }
                    }
                    else
                    {
                        MessageBoxTips.Show("未查询到数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
            }

            if (arrObjList != null)
            {
                // The list is bound even when the query found nothing, so the grid then shows as
                // empty.
                dGridListCheckData.DataSource = arrObjList;
            }
        }

        #endregion

        #region 扫码核对
        //扫码
        private void DButtonChecking_Click(object sender, EventArgs e)
        {
            // The scanned or typed value is compared exactly, with no trimming or case folding.
            string compareData = dTextBoxResultData.Text;

            // With an empty grid the handler does nothing: no log entry and no list message.
            if (dGridListCheckData.Rows.Count > 0)
            {//有查询结果
                bool isFound = false;
                // The loop does not stop at the first hit, so every row whose code equals the
                // value is marked, including duplicates.
                foreach (DSkinGridListRow row in dGridListCheckData.Rows.Cast<DSkinGridListRow>())
                {
                    //1箱：箱码-盒码-瓶码
                    if (row != null && row.Cells[2].Value.ToString() == compareData)
                    {
                        row.Cells[3].Value = "正常";
                        row.Cells[3].ForeColor = Color.Green;
                        isFound = true;
                    }

                }
                // A match logs the success and returns early, so the failure message below runs
                // only when no row matched.
                if (isFound)
                {
                    RecordManager.LogInformation($"{compareData}校验正常，已存在本箱中.");
                    listCheck.AddSubItems($"{compareData}校验正常，已存在本箱中.", 0);
                    return;
                }
                RecordManager.LogInformation($"{compareData}校验异常，不存在本箱中.");
                listCheck.AddSubItems($"{compareData}校验异常，不存在本箱中.", 3);
            }
        }
        #endregion
        #endregion
        //换箱者模式-单击查询输入框
        private void DTextBoxQueryData_MouseClick(object sender, MouseEventArgs e)
        {
            // The existing scanner callbacks are cleared first, and then the query handler is
            // subscribed, so scans made while this box is active go to
            // QueryData_ScannerDataFinished.
            ClearScannerDataFinished();
            ScannerDataEvent += QueryData_ScannerDataFinished;
        }
    }
}
