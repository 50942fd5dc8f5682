using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>A small modal "please wait" box shown while a task runs off the UI thread.</summary>
    public class LoadingForm : Form
    {
        private LoadingForm(string text)
        {
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ShowInTaskbar = false;
            Size = new Size(360, 90);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Font = new Font("微软雅黑", 12F),
                Text = text,
                TextAlign = ContentAlignment.MiddleCenter
            });
        }

        /// <summary>Runs <paramref name="func"/> on a worker thread while the box shows; the box closes when it ends.</summary>
        public static async Task<LoadingResult> ShowDialog(Func<LoadingResult> func, string text)
        {
            using (var form = new LoadingForm(text))
            {
                Task<LoadingResult> task = Task.Run(func);
                form.Shown += async (sender, e) =>
                {
                    await Task.WhenAny(task);
                    form.Close();
                };
                form.ShowDialog();
                return await task;
            }
        }

        /// <summary>Runs <paramref name="action"/> the same way, for work with no result.</summary>
        public static Task ShowDialog(Action action, string text)
        {
            return ShowDialog(() =>
            {
                action();
                return null;
            }, text);
        }
    }
}
