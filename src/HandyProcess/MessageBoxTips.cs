/*
 * Thin wrappers over MessageBox.Show that either fix the caption and icon for plain tips or map a
 * button index to a default button.
 */
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>Message boxes for the operator.</summary>
    public static class MessageBoxTips
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>As above; <paramref name="defaultButton"/> 0, 1 or 2 picks the default button, -1 keeps the first.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, int defaultButton)
        {
            // Shifting left by 8 gives the enum values: 1 becomes 256 (Button2) and 2 becomes 512
            // (Button3), while zero or below keeps Button1.
            return MessageBox.Show(text, caption, buttons, icon,
                defaultButton > 0 ? (MessageBoxDefaultButton)(defaultButton << 8) : MessageBoxDefaultButton.Button1);
        }

        public static void ShowTips(string text)
        {
            MessageBox.Show(text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
