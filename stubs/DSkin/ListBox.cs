// Stand-in for the DSkin library's list box and tab bar: controls that stack DirectUI items.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DSkin.Common;
using DSkin.DirectUI;

namespace DSkin.Controls
{
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(DuiBaseControl item)
        {
            Item = item;
        }

        public DuiBaseControl Item { get; }
    }

    /// <summary>Shows its items one under the other, in their own sizes, and scrolls.</summary>
    public class DSkinListBox : ScrollableControl, ISupportInitialize
    {
        public DSkinListBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Items = new DuiControlCollection(null, this);
            AutoScroll = true;
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public DuiControlCollection Items { get; }
        public Borders Borders { get; } = new Borders();
        public bool EnabledFloat { get; set; }
        public int ScrollBarWidth { get; set; }
        public Color SelectedItemBackColor { get; set; }
        public Color SelectedItemForeColor { get; set; }
        public bool Ulmul { get; set; }
        public double Value { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            LayoutItems();
            foreach (DuiBaseControl item in Items)
            {
                item.Paint(e.Graphics, AutoScrollPosition);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            LayoutItems();
            var point = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
            DuiBaseControl item = Items.LastOrDefault(x => x.HitTest(point) != null);
            if (item != null)
            {
                item.HitTest(point).OnMouseClick(new DuiMouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
                OnItemClick(new ItemClickEventArgs(item));
            }
        }

        protected virtual void OnItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
        }

        /// <summary>Stacks the visible items from the top and sizes the scroll area to them.</summary>
        private void LayoutItems()
        {
            int height = 0;
            int width = 0;
            foreach (DuiBaseControl item in Items.Where(x => x.Visible))
            {
                item.Place(new Point(0, height));
                height += item.Height;
                width = Math.Max(width, item.Width);
            }
            var size = new Size(width, height);
            if (AutoScrollMinSize != size)
            {
                AutoScrollMinSize = size;
            }
        }
    }

    /// <summary>A list of tab items; clicking one shows its page in <see cref="TabControl"/>.</summary>
    public class DSkinTabBar : DSkinListBox
    {
        private TabControl tabControl;

        public bool EnabledLayoutContent { get; set; }
        public Orientation Orientation { get; set; }

        public TabControl TabControl
        {
            get => tabControl;
            set
            {
                tabControl = value;
                tabControl.SelectedIndexChanged += (sender, e) => Invalidate();
            }
        }

        protected override void OnItemClick(ItemClickEventArgs e)
        {
            if (e.Item is DSkinTabItem item && item.TabPage != null && TabControl != null)
            {
                TabControl.SelectedTab = item.TabPage;
            }
            base.OnItemClick(e);
        }
    }

    /// <summary>An item of a <see cref="DSkinTabBar"/>, drawn as selected while its page shows.</summary>
    public class DSkinTabItem : DuiButton
    {
        public Color EffectColor { get; set; }
        public Color NormaledBackColor { get; set; }
        public Color NormaledForeColor { get; set; }
        public Image NormaledImage { get; set; }
        public RoundStyle RoundStyle { get; set; }
        public Color SelectedBackColor { get; set; }
        public Color SelectedForeColor { get; set; }
        public Image SelectedImage { get; set; }
        public bool ShowBorder { get; set; }
        public TabPage TabPage { get; set; }

        private bool Selected => TabPage != null && (Host as DSkinTabBar)?.TabControl?.SelectedTab == TabPage;

        protected override Color PaintBackColor => Selected ? SelectedBackColor : NormaledBackColor;
        protected override Color PaintForeColor => Selected ? SelectedForeColor : NormaledForeColor;
        protected override Image CurrentImage => Selected ? SelectedImage : NormaledImage;
    }
}
