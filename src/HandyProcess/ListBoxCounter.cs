/*
 * Builds and updates counter panels in a list box from any thread. AddScanItems creates one panel
 * per key with a title row and three rows whose value labels start at "0". SetScanItems later
 * finds the panel by its key tag and each value label by its tag, then overwrites the numbers.
 * Both wrap their work in Invoke so the controls are touched only on the list box's thread.
 */
using System;
using System.Drawing;
using DSkin.Controls;
using DSkin.DirectUI;

namespace HandyProcess
{
    /// <summary>
    /// Counter items on a list box, one per key: the item is tagged with the key, its first element is
    /// the title, and each count has a caption label and a value label tagged total, success or failure.
    /// </summary>
    public class ListBoxCounter
    {
        private readonly DSkinListBox listBox;

        public ListBoxCounter(DSkinListBox listBox)
        {
            this.listBox = listBox;
        }

        public void AddScanItems(string key, string name,
            string totalName = "总数量：", string successName = "成功数量：", string failureName = "失败数量：")
        {
            Invoke(() =>
            {
                // Width is at least 300 so each half row stays usable. Height 140 holds the
                // 40-pixel title plus three 33-pixel rows at 40, 73 and 106, ending at 139.
                var item = new DuiBaseControl { Tag = key, Size = new Size(Math.Max(listBox.ClientSize.Width, 300), 140) };
                item.Controls.Add(new DuiLabel { Text = name, Size = new Size(item.Width, 40), TextAlign = ContentAlignment.MiddleCenter });
                AddCount(item, totalName, "total", 40);
                AddCount(item, successName, "success", 73);
                AddCount(item, failureName, "failure", 106);
                listBox.Items.Add(item);
            });
        }

        public void SetScanItems(string key, int total, int success, int failure)
        {
            Invoke(() =>
            {
                // Matches the key ordinally against each tag's string form; an unknown key leaves
                // every panel unchanged.
                DuiBaseControl item = listBox.Items.Find(x => string.Equals(Convert.ToString(x.Tag), key, StringComparison.Ordinal));
                if (item == null)
                {
                    return;
                }
                item.Controls.Find(x => Equals(x.Tag, "total")).Text = total.ToString();
                item.Controls.Find(x => Equals(x.Tag, "success")).Text = success.ToString();
                item.Controls.Find(x => Equals(x.Tag, "failure")).Text = failure.ToString();
            });
        }

        private static void AddCount(DuiBaseControl item, string caption, string tag, int y)
        {
            // Each row splits the panel in two: for width 300, half is 150, so the caption spans x
            // 10–150 and the right-aligned value spans x 150–290.
            int half = item.Width / 2;
            item.Controls.Add(new DuiLabel { Text = caption, Location = new Point(10, y), Size = new Size(half - 10, 33) });
            item.Controls.Add(new DuiLabel
            {
                Tag = tag,
                Text = "0",
                Location = new Point(half, y),
                Size = new Size(half - 10, 33),
                TextAlign = ContentAlignment.MiddleRight
            });
        }

        private void Invoke(Action action)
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
