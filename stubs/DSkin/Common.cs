// Stand-in for the DSkin skin library: the settings types and enums that its controls share.
using System.Drawing;

namespace DSkin
{
    public enum ButtonStyles
    {
        Button1,
        Button2
    }

    public enum ResizeGridLocation
    {
        BottomRight,
        RightBottom
    }

    /// <summary>Border colours and widths of a skinned control (kept, not drawn).</summary>
    public class Borders
    {
        public Color AllColor { get => TopColor; set { TopColor = BottomColor = LeftColor = RightColor = value; } }
        public Color TopColor { get; set; }
        public Color BottomColor { get; set; }
        public Color LeftColor { get; set; }
        public Color RightColor { get; set; }
        public int AllWidth { get => TopWidth; set { TopWidth = BottomWidth = LeftWidth = RightWidth = value; } }
        public int TopWidth { get; set; }
        public int BottomWidth { get; set; }
        public int LeftWidth { get; set; }
        public int RightWidth { get; set; }
    }

    /// <summary>Background render settings of a skinned control (kept, not drawn).</summary>
    public class BackgroundRender
    {
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public int Radius { get; set; }
        public bool RenderBorders { get; set; }
    }
}

namespace DSkin.Common
{
    public enum RoundStyle
    {
        None,
        All
    }
}
