/*
 * Shows per-camera scan counters in a skinned list box, adding a sized card layout and a
 * colour-coded success-rate cell to what the base counter draws. AddScanItems lets the base class
 * build an item, then finds that item by its Tag and rearranges its labels into a title bar over a
 * two-by-two grid. SetScanItems lets the base update the counts, then recomputes the rate label.
 * Both run their UI steps on the list box's thread through InvokeListBox, and a rate appears only
 * after AddScanItems has added the rate label for that key.
 */
using DSkin.Controls;
using DSkin.DirectUI;
using HandyProcess;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ICRSystem
{
    public class CameraCounterList : ListBoxCounter
    {
        /// <summary>
        /// Searched by FindItem to locate the item for a key.
        /// </summary>
        private readonly DSkinListBox listBox;

        public CameraCounterList(DSkinListBox listBox)
            : base(listBox)
        {
            this.listBox = listBox;
        }

        /// <summary>
        /// The names are passed both to the base and to ConfigureScanItem, which looks labels up by
        /// this exact text, so custom names must match what the labels show.
        /// </summary>
        public void AddScanItems(string key, string name,
            string totalName = "总数量：", string successName = "成功数量：", string failureName = "失败数量：")
        {
            base.AddScanItems(key, name, totalName, successName, failureName);

            InvokeListBox(() =>
            {
                ConfigureScanItem(key, totalName, successName, failureName);
            });
        }

        public void SetScanItems(string key, int total, int success, int failure)
        {
            base.SetScanItems(key, total, success, failure);

            InvokeListBox(() =>
            {
                DuiLabel lblSuccessRate = FindLabelByTag(FindItem(key), "successRate");
                // Null until AddScanItems has added the rate label for this key, so updates before
                // that change only the base counts.
                if (lblSuccessRate == null)
                {
                    return;
                }

                // Zero totals are guarded: 990 of 1000 gives 99.00% in green, 960 of 1000 gives
                // 96.00% in dark orange, and no scans gives 0.00% in black.
                double rate = total > 0 ? success * 100d / total : 0;
                lblSuccessRate.Text = string.Format("{0:F2}%", rate);
                lblSuccessRate.ForeColor = GetRateColor(rate, total);
            });
        }

        /// <summary>
        /// Needs the item whose Tag equals key, its first child as a DuiLabel title, name labels
        /// with the exact given texts, and value labels tagged total, success and failure; if any
        /// is missing, the item keeps its base layout and no rate cell is added.
        /// </summary>
        private void ConfigureScanItem(string key, string totalName, string successName, string failureName)
        {
            DuiBaseControl item = FindItem(key);
            if (item == null)
            {
                return;
            }

            DuiLabel title = item.Controls.Count > 0 ? item.Controls[0] as DuiLabel : null;
            DuiLabel lblTotalName = FindLabelByText(item, totalName);
            DuiLabel lblSuccessName = FindLabelByText(item, successName);
            DuiLabel lblFailureName = FindLabelByText(item, failureName);
            DuiLabel lblTotal = FindLabelByTag(item, "total");
            DuiLabel lblSuccess = FindLabelByTag(item, "success");
            DuiLabel lblFailure = FindLabelByTag(item, "failure");
            if (title == null || lblTotalName == null || lblSuccessName == null || lblFailureName == null ||
                lblTotal == null || lblSuccess == null || lblFailure == null)
            {
                return;
            }

            // Width is raised to at least 300 while height is kept; for 300 by 200, topWidth is
            // 150 and topHeight 80, giving cells at (0,40), (150,40), (0,120) and (150,120), each
            // 150 by 80.
            item.Size = new Size(Math.Max(item.Width, 300), item.Height);

            int topWidth = item.Width / 2;
            int topHeight = (item.Height - 40) / 2;

            title.Location = new Point(0, 0);
            title.Size = new Size(item.Width, 40);
            title.Font = new Font("微软雅黑", 15F, FontStyle.Bold, GraphicsUnit.Point, 134);

            LayoutMetric(lblTotalName, lblTotal, 0, 40, topWidth, topHeight,
                Color.FromArgb(190, Color.Gold), 23F);
            LayoutMetric(lblSuccessName, lblSuccess, topWidth, 40, item.Width - topWidth, topHeight,
                Color.FromArgb(150, Color.LimeGreen), 23F);
            // The bottom row and right column take the remainder, so a height of 201 gives a top
            // row of 80 and a bottom row of 81 with no gap.
            LayoutMetric(lblFailureName, lblFailure, 0, 40 + topHeight, topWidth, item.Height - 40 - topHeight,
                Color.FromArgb(150, Color.OrangeRed), 23F);

            // The name label gets an empty Tag so only the value label answers to the successRate
            // tag.
            DuiLabel lblSuccessRateName = new DuiLabel
            {
                Tag = "",
                Text = "采集成功率：",
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleLeft,
                TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
            };

            DuiLabel lblSuccessRate = new DuiLabel
            {
                Tag = "successRate",
                Text = "0.00%",
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleCenter,
                TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
            };
            item.Controls.Add(lblSuccessRateName);
            item.Controls.Add(lblSuccessRate);

            LayoutMetric(lblSuccessRateName, lblSuccessRate, topWidth, 40 + topHeight,
                item.Width - topWidth, item.Height - 40 - topHeight,
                Color.FromArgb(160, Color.DeepSkyBlue), 23F);
            // Keeps a long percentage on one line within the fixed-width cell.
            lblSuccessRate.StringFormat.FormatFlags |= StringFormatFlags.NoWrap;
        }

        /// <summary>
        /// Splits one cell into a 24-pixel coloured caption strip and the value below it; a height
        /// under 25 still leaves the value one pixel tall.
        /// </summary>
        private static void LayoutMetric(DuiLabel title, DuiLabel value, int x, int y, int width, int height,
            Color titleColor, float valueFontSize)
        {
            title.Location = new Point(x, y);
            title.Size = new Size(width, 24);
            title.BackColor = titleColor;
            title.ForeColor = Color.Black;
            title.Font = new Font("微软雅黑", 10.5F, FontStyle.Bold, GraphicsUnit.Point, 134);
            title.TextAlign = ContentAlignment.MiddleLeft;

            value.Location = new Point(x, y + 24);
            value.Size = new Size(width, Math.Max(1, height - 24));
            value.Font = new Font("微软雅黑", valueFontSize, FontStyle.Bold, GraphicsUnit.Point, 134);
            value.TextAlign = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Tags are compared as strings with ordinal matching, so a key that differs only in case
        /// does not match.
        /// </summary>
        private DuiBaseControl FindItem(string key)
        {
            return listBox.Items.Find(x => string.Equals(Convert.ToString(x.Tag), key, StringComparison.Ordinal));
        }

        private static DuiLabel FindLabelByTag(DuiBaseControl item, string tag)
        {
            return item == null ? null : item.Controls.Find(x =>
                string.Equals(Convert.ToString(x.Tag), tag, StringComparison.Ordinal)) as DuiLabel;
        }

        /// <summary>
        /// The match must be exact, colon included, and only DuiLabel children are considered.
        /// </summary>
        private static DuiLabel FindLabelByText(DuiBaseControl item, string text)
        {
            return item == null ? null : item.Controls.Find(x =>
                x is DuiLabel && string.Equals(((DuiLabel)x).Text, text, StringComparison.Ordinal)) as DuiLabel;
        }

        /// <summary>
        /// A rate of 99 and up is green, 95 to under 99 dark orange, below 95 red; with no total it
        /// is black whatever the rate.
        /// </summary>
        private static Color GetRateColor(double rate, int total)
        {
            if (total <= 0)
            {
                return Color.Black;
            }

            if (rate >= 99)
            {
                return Color.Green;
            }

            if (rate >= 95)
            {
                return Color.DarkOrange;
            }

            return Color.Red;
        }

        /// <summary>
        /// Runs the action on the list box's thread, waiting for it to finish when called from
        /// another thread.
        /// </summary>
        private void InvokeListBox(Action action)
        {
            if (listBox.InvokeRequired)
            {
                listBox.Invoke(action);
                return;
            }

            action();
        }
    }
}
