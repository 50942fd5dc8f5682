using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using HandyProcess;

using DSkin.Controls;
using DSkin.Forms;

namespace ICRSystem
{
    public partial class MainForm : BaseForm
    {
        /// <summary>
        /// Must run last: it resumes layout and ends initialization for all earlier controls.
        /// </summary>
        private void InitializeWindow()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            SystemButton moreButton = new SystemButton();
            SystemButton skinButton = new SystemButton();
            SystemButton logsButton = new SystemButton();

            // tsmiMoreCamera
            tsmiMoreCamera.Image = Properties.Resources.MainForm_cmsTray_Camera;
            tsmiMoreCamera.Name = "tsmiMoreCamera";
            tsmiMoreCamera.Size = new Size(124, 22);
            tsmiMoreCamera.Text = "相机设置";
            tsmiMoreCamera.Click += new EventHandler(TsmiMoreCamera_Click);

            // tsmiMoreUpdates
            tsmiMoreUpdates.Image = Properties.Resources.MainForm_cmsMore_Updates;
            tsmiMoreUpdates.Name = "tsmiMoreUpdates";
            tsmiMoreUpdates.Size = new Size(124, 22);
            tsmiMoreUpdates.Text = "检查更新";
            tsmiMoreUpdates.Click += new EventHandler(TsmiMoreUpdates_Click);

            // tsmiMoreDebug
            tsmiMoreDebug.DropDownItems.AddRange(new ToolStripItem[] { tsmiMoreShowDebugLog });
            tsmiMoreDebug.Image = Properties.Resources.MainForm_cmsTray_Debug;
            tsmiMoreDebug.Name = "tsmiMoreDebug";
            tsmiMoreDebug.Size = new Size(124, 22);
            tsmiMoreDebug.Text = "调试";

            // tsmiMoreShowDebugLog
            tsmiMoreShowDebugLog.Image = Properties.Resources.MainForm_cmsTray_Debug_Logs;
            tsmiMoreShowDebugLog.Name = "tsmiMoreShowDebugLog";
            tsmiMoreShowDebugLog.Size = new Size(133, 22);
            tsmiMoreShowDebugLog.Text = "调试日志...";
            tsmiMoreShowDebugLog.Click += new EventHandler(TsmiTrayShowDebugLog_Click);

            // tsmiMoreAbout
            tsmiMoreAbout.Image = Properties.Resources.MainForm_cmsTray_About;
            tsmiMoreAbout.Name = "tsmiMoreAbout";
            tsmiMoreAbout.Size = new Size(124, 22);
            tsmiMoreAbout.Text = "关于";
            tsmiMoreAbout.Click += new EventHandler(TsmiTrayAbout_Click);

            // dPanelColorOptions
            dPanelColorOptions.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            dPanelColorOptions.BackColor = Color.Transparent;
            dPanelColorOptions.BackgroundImage = Properties.Resources.MainForm_ColorPanel;
            dPanelColorOptions.BackgroundImageLayout = ImageLayout.None;
            dPanelColorOptions.Controls.Add(dListBoxColorOptions);
            dPanelColorOptions.Location = new Point(1141, 23);
            dPanelColorOptions.Name = "dPanelColorOptions";
            dPanelColorOptions.RightBottom = (Image)resources.GetObject("dPanelColorOptions.RightBottom");
            dPanelColorOptions.Size = new Size(180, 5);
            dPanelColorOptions.TabIndex = 5;
            dPanelColorOptions.Text = "dSkinPanel6";
            dPanelColorOptions.Visible = false;

            // dListBoxColorOptions
            dListBoxColorOptions.BackColor = Color.Transparent;
            dListBoxColorOptions.EnabledFloat = true;
            dListBoxColorOptions.Location = new Point(16, 40);
            dListBoxColorOptions.Name = "dListBoxColorOptions";
            dListBoxColorOptions.ScrollBarWidth = 12;
            dListBoxColorOptions.SelectedItemBackColor = Color.Empty;
            dListBoxColorOptions.SelectedItemForeColor = Color.Empty;
            dListBoxColorOptions.Size = new Size(152, 105);
            dListBoxColorOptions.TabIndex = 0;
            dListBoxColorOptions.Text = "dSkinListBox1";
            dListBoxColorOptions.Ulmul = true;
            dListBoxColorOptions.Value = 0D;
            dListBoxColorOptions.ItemClick += new EventHandler<ItemClickEventArgs>(DListBoxColorOptions_ItemClick);

            // MainForm
            AnimationType = (AnimationTypes)5;
            AutoScaleDimensions = new SizeF(7F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.ScrollBar;
            BackgroundImage = Properties.Resources.MainForm_BackgroundImage;
            CaptionFont = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            ClientSize = new Size(1366, 768);
            CloseBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            CloseBox.NormalColor = Color.White;
            CloseBox.Radius = 3;
            CloseBox.ToolTip = "关闭";
            Controls.Add(dPanelColorOptions);
            Controls.Add(dPanelMainPage);
            Font = new Font("宋体", 10F);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            HaloColor = Color.FromArgb(0, 64, 64);
            HaloSize = 1;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(2, 5, 2, 5);
            MaxBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            MaxBox.NormalColor = Color.White;
            MaxBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            MaxBox.Radius = 3;
            MaxBox.ToolTip = "最大化";
            MaximizeBox = true;
            MinBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            MinBox.NormalColor = Color.White;
            MinBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            MinBox.Radius = 3;
            MinBox.ToolTip = "最小化";
            MinimumSize = new Size(1024, 768);
            Name = "MainForm";
            NormalBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            NormalBox.NormalColor = Color.White;
            NormalBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            NormalBox.Radius = 3;
            NormalBox.ToolTip = "还原";
            Padding = new Padding(-3, 0, -3, -3);
            ShowShadow = true;

            moreButton.HoverBackColor = Color.FromArgb(50, 100, 100, 100);
            moreButton.Image = Properties.Resources.MainForm_MoreButton;
            moreButton.Name = "More";
            moreButton.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            moreButton.Radius = 3;
            moreButton.ToolTip = "更多";

            skinButton.HoverBackColor = Color.FromArgb(50, 100, 100, 100);
            skinButton.Image = Properties.Resources.MainForm_SkinButton;
            skinButton.Name = "Skin";
            skinButton.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            skinButton.Radius = 3;
            skinButton.ToolTip = "皮肤";

            logsButton.HoverBackColor = Color.FromArgb(50, 100, 100, 100);
            logsButton.Image = Properties.Resources.MainForm_BackButton;
            logsButton.Name = "Logs";
            logsButton.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            logsButton.Radius = 3;
            logsButton.ToolTip = "反馈";

            SystemButtons.Add(moreButton);
            SystemButtons.Add(skinButton);
            SystemButtons.Add(logsButton);
            Text = "Main Page";
            WindowState = FormWindowState.Maximized;
            SystemButtonMouseClick += new EventHandler<SystemButtonMouseClickEventArgs>(MainForm_SystemButtonMouseClick);
            FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
            Load += new EventHandler(MainForm_Load);
            Shown += new EventHandler(MainForm_Shown);
            Resize += new EventHandler(MainForm_Resize);

            dPanelMainPage.ResumeLayout(false);
            dTabControlMain.ResumeLayout(false);
            dTabPageHome.ResumeLayout(false);
            dPanelDisplay.ResumeLayout(false);
            dTabControlHome.ResumeLayout(false);
            dTabPageLiveDisplay.ResumeLayout(false);
            dSkinPanel2.ResumeLayout(false);
            ((ISupportInitialize)dGridListScannerData).EndInit();
            ((ISupportInitialize)dListBoxCounter).EndInit();
            dTabPagePrinterData.ResumeLayout(false);
            ((ISupportInitialize)dGridListPrinterData).EndInit();
            dSkinPanel4.ResumeLayout(false);
            ((ISupportInitialize)dListBoxLogs).EndInit();
            dSkinPanel1.ResumeLayout(false);
            ((ISupportInitialize)dListBoxTask).EndInit();
            dTabPageCensus.ResumeLayout(false);
            dPanelCensus.ResumeLayout(false);
            dTabControlCensus.ResumeLayout(false);
            dTabPageoperation.ResumeLayout(false);
            dPanelOperation.ResumeLayout(false);
            dTabControlOperation.ResumeLayout(false);
            dSkinTabPage4.ResumeLayout(false);
            dSkinPanel12.ResumeLayout(false);
            ((ISupportInitialize)dListBoxRecord).EndInit();
            dSkinPanel9.ResumeLayout(false);
            dSkinPanel13.ResumeLayout(false);
            dSkinPanel13.PerformLayout();
            ((ISupportInitialize)dComboBoxDeleteType.InnerListBox).EndInit();
            dSkinPanel11.ResumeLayout(false);
            dSkinPanel11.PerformLayout();
            ((ISupportInitialize)dComboBoxUpdateType.InnerListBox).EndInit();
            dSkinPanel10.ResumeLayout(false);
            dSkinPanel10.PerformLayout();
            dSkinTabPage3.ResumeLayout(false);
            dSkinPanel5.ResumeLayout(false);
            ((ISupportInitialize)dListBoxCheck).EndInit();
            dSkinPanel8.ResumeLayout(false);
            dSkinPanel8.PerformLayout();
            dSkinPanel3.ResumeLayout(false);
            dSkinPanel7.ResumeLayout(false);
            ((ISupportInitialize)dGridListCheckData).EndInit();
            dSkinPanel6.ResumeLayout(false);
            dSkinPanel6.PerformLayout();
            ((ISupportInitialize)dComboBoxCheckType.InnerListBox).EndInit();
            dTabPageQuery.ResumeLayout(false);
            dPanelQuery.ResumeLayout(false);
            dPanelQuery.PerformLayout();
            dPanelQueryList.ResumeLayout(false);
            ((ISupportInitialize)dGridListQuery).EndInit();
            dPanelQueryOptions.ResumeLayout(false);
            dPanelQueryOptions.PerformLayout();
            ((ISupportInitialize)dComboBoxQueryType.InnerListBox).EndInit();
            dTabPageManage.ResumeLayout(false);
            dPanelSetting.ResumeLayout(false);
            dTabControlManage.ResumeLayout(false);
            dTabPagePackage.ResumeLayout(false);
            ((ISupportInitialize)dGridListWorkOrder).EndInit();
            dPanelTaskList.ResumeLayout(false);
            ((ISupportInitialize)dComboBoxSelectWork.InnerListBox).EndInit();
            cmsTray.ResumeLayout(false);
            cmsMore.ResumeLayout(false);
            dPanelColorOptions.ResumeLayout(false);
            ((ISupportInitialize)dListBoxColorOptions).EndInit();
            ResumeLayout(false);
        }
    }
}
