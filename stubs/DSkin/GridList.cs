// Stand-in for the DSkin library's grid list: a read-only DataGridView whose rows are built from
// DataSource through the columns' DataPropertyName, and whose cells can hold DirectUI templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DSkin.DirectUI;

namespace DSkin.Controls
{
    public class DSkinGridList : DataGridView
    {
        private object dataSource;

        public DSkinGridList()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AutoGenerateColumns = false;
            BackgroundColor = Color.White;
            ReadOnly = true;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>Raised when a cell template sends a task.</summary>
        public event EventHandler<AcceptTaskEventArgs> AcceptTask;

        public DuiButton BackPageButton { get; } = new DuiButton();
        public DuiButton FirstPageButton { get; } = new DuiButton();
        public DuiButton GoPageButton { get; } = new DuiButton();
        public DuiButton LastPageButton { get; } = new DuiButton();
        public DuiButton NextPageButton { get; } = new DuiButton();
        public DSkinScrollBar HScrollBar { get; } = new DSkinScrollBar();
        public DSkinScrollBar VScrollBar { get; } = new DSkinScrollBar();
        public Borders Borders { get; } = new Borders();
        public bool EnabledOrder { get; set; }
        public object SelectedItem { get; set; }
        public int ColumnHeight { get => ColumnHeadersHeight; set => ColumnHeadersHeight = value; }
        public int RowHeight { get => RowTemplate.Height; set => RowTemplate.Height = value; }
        public Color GridLineColor { get => GridColor; set => GridColor = value; }
        public Font HeaderFont { get => ColumnHeadersDefaultCellStyle.Font; set => ColumnHeadersDefaultCellStyle.Font = value; }

        public Color DoubleItemsBackColor
        {
            get => AlternatingRowsDefaultCellStyle.BackColor;
            set => AlternatingRowsDefaultCellStyle.BackColor = value;
        }

        /// <summary>
        /// Replaces the rows with one row per item: each cell takes the item's property named by its
        /// column's DataPropertyName. With no columns, one column is made per property of the first item.
        /// </summary>
        public new object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Rows.Clear();
                if (!(value is IEnumerable items))
                {
                    return;
                }
                var rows = new List<DataGridViewRow>();
                foreach (object item in items)
                {
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                    if (Columns.Count == 0)
                    {
                        foreach (PropertyDescriptor property in properties)
                        {
                            Columns.Add(new DSkinGridListColumn { Name = property.Name, DataPropertyName = property.Name });
                        }
                    }
                    var row = new DSkinGridListRow();
                    row.CreateCells(this);
                    row.Height = RowHeight;
                    foreach (DataGridViewColumn column in Columns)
                    {
                        PropertyDescriptor property = string.IsNullOrEmpty(column.DataPropertyName)
                            ? null : properties.Find(column.DataPropertyName, false);
                        ((DataGridViewRow)row).Cells[column.Index].Value = property?.GetValue(item);
                    }
                    rows.Add(row);
                }
                if (rows.Count > 0)
                {
                    Rows.AddRange(rows.ToArray());
                }
            }
        }

        internal void OnAcceptTask(AcceptTaskEventArgs e)
        {
            AcceptTask?.Invoke(this, e);
        }

        /// <summary>A template cell's click waits here until the grid's own mouse-click handling has finished.</summary>
        private Action templateClick;

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && Rows[e.RowIndex].Cells[e.ColumnIndex] is DSkinGridListTemplateCell cell)
            {
                templateClick = () => cell.Click(e);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Action click = templateClick;
            templateClick = null;
            click?.Invoke();
        }
    }

    public class DSkinGridListColumn : DataGridViewColumn
    {
        private Type cellTemplate;

        public DSkinGridListColumn()
            : base(new DataGridViewTextBoxCell())
        {
            SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>The column's caption.</summary>
        public new string Name
        {
            get => HeaderText;
            set
            {
                HeaderText = value;
                base.Name = value;
            }
        }

        public ControlType ItemType { get; set; }

        /// <summary>A <see cref="DSkinGridListCellTemplate"/> type: each cell of the column shows one.</summary>
        public new Type CellTemplate
        {
            get => cellTemplate;
            set
            {
                cellTemplate = value;
                base.CellTemplate = value == null ? new DataGridViewTextBoxCell() : new DSkinGridListTemplateCell();
            }
        }
    }

    public class DSkinGridListRow : DataGridViewRow
    {
        public new DSkinGridListCell[] Cells => base.Cells.Cast<DataGridViewCell>().Select(x => new DSkinGridListCell(x)).ToArray();
    }

    public class DSkinGridListCell
    {
        private readonly DataGridViewCell cell;

        internal DSkinGridListCell(DataGridViewCell cell)
        {
            this.cell = cell;
        }

        public DSkinGridListRow DSkinGridListRow => cell.OwningRow as DSkinGridListRow;
        internal DSkinGridList GridList => cell.DataGridView as DSkinGridList;

        public object Value
        {
            get => cell.Value;
            set => cell.Value = value;
        }

        public Color ForeColor
        {
            get => cell.Style.ForeColor;
            set
            {
                cell.Style.ForeColor = value;
                cell.DataGridView?.InvalidateCell(cell);
            }
        }
    }

    /// <summary>The content of a template column's cell: DirectUI elements that can send tasks.</summary>
    public class DSkinGridListCellTemplate : DuiBaseControl
    {
        public DSkinGridListCell DSkinGridListCell { get; internal set; }

        /// <summary>Raises the grid's AcceptTask with this task.</summary>
        public void SendTask(string taskName, object data)
        {
            DSkinGridListCell?.GridList?.OnAcceptTask(new AcceptTaskEventArgs(taskName, data));
        }
    }

    /// <summary>A cell that paints its column's template and passes clicks to the element under the mouse.</summary>
    internal class DSkinGridListTemplateCell : DataGridViewTextBoxCell
    {
        private DSkinGridListCellTemplate template;

        private DSkinGridListCellTemplate Template
        {
            get
            {
                if (template == null && OwningColumn is DSkinGridListColumn column && column.CellTemplate != null)
                {
                    template = (DSkinGridListCellTemplate)Activator.CreateInstance(column.CellTemplate);
                    template.DSkinGridListCell = new DSkinGridListCell(this);
                }
                return template;
            }
        }

        internal void Click(DataGridViewCellMouseEventArgs e)
        {
            Template?.HitTest(e.Location)?.OnMouseClick(new DuiMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, null, null, errorText, cellStyle,
                advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            Template?.Paint(graphics, cellBounds.Location);
        }
    }
}
