using System.Drawing;
using DSkin;
using DSkin.Controls;
using DSkin.DirectUI;

namespace ICRSystem
{
    /// <summary>
    /// The package grid's operation cell: its buttons send the tasks Delete and Export with the cell's
    /// own value.
    /// </summary>
    public class GridListDeleteExport : DSkinGridListCellTemplate
    {
        public GridListDeleteExport()
        {
            // Two 44 px buttons at x = 4 and 52 fit the 100 px operation column.
            DuiButton btnDelete = this.CreateButton("删除", Color.FromArgb(254, 86, 35), 4);
            btnDelete.MouseClick += (object sender, DuiMouseEventArgs args) =>
            {
                this.SendTask("Delete", GetPackage());
            };

            DuiButton btnExport = this.CreateButton("导出", Color.FromArgb(35, 159, 253), 52);
            btnExport.MouseClick += (object sender, DuiMouseEventArgs args) =>
            {
                this.SendTask("Export", GetPackage());
            };

            Controls.Add(btnDelete);
            Controls.Add(btnExport);
            Size = new Size(100, 40);
        }

        private DuiButton CreateButton(string text, Color color, int x)
        {
            return new DuiButton
            {
                BaseColor = color,
                ButtonStyle = ButtonStyles.Button1,
                Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel),
                ForeColor = Color.White,
                HoverColor = Color.Empty,
                Location = new Point(x, 7),
                PressColor = Color.Empty,
                Size = new Size(44, 26),
                Text = text,
                TextAlign = ContentAlignment.MiddleCenter
            };
        }

        /// <summary>
        /// The operation column of the package grid holds the package key (the work order's OrderSN).
        /// </summary>
        private object GetPackage()
        {
            return this.DSkinGridListCell.Value;
        }
    }
}
