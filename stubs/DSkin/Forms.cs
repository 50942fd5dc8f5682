// Stand-in for the DSkin library's skinned form: a standard form that keeps the skin settings and
// shows its extra title-bar buttons as plain buttons in a strip along the top.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DSkin.Forms
{
    public enum AnimationTypes
    {
        None
    }

    /// <summary>A title-bar button: the extra ones in SystemButtons, and the settings of the caption boxes.</summary>
    public class SystemButton
    {
        public string Name { get; set; }
        public Image Image { get; set; }
        public Color HoverBackColor { get; set; }
        public Color NormalColor { get; set; }
        public Color PressBackColor { get; set; }
        public int Radius { get; set; }
        public string ToolTip { get; set; }

        /// <summary>Where the button shows, in the form's client coordinates.</summary>
        public Rectangle Bounds { get; internal set; }
    }

    public class SystemButtonMouseClickEventArgs : MouseEventArgs
    {
        public SystemButtonMouseClickEventArgs(SystemButton systemButton)
            : base(MouseButtons.Left, 1, 0, 0, 0)
        {
            SystemButton = systemButton;
        }

        public SystemButton SystemButton { get; }
    }

    public class DSkinForm : Form
    {
        public event EventHandler<SystemButtonMouseClickEventArgs> SystemButtonMouseClick;

        public AnimationTypes AnimationType { get; set; }
        public bool CaptionCenter { get; set; }
        public Font CaptionFont { get; set; }
        public Color HaloColor { get; set; }
        public int HaloSize { get; set; }
        public bool IsLayeredWindowForm { get; set; }
        public bool ShowShadow { get; set; }
        /// <summary>Kept as a plain setting, so forms keep their designed sizes whatever the fallback font.</summary>
        public new AutoScaleMode AutoScaleMode { get; set; }
        public SystemButton CloseBox { get; } = new SystemButton();
        public SystemButton MaxBox { get; } = new SystemButton();
        public SystemButton MinBox { get; } = new SystemButton();
        public SystemButton NormalBox { get; } = new SystemButton();
        public Collection<SystemButton> SystemButtons { get; } = new Collection<SystemButton>();

        /// <summary>Adds the strip of system buttons last, so that it docks before the form's own controls.</summary>
        protected override void OnLoad(EventArgs e)
        {
            if (SystemButtons.Count > 0)
            {
                var strip = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30, FlowDirection = FlowDirection.RightToLeft };
                foreach (SystemButton systemButton in SystemButtons)
                {
                    var button = new Button { Text = systemButton.ToolTip, AutoSize = true, FlatStyle = FlatStyle.Flat };
                    button.Click += (sender, args) =>
                    {
                        systemButton.Bounds = RectangleToClient(button.RectangleToScreen(button.ClientRectangle));
                        OnSystemButtonMouseClick(new SystemButtonMouseClickEventArgs(systemButton));
                    };
                    strip.Controls.Add(button);
                }
                Controls.Add(strip);
            }
            base.OnLoad(e);
        }

        protected virtual void OnSystemButtonMouseClick(SystemButtonMouseClickEventArgs e)
        {
            SystemButtonMouseClick?.Invoke(this, e);
        }
    }
}
