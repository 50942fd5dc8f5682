/*
 * Splits the panel's client area into equal slices, one per child control except scroll bars,
 * stacked top to bottom when Vertical is set and side by side otherwise.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DSkin.Controls;

namespace ICRSystem
{
    /// <summary>
    /// 双盘详情等分面板
    /// </summary>
    internal sealed class DualSplitPanel : DSkinPanel
    {
        /// <summary>
        /// 获取或设置布局方向
        /// </summary>
        public Boolean Vertical { get; set; }

        /// <summary>
        /// 重新计算布局
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            var controls = Controls.Cast<Control>().Where(x => !(x is DSkinScrollBar)).ToArray();
            if (controls.Length == 0) return;
            var length = Vertical ? ClientSize.Height : ClientSize.Width;
            for (var i = 0; i < controls.Length; i++)
            {
                // Integer division makes slices tile exactly: width 100 with three controls gives
                // edges 0, 33, 66, 100, so widths 33, 33, 34.
                var start = length * i / controls.Length;
                var end = length * (i + 1) / controls.Length;
                var bounds = Vertical ? new Rectangle(0, start, ClientSize.Width, end - start) : new Rectangle(start, 0, end - start, ClientSize.Height);
                // Assigning only on change avoids needless resizes.
                if (controls[i].Bounds != bounds)
                    controls[i].Bounds = bounds;
            }
        }
    }
}
