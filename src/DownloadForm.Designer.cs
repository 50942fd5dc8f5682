namespace ICRSystem
{
    partial class DownloadForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dButtonCancel = new DSkin.Controls.DSkinButton();
            this.dButtonSave = new DSkin.Controls.DSkinButton();
            this.dComboBoxProductInfo = new DSkin.Controls.DCSkinComboBox();
            this.dLabelProductInfo = new DSkin.Controls.DSkinLabel();
            this.dLabelOrderNo = new DSkin.Controls.DSkinLabel();
            this.dPanelForm = new DSkin.Controls.DSkinPanel();
            this.dPanelMain = new DSkin.Controls.DSkinPanel();
            this.dComboBoxOrderNo = new DSkin.Controls.DCSkinComboBox();
            this.dPanelForm.SuspendLayout();
            this.dPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // dButtonCancel
            // 
            this.dButtonCancel.AdaptImage = true;
            this.dButtonCancel.BaseColor = System.Drawing.Color.FromArgb(254, 86, 35);
            this.dButtonCancel.ButtonBorderColor = System.Drawing.Color.FromArgb(254, 86, 35);
            this.dButtonCancel.ButtonBorderWidth = 1;
            this.dButtonCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonCancel.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dButtonCancel.ForeColor = System.Drawing.Color.White;
            this.dButtonCancel.HoverColor = System.Drawing.Color.Empty;
            this.dButtonCancel.HoverImage = null;
            this.dButtonCancel.Location = new System.Drawing.Point(473, 136);
            this.dButtonCancel.Name = "dButtonCancel";
            this.dButtonCancel.NormalImage = null;
            this.dButtonCancel.PressColor = System.Drawing.Color.Empty;
            this.dButtonCancel.PressedImage = null;
            this.dButtonCancel.Radius = 5;
            this.dButtonCancel.ShowButtonBorder = true;
            this.dButtonCancel.Size = new System.Drawing.Size(100, 40);
            this.dButtonCancel.TabIndex = 21;
            this.dButtonCancel.Text = "取消";
            this.dButtonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonCancel.TextPadding = 0;
            this.dButtonCancel.Click += new System.EventHandler(this.DButtonCancel_Click);
            // 
            // dButtonSave
            // 
            this.dButtonSave.AdaptImage = true;
            this.dButtonSave.BaseColor = System.Drawing.Color.FromArgb(35, 159, 253);
            this.dButtonSave.ButtonBorderColor = System.Drawing.Color.FromArgb(35, 159, 253);
            this.dButtonSave.ButtonBorderWidth = 1;
            this.dButtonSave.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonSave.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dButtonSave.ForeColor = System.Drawing.Color.White;
            this.dButtonSave.HoverColor = System.Drawing.Color.Empty;
            this.dButtonSave.HoverImage = null;
            this.dButtonSave.Location = new System.Drawing.Point(355, 136);
            this.dButtonSave.Name = "dButtonSave";
            this.dButtonSave.NormalImage = null;
            this.dButtonSave.PressColor = System.Drawing.Color.Empty;
            this.dButtonSave.PressedImage = null;
            this.dButtonSave.Radius = 5;
            this.dButtonSave.ShowButtonBorder = true;
            this.dButtonSave.Size = new System.Drawing.Size(100, 40);
            this.dButtonSave.TabIndex = 22;
            this.dButtonSave.Text = "确定";
            this.dButtonSave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonSave.TextPadding = 0;
            this.dButtonSave.Click += new System.EventHandler(this.DButtonSave_Click);
            // 
            // dComboBoxProductInfo
            // 
            this.dComboBoxProductInfo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.dComboBoxProductInfo.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dComboBoxProductInfo.FormattingEnabled = true;
            this.dComboBoxProductInfo.Location = new System.Drawing.Point(94, 64);
            this.dComboBoxProductInfo.Name = "dComboBoxProductInfo";
            this.dComboBoxProductInfo.Size = new System.Drawing.Size(476, 34);
            this.dComboBoxProductInfo.TabIndex = 3;
            this.dComboBoxProductInfo.WaterText = "";
            // 
            // dLabelProductInfo
            // 
            this.dLabelProductInfo.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelProductInfo.Location = new System.Drawing.Point(5, 69);
            this.dLabelProductInfo.Name = "dLabelProductInfo";
            this.dLabelProductInfo.Size = new System.Drawing.Size(88, 24);
            this.dLabelProductInfo.TabIndex = 19;
            this.dLabelProductInfo.Text = "产品信息：";
            // 
            // dLabelOrderNo
            // 
            this.dLabelOrderNo.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelOrderNo.Location = new System.Drawing.Point(5, 19);
            this.dLabelOrderNo.Name = "dLabelOrderNo";
            this.dLabelOrderNo.Size = new System.Drawing.Size(88, 24);
            this.dLabelOrderNo.TabIndex = 19;
            this.dLabelOrderNo.Text = "工单编号：";
            // 
            // dPanelForm
            // 
            this.dPanelForm.BackColor = System.Drawing.Color.Transparent;
            this.dPanelForm.Controls.Add(this.dComboBoxOrderNo);
            this.dPanelForm.Controls.Add(this.dComboBoxProductInfo);
            this.dPanelForm.Controls.Add(this.dLabelProductInfo);
            this.dPanelForm.Controls.Add(this.dLabelOrderNo);
            this.dPanelForm.Location = new System.Drawing.Point(3, 3);
            this.dPanelForm.Name = "dPanelForm";
            this.dPanelForm.RightBottom = null;
            this.dPanelForm.Size = new System.Drawing.Size(586, 118);
            this.dPanelForm.TabIndex = 0;
            this.dPanelForm.Text = "dSkinPanel1";
            // 
            // dPanelMain
            // 
            this.dPanelMain.BackColor = System.Drawing.Color.FromArgb(180, 255, 255, 255);
            this.dPanelMain.Controls.Add(this.dButtonCancel);
            this.dPanelMain.Controls.Add(this.dButtonSave);
            this.dPanelMain.Controls.Add(this.dPanelForm);
            this.dPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanelMain.Location = new System.Drawing.Point(4, 34);
            this.dPanelMain.Name = "dPanelMain";
            this.dPanelMain.RightBottom = null;
            this.dPanelMain.Size = new System.Drawing.Size(584, 188);
            this.dPanelMain.TabIndex = 22;
            this.dPanelMain.Text = "dSkinPanel1";
            // 
            // dComboBoxOrderNo
            // 
            this.dComboBoxOrderNo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.dComboBoxOrderNo.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dComboBoxOrderNo.FormattingEnabled = true;
            this.dComboBoxOrderNo.Location = new System.Drawing.Point(94, 13);
            this.dComboBoxOrderNo.Name = "dComboBoxOrderNo";
            this.dComboBoxOrderNo.Size = new System.Drawing.Size(476, 34);
            this.dComboBoxOrderNo.TabIndex = 20;
            this.dComboBoxOrderNo.WaterText = "";
            // 
            // DownloadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CaptionCenter = true;
            this.ClientSize = new System.Drawing.Size(592, 226);
            this.CloseBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.CloseBox.NormalColor = System.Drawing.Color.White;
            this.CloseBox.Radius = 3;
            this.CloseBox.ToolTip = "关闭";
            this.Controls.Add(this.dPanelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IsLayeredWindowForm = false;
            this.MaxBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.MaxBox.NormalColor = System.Drawing.Color.White;
            this.MaxBox.PressBackColor = System.Drawing.Color.FromArgb(80, 10, 0, 0);
            this.MaxBox.Radius = 3;
            this.MaxBox.ToolTip = "最大化";
            this.MinBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.MinBox.NormalColor = System.Drawing.Color.White;
            this.MinBox.PressBackColor = System.Drawing.Color.FromArgb(80, 10, 0, 0);
            this.MinBox.Radius = 3;
            this.MinBox.ToolTip = "最小化";
            this.MinimizeBox = false;
            this.Name = "DownloadForm";
            this.NormalBox.HoverBackColor = System.Drawing.Color.FromArgb(20, 5, 0, 0);
            this.NormalBox.NormalColor = System.Drawing.Color.White;
            this.NormalBox.PressBackColor = System.Drawing.Color.FromArgb(80, 10, 0, 0);
            this.NormalBox.Radius = 3;
            this.NormalBox.ToolTip = "还原";
            this.ShowInTaskbar = false;
            this.Text = "下载工单信息";
            this.Load += new System.EventHandler(this.DownloadForm_Load);
            this.dPanelForm.ResumeLayout(false);
            this.dPanelForm.PerformLayout();
            this.dPanelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DSkin.Controls.DSkinButton dButtonCancel;
        private DSkin.Controls.DSkinButton dButtonSave;
        private DSkin.Controls.DCSkinComboBox dComboBoxProductInfo;
        private DSkin.Controls.DSkinLabel dLabelProductInfo;
        private DSkin.Controls.DSkinLabel dLabelOrderNo;
        private DSkin.Controls.DSkinPanel dPanelForm;
        private DSkin.Controls.DSkinPanel dPanelMain;
        private DSkin.Controls.DCSkinComboBox dComboBoxOrderNo;
    }
}
