// Stand-in for the DSkin library's DirectUI elements: windowless items that a host control paints.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace DSkin.DirectUI
{
    /// <summary>
    /// A windowless element: bounds, colours, text and child elements. The control that hosts it
    /// paints it and passes mouse clicks to it.
    /// </summary>
    public class DuiBaseControl
    {
        private Point location;
        private Size size;
        private string text;
        private Color backColor;
        private Color foreColor = Color.Black;
        private Font font;
        private bool visible = true;

        public DuiBaseControl()
        {
            Controls = new DuiControlCollection(this, null);
        }

        public event EventHandler<DuiMouseEventArgs> MouseClick;

        public string Name { get; set; }
        public object Tag { get; set; }
        public int TabIndex { get; set; }
        public bool AutoSize { get; set; }
        public Cursor Cursor { get; set; }
        public ImageLayout BackgroundImageLayout { get; set; }
        public Borders Borders { get; } = new Borders();
        public BackgroundRender BackgroundRender { get; } = new BackgroundRender();
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleLeft;
        public Padding TextInnerPadding { get; set; }
        public TextRenderingHint TextRenderMode { get; set; }
        public DuiControlCollection Controls { get; }
        public DuiBaseControl Parent { get; internal set; }
        internal Control Host { get; set; }

        public Point Location { get => location; set { location = value; Invalidate(); } }
        public Size Size { get => size; set { size = value; Invalidate(); } }
        public int Width => size.Width;
        public int Height => size.Height;
        public Rectangle Bounds => new Rectangle(location, size);
        public string Text { get => text; set { text = value; Invalidate(); } }
        public Color BackColor { get => backColor; set { backColor = value; Invalidate(); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Invalidate(); } }
        public bool Visible { get => visible; set { visible = value; Invalidate(); } }

        public Font Font
        {
            get => font ?? Parent?.Font ?? Host?.Font ?? Control.DefaultFont;
            set { font = value; Invalidate(); }
        }

        /// <summary>Asks the hosting control to repaint.</summary>
        public void Invalidate()
        {
            DuiBaseControl root = this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            root.Host?.Invalidate();
        }

        internal void Place(Point point)
        {
            location = point;
        }

        protected virtual Color PaintBackColor => BackColor;
        protected virtual Color PaintForeColor => ForeColor;
        protected virtual StringFormat PaintFormat => new StringFormat();

        internal void Paint(Graphics g, Point origin)
        {
            if (!visible)
            {
                return;
            }
            var bounds = new Rectangle(origin.X + location.X, origin.Y + location.Y, size.Width, size.Height);
            if (PaintBackColor.A > 0)
            {
                using (var brush = new SolidBrush(PaintBackColor))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            PaintImage(g, bounds);
            if (!string.IsNullOrEmpty(text))
            {
                var textBounds = new Rectangle(bounds.X + TextInnerPadding.Left, bounds.Y + TextInnerPadding.Top,
                    bounds.Width - TextInnerPadding.Horizontal, bounds.Height - TextInnerPadding.Vertical);
                using (var brush = new SolidBrush(PaintForeColor))
                using (StringFormat format = PaintFormat)
                {
                    // ContentAlignment holds one bit per cell of a 3 x 3 grid, four bits a row.
                    int bit = 0;
                    for (int value = (int)TextAlign; value > 1; value >>= 1)
                    {
                        bit++;
                    }
                    format.Alignment = (StringAlignment)(bit % 4);
                    format.LineAlignment = (StringAlignment)(bit / 4);
                    g.TextRenderingHint = TextRenderMode;
                    g.DrawString(text, Font, brush, textBounds, format);
                }
            }
            foreach (DuiBaseControl child in Controls)
            {
                child.Paint(g, bounds.Location);
            }
        }

        protected virtual void PaintImage(Graphics g, Rectangle bounds)
        {
        }

        /// <summary>The deepest visible element under <paramref name="point"/> (in the parent's coordinates).</summary>
        internal DuiBaseControl HitTest(Point point)
        {
            if (!visible || !Bounds.Contains(point))
            {
                return null;
            }
            var inner = new Point(point.X - location.X, point.Y - location.Y);
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                DuiBaseControl hit = Controls[i].HitTest(inner);
                if (hit != null)
                {
                    return hit;
                }
            }
            return this;
        }

        protected internal virtual void OnMouseClick(DuiMouseEventArgs e)
        {
            MouseClick?.Invoke(this, e);
        }
    }

    /// <summary>The child elements of an element, or the items of a hosting control.</summary>
    public class DuiControlCollection : Collection<DuiBaseControl>
    {
        private readonly DuiBaseControl owner;
        private readonly Control host;

        internal DuiControlCollection(DuiBaseControl owner, Control host)
        {
            this.owner = owner;
            this.host = host;
        }

        public DuiBaseControl Find(Predicate<DuiBaseControl> match)
        {
            foreach (DuiBaseControl item in this)
            {
                if (match(item))
                {
                    return item;
                }
            }
            return null;
        }

        public void AddRange(DuiBaseControl[] items)
        {
            foreach (DuiBaseControl item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, DuiBaseControl item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
            item.Host = host;
            Changed();
        }

        protected override void SetItem(int index, DuiBaseControl item)
        {
            base.SetItem(index, item);
            item.Parent = owner;
            item.Host = host;
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            this[index].Host = null;
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            owner?.Invalidate();
            host?.Invalidate();
        }
    }

    public class DuiLabel : DuiBaseControl
    {
        public StringFormat StringFormat { get; set; } = new StringFormat();

        protected override StringFormat PaintFormat => (StringFormat)StringFormat.Clone();
    }

    public class DuiButton : DuiBaseControl
    {
        public DuiButton()
        {
            TextAlign = ContentAlignment.MiddleCenter;
        }

        public bool AdaptImage { get; set; }
        public Color BaseColor { get; set; }
        public Color ButtonBorderColor { get; set; }
        public int ButtonBorderWidth { get; set; }
        public ButtonStyles ButtonStyle { get; set; }
        public Color HoverColor { get; set; }
        public Color PressColor { get; set; }
        public int Radius { get; set; }
        public bool ShowButtonBorder { get; set; }
        public Image Image { get; set; }
        public Point ImageOffset { get; set; }
        public Size ImageSize { get; set; }

        protected override Color PaintBackColor => BaseColor.IsEmpty ? BackColor : BaseColor;
        protected virtual Image CurrentImage => Image;

        /// <summary>The image sits centred at the top, moved by <see cref="ImageOffset"/>.</summary>
        protected override void PaintImage(Graphics g, Rectangle bounds)
        {
            Image image = CurrentImage;
            if (image == null)
            {
                return;
            }
            Size imageSize = ImageSize.IsEmpty ? image.Size : ImageSize;
            g.DrawImage(image, bounds.X + (bounds.Width - imageSize.Width) / 2 + ImageOffset.X, bounds.Y + ImageOffset.Y,
                imageSize.Width, imageSize.Height);
        }
    }

    public class DuiMouseEventArgs : MouseEventArgs
    {
        public DuiMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
        }
    }

    /// <summary>A task that a grid cell template sends to its grid.</summary>
    public class AcceptTaskEventArgs : EventArgs
    {
        public AcceptTaskEventArgs(string taskName, object data)
        {
            TaskName = taskName;
            Data = data;
        }

        public string TaskName { get; }
        public object Data { get; }
    }
}
