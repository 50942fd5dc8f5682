/*
 * Two button handlers let an operator change or delete the codes linking level-1, level-2 and
 * level-3 items, stored as pairs in two tables. Each handler checks its inputs and turns the
 * chosen combo-box index into an enum value, whose switch picks the table and column. It checks
 * the stored data through the ORM, runs one bulk update or delete, and then writes the result to
 * the log, the on-screen record list and a message box. Edits and deletes also update the
 * in-memory code sets (checkExisted, checkRepeat1, checkRepeat2) so that later duplicate checks
 * match the database.
 */
using DSkin.Controls;
using FreeSql;
using HandyModule;
using HandyProcess;
using HandyProcess.Models;
using ICRSystem.Enums;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ICRSystem
{
    /// <summary>
    /// 主界面
    /// </summary>
    public partial class MainForm : BaseForm
    {
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DButtonUpdate_Click(object sender, EventArgs e)
        {
            // Checks the three inputs in order and stops at the first empty one, so only one
            // prompt is shown per click.
            if (dComboBoxUpdateType.Text.Length == 0)
            {
                MessageBoxTips.Show("请选择查询类型！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                return;
            }
            if (dTextBoxUpdateOldCode.Text.Length == 0)
            {
                MessageBoxTips.Show("请输入旧码！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                return;
            }
            if (dTextBoxUpdateNewCode.Text.Length == 0)
            {
                MessageBoxTips.Show("请输入新码！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                return;
            }

            // The codes are used exactly as typed, with no trimming, so a trailing space makes a
            // different code in every query below.
            var oldCode = dTextBoxUpdateOldCode.Text;
            var newCode = dTextBoxUpdateNewCode.Text;

            // The selected index is turned into a numeric string and parsed as EUpdateDataType, so
            // the combo-box items must be in the same order as the enum's numeric values. An index
            // with no matching case skips the switch and goes straight to the input reset.
            EUpdateDataType type = (EUpdateDataType)Enum.Parse(typeof(EUpdateDataType), dComboBoxUpdateType.SelectedIndex.ToString());



            switch (type)
            {

                case EUpdateDataType.UpdateLv1CodeFromLv1Lv2Table:

                    // The old code must already appear in at least one row. If it does not,
                    // nothing is written and the form keeps its inputs.
                    if (Program.Manager.Instance.Select<SC_Lv1Lv2Table>().Where(a => a.Lv1Code == oldCode).Count() <= 0)
                    {
                        listRecord.AddSubItems($"旧码:{oldCode}不存在关联数据！", 3);
                        MessageBoxTips.Show("旧码不存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }
                    // Rejects a new code that is already in use in the same column. Because this
                    // runs after the old-code check, entering the same code in both boxes passes
                    // the first check but fails here.
                    if (Program.Manager.Instance.Select<SC_Lv1Lv2Table>().Where(a => a.Lv1Code == newCode).Count() > 0)
                    {
                        listRecord.AddSubItems($"新码:{newCode}存在关联数据！", 3);
                        MessageBoxTips.Show("新码存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }

                    // The bulk update rewrites the column in every row that holds the old code.
                    // For example, rows (A,X) and (A,Y) with old A and new B both become B,
                    // ExecuteAffrows returns 2, and the success branch runs.
                    if (Program.Manager.Instance.Update<SC_Lv1Lv2Table>().Set(a => a.Lv1Code, newCode).Where(a => a.Lv1Code == oldCode).ExecuteAffrows() > 0)
                    {
                        // The message combines both codes with the enum's description text, and
                        // the same string goes to the log, the record list and the dialog.
                        string info = $"新码:{newCode},旧码:{oldCode}{type.GetDescription()}成功;";
                        RecordManager.LogInformation(info);
                        listRecord.AddSubItems(info, 3);

                        MessageBoxTips.Show(info, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }
                    else
                    {
                        string info = $"新码:{newCode},旧码:{oldCode}{type.GetDescription()}失败;";
                        RecordManager.LogInformation(info);
                        listRecord.AddSubItems(info, 3);
                        MessageBoxTips.Show(info, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);

                        // Returning here skips the reset after the switch, so a failed update
                        // leaves the typed codes in place for another try.
                        return;
                    }

                    break;

                // Same check, check, update sequence as the Lv1 case, but it works on the Lv2Code
                // column of the Lv1-Lv2 table.
                case EUpdateDataType.UpdateLv2CodeFromLv1Lv2Table:

                    if (Program.Manager.Instance.Select<SC_Lv1Lv2Table>().Where(a => a.Lv2Code == oldCode).Count() <= 0)
                    {
                        listRecord.AddSubItems($"旧码:{oldCode}不存在关联数据！", 3);
                        MessageBoxTips.Show("旧码不存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }
                    if (Program.Manager.Instance.Select<SC_Lv1Lv2Table>().Where(a => a.Lv2Code == newCode).Count() > 0)
                    {
                        listRecord.AddSubItems($"新码:{newCode}存在关联数据！", 3);
                        MessageBoxTips.Show("新码存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }



                    if (Program.Manager.Instance.Update<SC_Lv1Lv2Table>().Set(a => a.Lv2Code, newCode).Where(a => a.Lv2Code == oldCode).ExecuteAffrows() > 0)
                    {
                        // After the Lv2 rename succeeds, only this case adds the new code to
                        // checkExisted, passing the configured level-2 code length. The out result
                        // is thrown away.
                        checkExisted.InsertCode(newCode, false, false, Program.Parameter.Lv2CodeLength, out _);
                        string info = $"新码:{newCode},旧码:{oldCode}{type.GetDescription()}成功;";
                        RecordManager.LogInformation(info);
                        // This success entry is added without the second argument of 3 that the
                        // failure entries pass.
                        listRecord.AddSubItems(info);
                        MessageBoxTips.Show(info, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }
                    else
                    {
                        string info = $"新码:{newCode},旧码:{oldCode}{type.GetDescription()}失败;";
                        RecordManager.LogInformation(info);
                        listRecord.AddSubItems(info, 3);
                        MessageBoxTips.Show(info, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }

                    break;

                // Renames a level-2 code in the Lv2-Lv3 table. No code set is changed here.
                case EUpdateDataType.UpdateLv2CodeFromLv2Lv3Table:

                    if (Program.Manager.Instance.Select<SC_Lv2Lv3Table>().Where(a => a.Lv2Code == oldCode).Count() <= 0)
                    {
                        listRecord.AddSubItems($"旧码:{oldCode}不存在关联数据！", 3);
                        MessageBoxTips.Show("旧码不存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }

                    if (Program.Manager.Instance.Select<SC_Lv2Lv3Table>().Where(a => a.Lv2Code == newCode).Count() > 0)
                    {
                        listRecord.AddSubItems($"新码:{newCode}存在关联数据！", 3);
                        MessageBoxTips.Show("新码存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }




                    // Updates every Lv2-Lv3 row whose Lv2Code equals the old code, and the
                    // affected-row count decides success or failure.
                    if (Program.Manager.Instance.Update<SC_Lv2Lv3Table>().Set(a => a.Lv2Code, newCode).Where(a => a.Lv2Code == oldCode).ExecuteAffrows() > 0)
                    {


                        string info = $"新码:{newCode},旧码:{oldCode}{type.GetDescription()}成功;";
                        RecordManager.LogInformation(info);
                        listRecord.AddSubItems(info, 3);
                        MessageBoxTips.Show(info, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }
                    else
                    {
                        string info = $"新码:{newCode},旧码:{oldCode}{type.GetDescription()}失败;";
                        RecordManager.LogInformation(info);
                        listRecord.AddSubItems(info, 3);
                        MessageBoxTips.Show(info, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }

                    break;

                // Renames a level-3 code in the Lv2-Lv3 table, following the same order of checks
                // as the other cases.
                case EUpdateDataType.UpdateLv3CodeFromLv2Lv3Table:

                    if (Program.Manager.Instance.Select<SC_Lv2Lv3Table>().Where(a => a.Lv3Code == oldCode).Count() <= 0)
                    {
                        listRecord.AddSubItems($"旧码:{oldCode}不存在关联数据！", 3);
                        MessageBoxTips.Show("旧码不存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }
                    if (Program.Manager.Instance.Select<SC_Lv2Lv3Table>().Where(a => a.Lv3Code == newCode).Count() > 0)
                    {
                        listRecord.AddSubItems($"新码:{newCode}存在关联数据！", 3);
                        MessageBoxTips.Show("新码存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }

                    // Nothing is written unless the earlier checks passed, so success here means
                    // at least one row now has the new Lv3Code.
                    if (Program.Manager.Instance.Update<SC_Lv2Lv3Table>().Set(a => a.Lv3Code, newCode).Where(a => a.Lv3Code == oldCode).ExecuteAffrows() > 0)
                    {
                        string info = $"新码:{newCode},旧码:{oldCode}{type.GetDescription()}成功;";
                        RecordManager.LogInformation(info);
                        listRecord.AddSubItems(info);
                        MessageBoxTips.Show(info, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }
                    else
                    {
                        string info = $"新码:{newCode},旧码:{oldCode}{type.GetDescription()}失败;";
                        RecordManager.LogInformation(info);
                        listRecord.AddSubItems(info, 3);
                        MessageBoxTips.Show(info, "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }

                    break;
            }

            // Reached only on success or when no case matched. It puts the type back to the first
            // item and clears both code boxes.
            dComboBoxUpdateType.SelectedIndex = 0;
            dTextBoxUpdateOldCode.Text = string.Empty;
            dTextBoxUpdateNewCode.Text = string.Empty;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DButtonDelete_Click(object sender, EventArgs e)
        {
            // Both the delete type and the code are required. An empty value shows a prompt and
            // stops before any query runs.
            if (dComboBoxDeleteType.Text.Length == 0)
            {
                MessageBoxTips.Show("请选择删除类型！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                return;
            }
            if (dTextBoxDeleteCode.Text.Length == 0)
            {
                MessageBoxTips.Show("请输入删除内容！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                return;
            }
            var content = dTextBoxDeleteCode.Text;
            // Holds the partner codes of the rows about to be deleted. Some cases leave it null
            // and never read it.
            string[] arrCode = null;

            // Maps the combo index to EDeleteDataType the same way as the update handler, so the
            // list order must match the enum values.
            EDeleteDataType type = (EDeleteDataType)Enum.Parse(typeof(EDeleteDataType), dComboBoxDeleteType.SelectedIndex.ToString());

            switch (type)
            {
                case EDeleteDataType.DeleteLv1Lv2TableByLv1Code:


                    // Deleting a code with no matching rows is refused, and the list entry is
                    // marked with the second argument of 3.
                    if (Program.Manager.Instance.Select<SC_Lv1Lv2Table>().Where(a => a.Lv1Code == content).Count() <= 0)
                    {
                        listRecord.AddSubItems($"删除失败,{content}不存在关联数据！", 3);
                        MessageBoxTips.Show("需要删除的码不存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }
                    // Reads the Lv2 partner codes before deleting, because the rows are gone
                    // afterwards. If several rows share a partner code, it can appear more than
                    // once in the array.
                    arrCode = Program.Manager.Select<SC_Lv1Lv2Table>(a => a.Lv1Code == content).Select(a => a.Lv2Code).ToArray();

                    // A single delete removes every row with this Lv1Code, and a positive row
                    // count counts as success.
                    if (Program.Manager.Delete<SC_Lv1Lv2Table>(a => a.Lv1Code == content) > 0)
                    {
                        RecordManager.LogInformation($"内容:{content}{type.GetDescription()}成功;");
                        listRecord.AddSubItems($"内容:{content}{type.GetDescription()}成功;");
                        // In the Lv1-Lv2 table, checkRepeat1 is given the Lv1 side and
                        // checkRepeat2 the Lv2 side. For example, deleting A from rows (A,X) and
                        // (A,Y) removes A from checkRepeat1 and removes X and Y from checkRepeat2.
                        checkRepeat1.DeleteCode(new string[] { content });
                        checkRepeat2.DeleteCode(arrCode);
                        MessageBoxTips.Show("删除成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }
                    else
                    {
                        RecordManager.LogInformation($"内容:{content}{type.GetDescription()}失败;");
                        listRecord.AddSubItems($"内容:{content}{type.GetDescription()}失败;", 3);
                        MessageBoxTips.Show("删除失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }

                    break;

                // This is the reverse of the previous case. It looks up by Lv2Code and collects
                // the Lv1 partners that must be dropped from checkRepeat1.
                case EDeleteDataType.DeleteLv1Lv2TableByLv2Code:

                    if (Program.Manager.Instance.Select<SC_Lv1Lv2Table>().Where(a => a.Lv2Code == content).Count() <= 0)
                    {
                        listRecord.AddSubItems($"删除失败,{content}不存在关联数据！", 3);
                        MessageBoxTips.Show("需要删除的码不存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }

                    // The Lv1 codes are taken before the delete, for the same reason as above.
                    arrCode = Program.Manager.Select<SC_Lv1Lv2Table>(a => a.Lv2Code == content).Select(a => a.Lv1Code).ToArray();

                    if (Program.Manager.Delete<SC_Lv1Lv2Table>(a => a.Lv2Code == content) > 0)
                    {
                        RecordManager.LogInformation($"内容:{content}{type.GetDescription()}成功;");
                        listRecord.AddSubItems($"内容:{content}{type.GetDescription()}成功;");
                        // The partner Lv1 codes leave checkRepeat1, and the deleted Lv2 code
                        // leaves checkRepeat2.
                        checkRepeat1.DeleteCode(arrCode);
                        checkRepeat2.DeleteCode(new string[] { content });
                        MessageBoxTips.Show("删除成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }
                    else
                    {
                        RecordManager.LogInformation($"内容:{content}{type.GetDescription()}失败;");
                        listRecord.AddSubItems($"内容:{content}{type.GetDescription()}失败;", 3);
                        MessageBoxTips.Show("删除失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }

                    break;

                // Deletes Lv2-Lv3 rows by their Lv2Code. No partner codes are collected, so
                // arrCode stays null.
                case EDeleteDataType.DeleteLv2Lv3TableByLv2Code:

                    if (Program.Manager.Instance.Select<SC_Lv2Lv3Table>().Where(a => a.Lv2Code == content).Count() <= 0)
                    {
                        listRecord.AddSubItems($"删除失败,{content}不存在关联数据！", 3);
                        MessageBoxTips.Show("需要删除的码不存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }


                    // A positive affected-row count means at least one Lv2-Lv3 row with this
                    // Lv2Code was removed.
                    if (Program.Manager.Delete<SC_Lv2Lv3Table>(a => a.Lv2Code == content) > 0)
                    {
                        RecordManager.LogInformation($"内容:{content}{type.GetDescription()}成功;");
                        listRecord.AddSubItems($"内容:{content}{type.GetDescription()}成功;");
                        // Only checkRepeat1 is updated in this case, by removing the level-2 code
                        // itself.
                        checkRepeat1.DeleteCode(new string[] { content });
                        MessageBoxTips.Show("删除成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }
                    else
                    {
                        RecordManager.LogInformation($"内容:{content}{type.GetDescription()}失败;");
                        listRecord.AddSubItems($"内容:{content}{type.GetDescription()}失败;", 3);
                        MessageBoxTips.Show("删除失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }

                    break;

                // Deletes Lv2-Lv3 rows by their Lv3Code and collects the Lv2 partners first.
                case EDeleteDataType.DeleteLv2Lv3TableByLv3Code:


                    if (Program.Manager.Instance.Select<SC_Lv2Lv3Table>().Where(a => a.Lv3Code == content).Count() <= 0)
                    {
                        listRecord.AddSubItems($"删除失败,{content}不存在关联数据！", 3);
                        MessageBoxTips.Show("需要删除的码不存在关联数据！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                        return;
                    }
                    // Takes the Lv2 codes paired with this Lv3 code while the rows still exist.
                    arrCode = Program.Manager.Select<SC_Lv2Lv3Table>(a => a.Lv3Code == content).Select(a => a.Lv2Code).ToArray();

                    if (Program.Manager.Delete<SC_Lv2Lv3Table>(a => a.Lv3Code == content) > 0)
                    {
                        RecordManager.LogInformation($"内容:{content}{type.GetDescription()}成功;");
                        listRecord.AddSubItems($"内容:{content}{type.GetDescription()}成功;");
                        // For the Lv2-Lv3 table, checkRepeat1 gets the Lv2 side and checkRepeat2
                        // the Lv3 side, the same pattern as the Lv1-Lv2 cases.
                        checkRepeat1.DeleteCode(arrCode);
                        checkRepeat2.DeleteCode(new string[] { content });
                        MessageBoxTips.Show("删除成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }
                    else
                    {
                        RecordManager.LogInformation($"内容:{content}{type.GetDescription()}失败;");
                        listRecord.AddSubItems($"内容:{content}{type.GetDescription()}失败;", 3);
                        MessageBoxTips.Show("删除失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, -1);
                    }

                    break;

                // An index with no matching case does nothing and shows no message. Unlike the
                // update handler, this method never clears its inputs, so the typed code stays
                // after a delete.
                default:
                    break;
            }
        }
    }
}
