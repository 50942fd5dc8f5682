// Stand-in for the DSkin library's skinned controls: the standard WinForms controls with the skin
// settings kept as plain properties.
using System.Drawing;
using System.Windows.Forms;

namespace DSkin.Controls
{
    public enum ePageImagePosition
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum ControlType
    {
        Text,
        Label,
        Button
    }

    public class DSkinButton : Button
    {
        private Color baseColor;

        public bool AdaptImage { get; set; }
        public Color ButtonBorderColor { get; set; }
        public int ButtonBorderWidth { get; set; }
        public Color HoverColor { get; set; }
        public Image HoverImage { get; set; }
        public Point ImageOffset { get; set; }
        public Size ImageSize { get; set; }
        public Image NormalImage { get; set; }
        public Color PressColor { get; set; }
        public Image PressedImage { get; set; }
        public int Radius { get; set; }
        public bool ShowButtonBorder { get; set; }
        public int TextPadding { get; set; }
        public Padding TextInnerPadding { get => Padding; set => Padding = value; }

        /// <summary>The button's colour; an opaque one becomes the back colour.</summary>
        public Color BaseColor
        {
            get => baseColor;
            set
            {
                baseColor = value;
                if (value.A == 255)
                {
                    BackColor = value;
                }
            }
        }
    }

    public class DSkinLabel : Label
    {
        public Padding TextInnerPadding { get => Padding; set => Padding = value; }
    }

    public class DSkinTextBox : TextBox
    {
        public bool BitmapCache { get; set; }
        public Borders Borders { get; } = new Borders();
        public Color FocusedBorderColor { get; set; }
        public DSkinScrollBar InnerScrollBar { get; } = new DSkinScrollBar();
        public Color TransparencyKey { get; set; }
        public Font WaterFont { get; set; }
        public string WaterText { get; set; }
        public Point WaterTextOffset { get; set; }
    }

    /// <summary>A drop-down list: the operator picks one of the items and cannot type.</summary>
    public class DSkinComboBox : ComboBox
    {
        public DSkinComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public bool AutoDrawSelecedItem { get; set; }
        public int ButtonBorderWidth { get; set; }
        public DialogResult DialogResult { get; set; }
        public Color HoverColor { get; set; }
        public Image HoverImage { get; set; }
        public DSkinListBox InnerListBox { get; } = new DSkinListBox();
        public bool IsDrawText { get; set; }
        public Color ItemHoverBackColor { get; set; }
        public Image NormalImage { get; set; }
        public int PaddingLeft { get; set; }
        public Color PressColor { get; set; }
        public Image PressedImage { get; set; }
        public int Radius { get; set; }
        public bool ShowArrow { get; set; }
        public bool ShowButtonBorder { get; set; }
        public ContentAlignment TextAlign { get; set; }
        public int TextPadding { get; set; }
        public DSkinToolStripDropDown ToolStripDropDown { get; } = new DSkinToolStripDropDown();
    }

    /// <summary>Drop-down settings of a <see cref="DSkinComboBox"/> (kept, not drawn).</summary>
    public class DSkinToolStripDropDown
    {
        public Color BorderColor { get; set; }
        public ToolStripLayoutStyle LayoutStyle { get; set; }
        public Size MinimumSize { get; set; }
        public string Name { get; set; }
        public Padding Padding { get; set; }
        public bool Resizable { get; set; }
        public Color ResizeGridColor { get; set; }
        public Size ResizeGridSize { get; set; }
        public Size Size { get; set; }
        public ResizeGridLocation WhereIsResizeGrid { get; set; }
    }

    /// <summary>A combo box that draws its own items as plain text.</summary>
    public class DCSkinComboBox : ComboBox
    {
        public string WaterText { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class DSkinPanel : Panel
    {
        public bool BitmapCache { get; set; }
        public Borders Borders { get; } = new Borders();
        public BackgroundRender DuiBackgroundRender { get; } = new BackgroundRender();
        public Image RightBottom { get; set; }
    }

    /// <summary>Scroll bar settings of a skinned control (kept, not drawn).</summary>
    public class DSkinScrollBar : Control
    {
        public bool BitmapCache { get; set; }
        public bool DesignModeCanMove { get; set; }
        public bool DesignModeCanResize { get; set; }
        public bool DesignModeCanSelect { get; set; }
        public bool Fillet { get; set; }
        public bool KeyChangeValue { get; set; }
        public int LargeChange { get; set; }
        public int Maximum { get; set; }
        public Orientation Orientation { get; set; }
        public Padding ScrollBarPartitionWidth { get; set; }
        public int SmallChange { get; set; }
    }

    public class DSkinNumericUpDown : NumericUpDown
    {
        public bool BitmapCache { get; set; }
        public Borders Borders { get; } = new Borders();
        public Image RightBottom { get; set; }
    }

    public class DSkinDateTimePicker : DateTimePicker
    {
    }

    public class DSkinTabControl : TabControl
    {
        public bool BitmapCache { get; set; }
        public Borders Borders { get; } = new Borders();
        public Color[] HoverBackColors { get; set; }
        public Image ItemBackgroundImage { get; set; }
        public Image ItemBackgroundImageHover { get; set; }
        public Image ItemBackgroundImageSelected { get; set; }
        public Color[] NormalBackColors { get; set; }
        public ePageImagePosition PageImagePosition { get; set; }
        public Color[] SelectedBackColors { get; set; }
        public Color SelectedBottomLineColor { get; set; }
        public uint SelectedBottomLineHeight { get; set; }
        public Color UpdownBtnArrowNormalColor { get; set; }
        public Color UpdownBtnArrowPressColor { get; set; }
        public Color UpdownBtnBackColor { get; set; }
        public Color UpdownBtnBorderColor { get; set; }
    }

    public class DSkinTabPage : TabPage
    {
        public Image TabItemImage { get; set; }
    }
}
