using System;
using System.Drawing;
using System.Windows.Forms;
using HandyProcess;

namespace ICRSystem
{
    /// <summary>
    /// Shows an order for the operator to check: 确认 closes with OK, 取消 with Cancel.
    /// </summary>
    public class OrderCheckedForm : BaseForm
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid
        {
            Dock = DockStyle.Fill,
            HelpVisible = false,
            ToolbarVisible = false
        };

        public OrderCheckedForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 50 };
            var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Size = new Size(100, 36) };
            var confirm = new Button { Text = "确认", DialogResult = DialogResult.OK, Size = new Size(100, 36) };
            var create = new Button { Text = "新建工单", Size = new Size(100, 36) };
            create.Click += (sender, e) =>
            {
                // A batch synced from the data host and saved becomes the current order.
                using (var form = new OrderSynchrForm())
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        Order = OrderManager.OrderInfo;
                    }
                }
            };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(confirm);
            buttons.Controls.Add(create);
            Controls.Add(propertyGrid);
            Controls.Add(buttons);
            AcceptButton = confirm;
            CancelButton = cancel;
            ClientSize = new Size(480, 560);
            Font = new Font("微软雅黑", 10.5F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "工单确认";
        }

        /// <summary>The order shown; set it (e.g. to OrderManager.OrderInfo) before ShowDialog. The grid
        /// is cleared first, so the same object set again shows its current values.</summary>
        public object Order
        {
            get => propertyGrid.SelectedObject;
            set
            {
                propertyGrid.SelectedObject = null;
                propertyGrid.SelectedObject = value;
            }
        }
    }
}
