/*
 * Grid-list cell template with four row actions, 传中端, 上传后台, 编辑 and 删除, each sending a task name
 * (Transfer, Upload, Edit or Delete) along with the value in the first cell of the row that holds
 * the template.
 */
using System.Drawing;
using DSkin;
using DSkin.Controls;
using DSkin.DirectUI;

namespace ICRSystem
{
    public class GridListWorkOrderTransfer : DSkinGridListCellTemplate
    {
        public GridListWorkOrderTransfer()
        {
            // Buttons are 75 wide at x 5, 85, 165 and 245, leaving 5-pixel gaps and ending at 320
            // inside the 325-wide cell.
            DuiButton btnTransfer = this.CreateButton("传中端", Color.FromArgb(35, 159, 253), 5);
            btnTransfer.MouseClick += (object sender, DuiMouseEventArgs args) =>
            {
                this.SendTask("Transfer", GetOrderSN());
            };

            DuiButton btnUpload = this.CreateButton("上传后台", Color.FromArgb(138, 92, 246), 85);
            btnUpload.MouseClick += (object sender, DuiMouseEventArgs args) =>
            {
                this.SendTask("Upload", GetOrderSN());
            };

            DuiButton btnEdit = this.CreateButton("编辑", Color.FromArgb(0, 159, 105), 165);
            btnEdit.MouseClick += (object sender, DuiMouseEventArgs args) =>
            {
                this.SendTask("Edit", GetOrderSN());
            };

            DuiButton btnDelete = this.CreateButton("删除", Color.FromArgb(254, 86, 35), 245);
            btnDelete.MouseClick += (object sender, DuiMouseEventArgs args) =>
            {
                this.SendTask("Delete", GetOrderSN());
            };
            
            Controls.Add(btnTransfer);
            Controls.Add(btnUpload);
            Controls.Add(btnEdit);
            Controls.Add(btnDelete);
            // At y 7 with height 26, the buttons sit centred in the 40-pixel height.
            Size = new Size(325, 40);
        }

        private DuiButton CreateButton(string text, Color color, int x)
        {
            return new DuiButton
            {
                BaseColor = color,
                ButtonStyle = ButtonStyles.Button1,
                Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel),
                HoverColor = Color.Empty,
                Location = new Point(x, 7),
                PressColor = Color.Empty,
                Size = new Size(75, 26),
                Text = text,
                TextAlign = ContentAlignment.MiddleCenter
            };
        }

        /// <summary>
        /// Read at click time, so each button reports the row it is in when pressed, not when the
        /// template was built.
        /// </summary>
        private object GetOrderSN()
        {
            return this.DSkinGridListCell.DSkinGridListRow.Cells[0].Value;
        }
    }
}
