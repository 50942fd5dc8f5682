/*
 * Stamps each line with the current time and picks a colour by level, then inserts it at the top
 * of the list box. Only the insert is marshalled onto the list box's thread; the label itself is
 * built on the caller's thread.
 */
using System;
using System.Drawing;
using DSkin.Controls;
using DSkin.DirectUI;

namespace HandyProcess
{
    /// <summary>Time-stamped lines on a list box, newest first, coloured by level.</summary>
    public class ListBoxRecord
    {
        /// <summary>Level 0 normal, 1 warning, 2 error, 3 abnormal.</summary>
        private static readonly Color[] levelColors = { Color.Black, Color.DarkOrange, Color.OrangeRed, Color.Red };

        private readonly DSkinListBox listBox;

        public ListBoxRecord(DSkinListBox listBox)
        {
            this.listBox = listBox;
        }

        public void AddSubItems(string text, int level = 0)
        {
            // The level is clamped into the colour table: 7 gives index 3 (red) and -1 gives index
            // 0 (black).
            var item = new DuiLabel
            {
                Text = $"{DateTime.Now:HH:mm:ss} {text}",
                ForeColor = levelColors[Math.Max(0, Math.Min(level, levelColors.Length - 1))],
                Size = new Size(listBox.ClientSize.Width, 24)
            };
            // Keeps long text on its single 24-pixel row.
            item.StringFormat.FormatFlags |= StringFormatFlags.NoWrap;
            Action add = () => listBox.Items.Insert(0, item);
            if (listBox.InvokeRequired)
            {
                listBox.Invoke(add);
                return;
            }
            add();
        }
    }
}
