/*
 * Checks the DSkin grid list's operation cell by building a grid the way the package page does and
 * clicking into that cell through the grid's own mouse handling; ClickCell is also used by
 * MainFormTests to press row buttons.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DSkin.Controls;
using DSkin.DirectUI;
using Xunit;

namespace ICRSystem.Tests
{
    public class GridListTests
    {
        /// <summary>Clicks at (x, y) inside the cell through the grid's own mouse-click handling.</summary>
        internal static void ClickCell(DataGridView grid, int column, int row, int x, int y)
        {
            // The cell rectangle is in grid coordinates, so x and y are offsets from its top-left
            // corner.
            Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            // OnMouseClick is protected on Control, hence reflection; calling it runs the grid's
            // click handling as a real click would.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + x, cell.Y + y, 0) });
        }

        /// <summary>The package list as MainForm.PackagePage.cs builds it: anonymous rows bound by DataPropertyName.</summary>
        [Fact]
        public void PackageRowExportButtonSendsThePackageKey()
        {
            var grid = new DSkinGridList { Size = new Size(700, 200) };
            grid.Columns.Add(new DSkinGridListColumn { Name = "码包编号", DataPropertyName = "OrderNo", Width = 300 });
            grid.Columns.Add(new DSkinGridListColumn { Name = "条码数量", DataPropertyName = "TotalQuantity", Width = 200 });
            // The operation column is 100 wide and uses GridListDeleteExport; its cell value is
            // the key the button sends.
            grid.Columns.Add(new DSkinGridListColumn { Name = "操作", DataPropertyName = "Operation", Width = 100, CellTemplate = typeof(GridListDeleteExport) });
            grid.DataSource = new List<object> { new { OrderNo = "P001", TotalQuantity = 500L, Operation = "K001" }, new { OrderNo = "P002", TotalQuantity = 20L, Operation = "K002" } };
            AcceptTaskEventArgs task = null;
            grid.AcceptTask += (sender, e) => task = e;

            // x 70 of the cell's 100 falls on the export part of row 1; MainFormTests clicks at x
            // 20 to delete.
            ClickCell(grid, 2, 1, 70, 20);

            // The long count stays a long in the bound cell.
            Assert.Equal(500L, grid.Rows[0].Cells[1].Value);
            Assert.Equal("Export", task.TaskName);
            // The task carries the row's Operation value, K002, not its displayed package number.
            Assert.Equal("K002", task.Data);
        }
    }
}
