using System;
using System.Windows.Forms;
using HandyProcess;

namespace ICRSystem
{
    /// <summary>
    /// Handlers that the designer wires and that the line's work fills.
    /// </summary>
    public partial class MainForm : BaseForm
    {
        /// <summary>运行/停止系统</summary>
        private void DButtonSwitch_Click(object sender, EventArgs e)
        {
        }

        /// <summary>复位报警</summary>
        private void DButtonCheck_Click(object sender, EventArgs e)
        {
        }

        /// <summary>补印</summary>
        private void DButtonReprint_Click(object sender, EventArgs e)
        {
        }

        private void DTextBoxReprint_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void DTextBoxUpdateOldCode_DoubleClick(object sender, EventArgs e)
        {
        }

        private void DTextBoxUpdateNewCode_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void DTextBoxDeleteCode_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>软件设置</summary>
        private void TsmiTraySettings_Click(object sender, EventArgs e)
        {
        }

        /// <summary>软件参数</summary>
        private void TsmiMoreParameter_Click(object sender, EventArgs e)
        {
        }

        /// <summary>信息管理</summary>
        private void TsmiMoreMasterData_Click(object sender, EventArgs e)
        {
        }

        /// <summary>相机设置</summary>
        private void TsmiMoreCamera_Click(object sender, EventArgs e)
        {
        }

        /// <summary>检查更新</summary>
        private void TsmiMoreUpdates_Click(object sender, EventArgs e)
        {
        }

        /// <summary>调试日志</summary>
        private void TsmiTrayShowDebugLog_Click(object sender, EventArgs e)
        {
        }

        /// <summary>关于</summary>
        private void TsmiTrayAbout_Click(object sender, EventArgs e)
        {
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Releases what the line opened; Dispose calls it.
        /// </summary>
        private void DisposeMethod()
        {
        }
    }
}
