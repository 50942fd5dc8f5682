using System.Windows.Forms;
using DSkin.Controls;
using System.Drawing;
using HandyModule;

namespace ICRSystem
{
    public partial class MainForm : HandyProcess.BaseForm
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// The rest of the work order panel, the census page, and the operation page with its
        /// exception handling tab and the start of its check tab.
        /// </summary>
        private void InitializeOperationPage()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.dButtonCheck.Location = new System.Drawing.Point(458, 175);
            this.dButtonCheck.Name = "dButtonCheck";
            this.dButtonCheck.NormalImage = null;
            this.dButtonCheck.PressColor = System.Drawing.Color.Empty;
            this.dButtonCheck.PressedImage = null;
            this.dButtonCheck.Radius = 15;
            this.dButtonCheck.ShowButtonBorder = true;
            this.dButtonCheck.Size = new System.Drawing.Size(160, 80);
            this.dButtonCheck.TabIndex = 28;
            this.dButtonCheck.Text = "复位报警";
            this.dButtonCheck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonCheck.TextInnerPadding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.dButtonCheck.TextPadding = 0;
            this.dButtonCheck.Click += new System.EventHandler(this.DButtonCheck_Click);

            this.dButtonSwitch.AdaptImage = true;
            this.dButtonSwitch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dButtonSwitch.BaseColor = System.Drawing.Color.FromArgb(0, 159, 105);
            this.dButtonSwitch.ButtonBorderColor = System.Drawing.Color.FromArgb(0, 159, 105);
            this.dButtonSwitch.ButtonBorderWidth = 1;
            this.dButtonSwitch.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonSwitch.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dButtonSwitch.ForeColor = System.Drawing.Color.White;
            this.dButtonSwitch.HoverColor = System.Drawing.Color.Empty;
            this.dButtonSwitch.HoverImage = null;
            this.dButtonSwitch.Image = global::ICRSystem.Properties.Resources.MainForm_StartIcon;
            this.dButtonSwitch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dButtonSwitch.ImageOffset = new System.Drawing.Point(20, 0);
            this.dButtonSwitch.ImageSize = new System.Drawing.Size(20, 20);
            this.dButtonSwitch.Location = new System.Drawing.Point(458, 70);
            this.dButtonSwitch.Name = "dButtonSwitch";
            this.dButtonSwitch.NormalImage = null;
            this.dButtonSwitch.PressColor = System.Drawing.Color.Empty;
            this.dButtonSwitch.PressedImage = null;
            this.dButtonSwitch.Radius = 15;
            this.dButtonSwitch.ShowButtonBorder = true;
            this.dButtonSwitch.Size = new System.Drawing.Size(160, 80);
            this.dButtonSwitch.TabIndex = 27;
            this.dButtonSwitch.Tag = "1";
            this.dButtonSwitch.Text = "运行系统";
            this.dButtonSwitch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonSwitch.TextInnerPadding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.dButtonSwitch.TextPadding = 0;
            this.dButtonSwitch.Click += new System.EventHandler(this.DButtonSwitch_Click);

            this.dListBoxTask.BackColor = System.Drawing.Color.Transparent;
            this.dListBoxTask.Borders.RightColor = System.Drawing.Color.Gray;
            this.dListBoxTask.Dock = System.Windows.Forms.DockStyle.Left;
            this.dListBoxTask.Location = new System.Drawing.Point(1, 41);
            this.dListBoxTask.Name = "dListBoxTask";
            this.dListBoxTask.ScrollBarWidth = 12;
            this.dListBoxTask.SelectedItemBackColor = System.Drawing.Color.Empty;
            this.dListBoxTask.SelectedItemForeColor = System.Drawing.Color.Empty;
            this.dListBoxTask.Size = new System.Drawing.Size(438, 243);
            this.dListBoxTask.TabIndex = 26;
            this.dListBoxTask.Text = "dSkinListBox1";
            this.dListBoxTask.Value = 0D;

            // 
            // dSkinLabel1
            //
            this.dSkinLabel1.AutoSize = false;
            this.dSkinLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dSkinLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinLabel1.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dSkinLabel1.Location = new System.Drawing.Point(1, 1);
            this.dSkinLabel1.Name = "dSkinLabel1";
            this.dSkinLabel1.Size = new System.Drawing.Size(636, 40);
            this.dSkinLabel1.TabIndex = 25;
            this.dSkinLabel1.Text = "工单信息";
            this.dSkinLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dSkinLabel1.TextInnerPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);

            // 
            // dTabPageCensus
            //
            this.dTabPageCensus.BackColor = System.Drawing.Color.Transparent;
            this.dTabPageCensus.Controls.Add(this.dPanelCensus);
            this.dTabPageCensus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabPageCensus.Location = new System.Drawing.Point(0, 1);
            this.dTabPageCensus.Name = "dTabPageCensus";
            this.dTabPageCensus.Size = new System.Drawing.Size(1284, 736);
            this.dTabPageCensus.TabIndex = 1;
            this.dTabPageCensus.TabItemImage = null;
            this.dTabPageCensus.Text = "统计";

            // 
            // dPanelCensus
            //
            this.dPanelCensus.BackColor = System.Drawing.Color.Transparent;
            this.dPanelCensus.Borders.AllColor = System.Drawing.Color.Black;
            this.dPanelCensus.Borders.BottomColor = System.Drawing.Color.Black;
            this.dPanelCensus.Borders.LeftColor = System.Drawing.Color.Black;
            this.dPanelCensus.Borders.RightColor = System.Drawing.Color.Black;
            this.dPanelCensus.Borders.TopColor = System.Drawing.Color.Black;
            this.dPanelCensus.Controls.Add(this.dTabControlCensus);
            this.dPanelCensus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanelCensus.Location = new System.Drawing.Point(0, 0);
            this.dPanelCensus.Name = "dPanelCensus";
            this.dPanelCensus.RightBottom = ((System.Drawing.Image)(resources.GetObject("dPanelCensus.RightBottom")));
            this.dPanelCensus.Size = new System.Drawing.Size(1284, 736);
            this.dPanelCensus.TabIndex = 1;

            // 
            // dTabControlCensus
            // 
            this.dTabControlCensus.BitmapCache = false;
            this.dTabControlCensus.Borders.AllColor = System.Drawing.Color.Gray;
            this.dTabControlCensus.Borders.BottomColor = System.Drawing.Color.Gray;
            this.dTabControlCensus.Borders.LeftColor = System.Drawing.Color.Gray;
            this.dTabControlCensus.Borders.RightColor = System.Drawing.Color.Gray;
            this.dTabControlCensus.Borders.TopColor = System.Drawing.Color.Gray;
            this.dTabControlCensus.Controls.Add(this.dSkinTabPage2);
            this.dTabControlCensus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabControlCensus.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dTabControlCensus.HoverBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(36)))), ((int)(((byte)(50)))), ((int)(((byte)(33))))) };
            this.dTabControlCensus.ItemBackgroundImage = null;
            this.dTabControlCensus.ItemBackgroundImageHover = null;
            this.dTabControlCensus.ItemBackgroundImageSelected = null;
            this.dTabControlCensus.ItemSize = new System.Drawing.Size(150, 40);
            this.dTabControlCensus.Location = new System.Drawing.Point(0, 0);
            this.dTabControlCensus.Name = "dTabControlCensus";
            this.dTabControlCensus.NormalBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))) };
            this.dTabControlCensus.PageImagePosition = DSkin.Controls.ePageImagePosition.Left;
            this.dTabControlCensus.SelectedBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(204))))) };
            this.dTabControlCensus.SelectedBottomLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(158)))), ((int)(((byte)(255)))));
            this.dTabControlCensus.SelectedBottomLineHeight = ((uint)(2u));
            this.dTabControlCensus.Size = new System.Drawing.Size(1284, 736);
            this.dTabControlCensus.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.dTabControlCensus.TabIndex = 3;
            this.dTabControlCensus.UpdownBtnArrowNormalColor = System.Drawing.Color.Black;
            this.dTabControlCensus.UpdownBtnArrowPressColor = System.Drawing.Color.Gray;
            this.dTabControlCensus.UpdownBtnBackColor = System.Drawing.Color.White;
            this.dTabControlCensus.UpdownBtnBorderColor = System.Drawing.Color.Black;

            // 
            // dSkinTabPage2
            //
            this.dSkinTabPage2.BackColor = System.Drawing.Color.Transparent;
            this.dSkinTabPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinTabPage2.Location = new System.Drawing.Point(0, 40);
            this.dSkinTabPage2.Name = "dSkinTabPage2";
            this.dSkinTabPage2.Size = new System.Drawing.Size(1284, 696);
            this.dSkinTabPage2.TabIndex = 2;
            this.dSkinTabPage2.TabItemImage = null;
            this.dSkinTabPage2.Text = "dSkinTabPage2";

            // 
            // dTabPageoperation
            //
            this.dTabPageoperation.BackColor = System.Drawing.Color.Transparent;
            this.dTabPageoperation.Controls.Add(this.dPanelOperation);
            this.dTabPageoperation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabPageoperation.Location = new System.Drawing.Point(0, 1);
            this.dTabPageoperation.Name = "dTabPageoperation";
            this.dTabPageoperation.Size = new System.Drawing.Size(1284, 736);
            this.dTabPageoperation.TabIndex = 4;
            this.dTabPageoperation.TabItemImage = null;
            this.dTabPageoperation.Text = "操作";

            // 
            // dPanelOperation
            //
            this.dPanelOperation.BackColor = System.Drawing.Color.Transparent;
            this.dPanelOperation.Borders.AllColor = System.Drawing.Color.Black;
            this.dPanelOperation.Borders.BottomColor = System.Drawing.Color.Black;
            this.dPanelOperation.Borders.LeftColor = System.Drawing.Color.Black;
            this.dPanelOperation.Borders.RightColor = System.Drawing.Color.Black;
            this.dPanelOperation.Borders.TopColor = System.Drawing.Color.Black;
            this.dPanelOperation.Controls.Add(this.dTabControlOperation);
            this.dPanelOperation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanelOperation.Location = new System.Drawing.Point(0, 0);
            this.dPanelOperation.Name = "dPanelOperation";
            this.dPanelOperation.RightBottom = ((System.Drawing.Image)(resources.GetObject("dPanelOperation.RightBottom")));
            this.dPanelOperation.Size = new System.Drawing.Size(1284, 736);
            this.dPanelOperation.TabIndex = 1;
            this.dPanelOperation.Text = "dSkinPanel4";

            // 
            // dTabControlOperation
            // 
            this.dTabControlOperation.BitmapCache = false;
            this.dTabControlOperation.Borders.AllColor = System.Drawing.Color.Gray;
            this.dTabControlOperation.Borders.BottomColor = System.Drawing.Color.Gray;
            this.dTabControlOperation.Borders.LeftColor = System.Drawing.Color.Gray;
            this.dTabControlOperation.Borders.RightColor = System.Drawing.Color.Gray;
            this.dTabControlOperation.Borders.TopColor = System.Drawing.Color.Gray;
            this.dTabControlOperation.Controls.Add(this.dSkinTabPage4);
            this.dTabControlOperation.Controls.Add(this.dSkinTabPage3);
            this.dTabControlOperation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabControlOperation.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dTabControlOperation.HoverBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(36)))), ((int)(((byte)(50)))), ((int)(((byte)(33))))) };
            this.dTabControlOperation.ItemBackgroundImage = null;
            this.dTabControlOperation.ItemBackgroundImageHover = null;
            this.dTabControlOperation.ItemBackgroundImageSelected = null;
            this.dTabControlOperation.ItemSize = new System.Drawing.Size(150, 40);
            this.dTabControlOperation.Location = new System.Drawing.Point(0, 0);
            this.dTabControlOperation.Name = "dTabControlOperation";
            this.dTabControlOperation.NormalBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))) };
            this.dTabControlOperation.PageImagePosition = DSkin.Controls.ePageImagePosition.Left;
            this.dTabControlOperation.SelectedBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(204))))) };
            this.dTabControlOperation.SelectedBottomLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(158)))), ((int)(((byte)(255)))));
            this.dTabControlOperation.SelectedBottomLineHeight = ((uint)(2u));
            this.dTabControlOperation.Size = new System.Drawing.Size(1284, 736);
            this.dTabControlOperation.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.dTabControlOperation.TabIndex = 4;
            this.dTabControlOperation.UpdownBtnArrowNormalColor = System.Drawing.Color.Black;
            this.dTabControlOperation.UpdownBtnArrowPressColor = System.Drawing.Color.Gray;
            this.dTabControlOperation.UpdownBtnBackColor = System.Drawing.Color.White;
            this.dTabControlOperation.UpdownBtnBorderColor = System.Drawing.Color.Black;

            // 
            // dSkinTabPage4
            // 
            this.dSkinTabPage4.BackColor = System.Drawing.Color.Transparent;
            this.dSkinTabPage4.Controls.Add(this.dSkinPanel12);
            this.dSkinTabPage4.Controls.Add(this.dSkinPanel9);
            this.dSkinTabPage4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinTabPage4.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dSkinTabPage4.Location = new System.Drawing.Point(0, 40);
            this.dSkinTabPage4.Name = "dSkinTabPage4";
            this.dSkinTabPage4.Size = new System.Drawing.Size(1284, 696);
            this.dSkinTabPage4.TabIndex = 1;
            this.dSkinTabPage4.TabItemImage = null;
            this.dSkinTabPage4.Text = "异常处理";
            // 
            // dSkinPanel12
            // 
            this.dSkinPanel12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.dSkinPanel12.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel12.Borders.AllColor = System.Drawing.Color.Gray;
            this.dSkinPanel12.Borders.BottomColor = System.Drawing.Color.Gray;
            this.dSkinPanel12.Borders.LeftColor = System.Drawing.Color.Gray;
            this.dSkinPanel12.Borders.RightColor = System.Drawing.Color.Gray;
            this.dSkinPanel12.Borders.TopColor = System.Drawing.Color.Gray;
            this.dSkinPanel12.Controls.Add(this.dListBoxRecord);
            this.dSkinPanel12.Controls.Add(this.dSkinLabel8);
            this.dSkinPanel12.DuiBackgroundRender.BorderColor = System.Drawing.Color.LightGray;
            this.dSkinPanel12.DuiBackgroundRender.Radius = 4;
            this.dSkinPanel12.DuiBackgroundRender.RenderBorders = true;
            this.dSkinPanel12.Location = new System.Drawing.Point(643, 3);
            this.dSkinPanel12.Name = "dSkinPanel12";
            this.dSkinPanel12.Padding = new System.Windows.Forms.Padding(1);
            this.dSkinPanel12.RightBottom = ((System.Drawing.Image)(resources.GetObject("dSkinPanel12.RightBottom")));
            this.dSkinPanel12.Size = new System.Drawing.Size(638, 690);
            this.dSkinPanel12.TabIndex = 27;
            this.dSkinPanel12.Text = "dSkinPanel12";
            // 
            // dListBoxRecord
            // 
            this.dListBoxRecord.BackColor = System.Drawing.Color.Transparent;
            this.dListBoxRecord.Borders.AllWidth = 0;
            this.dListBoxRecord.Borders.BottomWidth = 0;
            this.dListBoxRecord.Borders.LeftWidth = 0;
            this.dListBoxRecord.Borders.RightWidth = 0;
            this.dListBoxRecord.Borders.TopWidth = 0;
            this.dListBoxRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dListBoxRecord.Location = new System.Drawing.Point(1, 41);
            this.dListBoxRecord.Name = "dListBoxRecord";
            this.dListBoxRecord.ScrollBarWidth = 12;
            this.dListBoxRecord.SelectedItemBackColor = System.Drawing.Color.Empty;
            this.dListBoxRecord.SelectedItemForeColor = System.Drawing.Color.Empty;
            this.dListBoxRecord.Size = new System.Drawing.Size(636, 648);
            this.dListBoxRecord.TabIndex = 14;
            this.dListBoxRecord.Text = "dSkinListBox1";
            this.dListBoxRecord.Value = 0D;
            // 
            // dSkinLabel8
            // 
            this.dSkinLabel8.AutoSize = false;
            this.dSkinLabel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dSkinLabel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinLabel8.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dSkinLabel8.Location = new System.Drawing.Point(1, 1);
            this.dSkinLabel8.Name = "dSkinLabel8";
            this.dSkinLabel8.Size = new System.Drawing.Size(636, 40);
            this.dSkinLabel8.TabIndex = 2;
            this.dSkinLabel8.Text = "处理记录";
            this.dSkinLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dSkinLabel8.TextInnerPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            // 
            // dSkinPanel9
            // 
            this.dSkinPanel9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dSkinPanel9.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel9.Borders.AllColor = System.Drawing.Color.Gray;
            this.dSkinPanel9.Borders.BottomColor = System.Drawing.Color.Gray;
            this.dSkinPanel9.Borders.LeftColor = System.Drawing.Color.Gray;
            this.dSkinPanel9.Borders.RightColor = System.Drawing.Color.Gray;
            this.dSkinPanel9.Borders.TopColor = System.Drawing.Color.Gray;
            this.dSkinPanel9.Controls.Add(this.dSkinPanel13);
            this.dSkinPanel9.Controls.Add(this.dSkinLabel7);
            this.dSkinPanel9.Controls.Add(this.dSkinPanel11);
            this.dSkinPanel9.Controls.Add(this.dSkinLabel6);
            this.dSkinPanel9.Controls.Add(this.dSkinPanel10);
            this.dSkinPanel9.Controls.Add(this.dSkinLabel5);
            this.dSkinPanel9.DuiBackgroundRender.BorderColor = System.Drawing.Color.LightGray;
            this.dSkinPanel9.DuiBackgroundRender.Radius = 4;
            this.dSkinPanel9.DuiBackgroundRender.RenderBorders = true;
            this.dSkinPanel9.Location = new System.Drawing.Point(3, 3);
            this.dSkinPanel9.Name = "dSkinPanel9";
            this.dSkinPanel9.Padding = new System.Windows.Forms.Padding(1);
            this.dSkinPanel9.RightBottom = ((System.Drawing.Image)(resources.GetObject("dSkinPanel9.RightBottom")));
            this.dSkinPanel9.Size = new System.Drawing.Size(638, 690);
            this.dSkinPanel9.TabIndex = 26;
            this.dSkinPanel9.Text = "dSkinPanel9";
            // 
            // dSkinPanel13
            // 
            this.dSkinPanel13.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel13.Controls.Add(this.dButtonDelete);
            this.dSkinPanel13.Controls.Add(this.dTextBoxDeleteCode);
            this.dSkinPanel13.Controls.Add(this.dLabelDeleteCode);
            this.dSkinPanel13.Controls.Add(this.dComboBoxDeleteType);
            this.dSkinPanel13.Controls.Add(this.dLabelDeleteType);
            this.dSkinPanel13.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinPanel13.Location = new System.Drawing.Point(1, 421);
            this.dSkinPanel13.Name = "dSkinPanel13";
            this.dSkinPanel13.RightBottom = ((System.Drawing.Image)(resources.GetObject("dSkinPanel13.RightBottom")));
            this.dSkinPanel13.Size = new System.Drawing.Size(636, 140);
            this.dSkinPanel13.TabIndex = 21;
            this.dSkinPanel13.Text = "dSkinPanel13";
            // 
            // dButtonDelete
            // 
            this.dButtonDelete.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(86)))), ((int)(((byte)(35)))));
            this.dButtonDelete.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(86)))), ((int)(((byte)(35)))));
            this.dButtonDelete.ButtonBorderWidth = 1;
            this.dButtonDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonDelete.ForeColor = System.Drawing.Color.White;
            this.dButtonDelete.HoverColor = System.Drawing.Color.Empty;
            this.dButtonDelete.HoverImage = null;
            this.dButtonDelete.Location = new System.Drawing.Point(508, 80);
            this.dButtonDelete.Name = "dButtonDelete";
            this.dButtonDelete.NormalImage = null;
            this.dButtonDelete.PressColor = System.Drawing.Color.Empty;
            this.dButtonDelete.PressedImage = null;
            this.dButtonDelete.Radius = 0;
            this.dButtonDelete.ShowButtonBorder = true;
            this.dButtonDelete.Size = new System.Drawing.Size(100, 33);
            this.dButtonDelete.TabIndex = 22;
            this.dButtonDelete.Text = "解除";
            this.dButtonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonDelete.TextPadding = 0;
            this.dButtonDelete.Click += new System.EventHandler(this.DButtonDelete_Click);
            // 
            // dTextBoxDeleteCode
            // 
            this.dTextBoxDeleteCode.BitmapCache = false;
            this.dTextBoxDeleteCode.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dTextBoxDeleteCode.Location = new System.Drawing.Point(92, 80);
            this.dTextBoxDeleteCode.Name = "dTextBoxDeleteCode";
            this.dTextBoxDeleteCode.Size = new System.Drawing.Size(400, 33);
            this.dTextBoxDeleteCode.TabIndex = 7;
            this.dTextBoxDeleteCode.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxDeleteCode.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxDeleteCode.WaterText = "";
            this.dTextBoxDeleteCode.WaterTextOffset = new System.Drawing.Point(0, 0);
            this.dTextBoxDeleteCode.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DTextBoxDeleteCode_MouseClick);
            // 
            // dLabelDeleteCode
            // 
            this.dLabelDeleteCode.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelDeleteCode.Location = new System.Drawing.Point(17, 84);
            this.dLabelDeleteCode.Name = "dLabelDeleteCode";
            this.dLabelDeleteCode.Size = new System.Drawing.Size(72, 24);
            this.dLabelDeleteCode.TabIndex = 6;
            this.dLabelDeleteCode.Text = "删除内容";
            // 
            // dComboBoxDeleteType
            // 
            this.dComboBoxDeleteType.AutoDrawSelecedItem = true;
            this.dComboBoxDeleteType.ButtonBorderWidth = 1;
            this.dComboBoxDeleteType.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dComboBoxDeleteType.DisplayMember = null;
            this.dComboBoxDeleteType.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dComboBoxDeleteType.HoverColor = System.Drawing.Color.Empty;
            this.dComboBoxDeleteType.HoverImage = null;
            this.dComboBoxDeleteType.InnerListBox.BackColor = System.Drawing.Color.Transparent;
            this.dComboBoxDeleteType.InnerListBox.Borders.AllColor = System.Drawing.Color.Silver;
            this.dComboBoxDeleteType.InnerListBox.Borders.BottomColor = System.Drawing.Color.Silver;
            this.dComboBoxDeleteType.InnerListBox.Borders.LeftColor = System.Drawing.Color.Silver;
            this.dComboBoxDeleteType.InnerListBox.Borders.RightColor = System.Drawing.Color.Silver;
            this.dComboBoxDeleteType.InnerListBox.Borders.TopColor = System.Drawing.Color.Silver;
            this.dComboBoxDeleteType.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.dComboBoxDeleteType.InnerListBox.Name = "";
            this.dComboBoxDeleteType.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxDeleteType.InnerListBox.SelectedItemBackColor = System.Drawing.Color.Empty;
            this.dComboBoxDeleteType.InnerListBox.SelectedItemForeColor = System.Drawing.Color.Empty;
            this.dComboBoxDeleteType.InnerListBox.TabIndex = 0;
            this.dComboBoxDeleteType.InnerListBox.Value = 0D;
            this.dComboBoxDeleteType.IsDrawText = false;
            this.dComboBoxDeleteType.ItemHoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.dComboBoxDeleteType.Location = new System.Drawing.Point(92, 25);
            this.dComboBoxDeleteType.Name = "dComboBoxDeleteType";
            this.dComboBoxDeleteType.NormalImage = null;
            this.dComboBoxDeleteType.PaddingLeft = 2;
            this.dComboBoxDeleteType.PressColor = System.Drawing.Color.Empty;
            this.dComboBoxDeleteType.PressedImage = null;
            this.dComboBoxDeleteType.Radius = 0;
            this.dComboBoxDeleteType.SelectedIndex = -1;
            this.dComboBoxDeleteType.ShowArrow = true;
            this.dComboBoxDeleteType.ShowButtonBorder = true;
            this.dComboBoxDeleteType.Size = new System.Drawing.Size(400, 30);
            this.dComboBoxDeleteType.TabIndex = 5;
            this.dComboBoxDeleteType.Text = "dSkinComboBox1";
            this.dComboBoxDeleteType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxDeleteType.TextPadding = 3;
            this.dComboBoxDeleteType.ToolStripDropDown.BorderColor = System.Drawing.Color.DarkGray;
            this.dComboBoxDeleteType.ToolStripDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.dComboBoxDeleteType.ToolStripDropDown.MinimumSize = new System.Drawing.Size(18, 18);
            this.dComboBoxDeleteType.ToolStripDropDown.Name = "";
            this.dComboBoxDeleteType.ToolStripDropDown.Padding = new System.Windows.Forms.Padding(0);
            this.dComboBoxDeleteType.ToolStripDropDown.Resizable = false;
            this.dComboBoxDeleteType.ToolStripDropDown.ResizeGridColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(125)))), ((int)(((byte)(125)))));
            this.dComboBoxDeleteType.ToolStripDropDown.ResizeGridSize = new System.Drawing.Size(16, 16);
            this.dComboBoxDeleteType.ToolStripDropDown.Size = new System.Drawing.Size(18, 18);
            this.dComboBoxDeleteType.ToolStripDropDown.WhereIsResizeGrid = DSkin.ResizeGridLocation.BottomRight;
            this.dComboBoxDeleteType.ValueMember = null;
            // 
            // dLabelDeleteType
            // 
            this.dLabelDeleteType.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelDeleteType.Location = new System.Drawing.Point(17, 28);
            this.dLabelDeleteType.Name = "dLabelDeleteType";
            this.dLabelDeleteType.Size = new System.Drawing.Size(72, 24);
            this.dLabelDeleteType.TabIndex = 4;
            this.dLabelDeleteType.Text = "删除类型";
            // 
            // dSkinLabel7
            // 
            this.dSkinLabel7.AutoSize = false;
            this.dSkinLabel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dSkinLabel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinLabel7.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dSkinLabel7.Location = new System.Drawing.Point(1, 381);
            this.dSkinLabel7.Name = "dSkinLabel7";
            this.dSkinLabel7.Size = new System.Drawing.Size(636, 40);
            this.dSkinLabel7.TabIndex = 20;
            this.dSkinLabel7.Text = "关联解除";
            this.dSkinLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dSkinLabel7.TextInnerPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            // 
            // dSkinPanel11
            // 
            this.dSkinPanel11.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel11.Controls.Add(this.dButtonUpdate);
            this.dSkinPanel11.Controls.Add(this.dTextBoxUpdateNewCode);
            this.dSkinPanel11.Controls.Add(this.dLabelUpdateNewCode);
            this.dSkinPanel11.Controls.Add(this.dTextBoxUpdateOldCode);
            this.dSkinPanel11.Controls.Add(this.dLabelUpdateOldCode);
            this.dSkinPanel11.Controls.Add(this.dComboBoxUpdateType);
            this.dSkinPanel11.Controls.Add(this.dLabelUpdateType);
            this.dSkinPanel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinPanel11.Location = new System.Drawing.Point(1, 181);
            this.dSkinPanel11.Name = "dSkinPanel11";
            this.dSkinPanel11.RightBottom = ((System.Drawing.Image)(resources.GetObject("dSkinPanel11.RightBottom")));
            this.dSkinPanel11.Size = new System.Drawing.Size(636, 200);
            this.dSkinPanel11.TabIndex = 19;
            this.dSkinPanel11.Text = "dSkinPanel11";
            // 
            // dButtonUpdate
            // 
            this.dButtonUpdate.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(86)))), ((int)(((byte)(35)))));
            this.dButtonUpdate.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(86)))), ((int)(((byte)(35)))));
            this.dButtonUpdate.ButtonBorderWidth = 1;
            this.dButtonUpdate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonUpdate.ForeColor = System.Drawing.Color.White;
            this.dButtonUpdate.HoverColor = System.Drawing.Color.Empty;
            this.dButtonUpdate.HoverImage = null;
            this.dButtonUpdate.Location = new System.Drawing.Point(508, 140);
            this.dButtonUpdate.Name = "dButtonUpdate";
            this.dButtonUpdate.NormalImage = null;
            this.dButtonUpdate.PressColor = System.Drawing.Color.Empty;
            this.dButtonUpdate.PressedImage = null;
            this.dButtonUpdate.Radius = 0;
            this.dButtonUpdate.ShowButtonBorder = true;
            this.dButtonUpdate.Size = new System.Drawing.Size(100, 33);
            this.dButtonUpdate.TabIndex = 21;
            this.dButtonUpdate.Text = "替换";
            this.dButtonUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonUpdate.TextPadding = 0;
            this.dButtonUpdate.Click += new System.EventHandler(this.DButtonUpdate_Click);
            // 
            // dTextBoxUpdateNewCode
            // 
            this.dTextBoxUpdateNewCode.BitmapCache = false;
            this.dTextBoxUpdateNewCode.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dTextBoxUpdateNewCode.Location = new System.Drawing.Point(92, 140);
            this.dTextBoxUpdateNewCode.Name = "dTextBoxUpdateNewCode";
            this.dTextBoxUpdateNewCode.Size = new System.Drawing.Size(410, 33);
            this.dTextBoxUpdateNewCode.TabIndex = 15;
            this.dTextBoxUpdateNewCode.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxUpdateNewCode.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxUpdateNewCode.WaterText = "";
            this.dTextBoxUpdateNewCode.WaterTextOffset = new System.Drawing.Point(0, 0);
            this.dTextBoxUpdateNewCode.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DTextBoxUpdateNewCode_MouseClick);
            // 
            // dLabelUpdateNewCode
            // 
            this.dLabelUpdateNewCode.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelUpdateNewCode.Location = new System.Drawing.Point(50, 144);
            this.dLabelUpdateNewCode.Name = "dLabelUpdateNewCode";
            this.dLabelUpdateNewCode.Size = new System.Drawing.Size(39, 24);
            this.dLabelUpdateNewCode.TabIndex = 14;
            this.dLabelUpdateNewCode.Text = "新码";
            // 
            // dTextBoxUpdateOldCode
            // 
            this.dTextBoxUpdateOldCode.BitmapCache = false;
            this.dTextBoxUpdateOldCode.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dTextBoxUpdateOldCode.Location = new System.Drawing.Point(92, 80);
            this.dTextBoxUpdateOldCode.Name = "dTextBoxUpdateOldCode";
            this.dTextBoxUpdateOldCode.Size = new System.Drawing.Size(410, 33);
            this.dTextBoxUpdateOldCode.TabIndex = 13;
            this.dTextBoxUpdateOldCode.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxUpdateOldCode.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxUpdateOldCode.WaterText = "";
            this.dTextBoxUpdateOldCode.WaterTextOffset = new System.Drawing.Point(0, 0);
            this.dTextBoxUpdateOldCode.DoubleClick += new System.EventHandler(this.DTextBoxUpdateOldCode_DoubleClick);
            // 
            // dLabelUpdateOldCode
            // 
            this.dLabelUpdateOldCode.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelUpdateOldCode.Location = new System.Drawing.Point(50, 85);
            this.dLabelUpdateOldCode.Name = "dLabelUpdateOldCode";
            this.dLabelUpdateOldCode.Size = new System.Drawing.Size(39, 24);
            this.dLabelUpdateOldCode.TabIndex = 12;
            this.dLabelUpdateOldCode.Text = "旧码";
            // 
            // dComboBoxUpdateType
            // 
            this.dComboBoxUpdateType.AutoDrawSelecedItem = true;
            this.dComboBoxUpdateType.ButtonBorderWidth = 1;
            this.dComboBoxUpdateType.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dComboBoxUpdateType.DisplayMember = null;
            this.dComboBoxUpdateType.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dComboBoxUpdateType.HoverColor = System.Drawing.Color.Empty;
            this.dComboBoxUpdateType.HoverImage = null;
            this.dComboBoxUpdateType.InnerListBox.BackColor = System.Drawing.Color.Transparent;
            this.dComboBoxUpdateType.InnerListBox.Borders.AllColor = System.Drawing.Color.Silver;
            this.dComboBoxUpdateType.InnerListBox.Borders.BottomColor = System.Drawing.Color.Silver;
            this.dComboBoxUpdateType.InnerListBox.Borders.LeftColor = System.Drawing.Color.Silver;
            this.dComboBoxUpdateType.InnerListBox.Borders.RightColor = System.Drawing.Color.Silver;
            this.dComboBoxUpdateType.InnerListBox.Borders.TopColor = System.Drawing.Color.Silver;
            this.dComboBoxUpdateType.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.dComboBoxUpdateType.InnerListBox.Name = "";
            this.dComboBoxUpdateType.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxUpdateType.InnerListBox.SelectedItemBackColor = System.Drawing.Color.Empty;
            this.dComboBoxUpdateType.InnerListBox.SelectedItemForeColor = System.Drawing.Color.Empty;
            this.dComboBoxUpdateType.InnerListBox.TabIndex = 0;
            this.dComboBoxUpdateType.InnerListBox.Value = 0D;
            this.dComboBoxUpdateType.IsDrawText = false;
            this.dComboBoxUpdateType.ItemHoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.dComboBoxUpdateType.Location = new System.Drawing.Point(92, 25);
            this.dComboBoxUpdateType.Name = "dComboBoxUpdateType";
            this.dComboBoxUpdateType.NormalImage = null;
            this.dComboBoxUpdateType.PaddingLeft = 2;
            this.dComboBoxUpdateType.PressColor = System.Drawing.Color.Empty;
            this.dComboBoxUpdateType.PressedImage = null;
            this.dComboBoxUpdateType.Radius = 0;
            this.dComboBoxUpdateType.SelectedIndex = -1;
            this.dComboBoxUpdateType.ShowArrow = true;
            this.dComboBoxUpdateType.ShowButtonBorder = true;
            this.dComboBoxUpdateType.Size = new System.Drawing.Size(410, 30);
            this.dComboBoxUpdateType.TabIndex = 11;
            this.dComboBoxUpdateType.Text = "dSkinComboBox1";
            this.dComboBoxUpdateType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxUpdateType.TextPadding = 3;
            this.dComboBoxUpdateType.ToolStripDropDown.BorderColor = System.Drawing.Color.DarkGray;
            this.dComboBoxUpdateType.ToolStripDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.dComboBoxUpdateType.ToolStripDropDown.MinimumSize = new System.Drawing.Size(18, 18);
            this.dComboBoxUpdateType.ToolStripDropDown.Name = "";
            this.dComboBoxUpdateType.ToolStripDropDown.Padding = new System.Windows.Forms.Padding(0);
            this.dComboBoxUpdateType.ToolStripDropDown.Resizable = false;
            this.dComboBoxUpdateType.ToolStripDropDown.ResizeGridColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(125)))), ((int)(((byte)(125)))));
            this.dComboBoxUpdateType.ToolStripDropDown.ResizeGridSize = new System.Drawing.Size(16, 16);
            this.dComboBoxUpdateType.ToolStripDropDown.Size = new System.Drawing.Size(18, 18);
            this.dComboBoxUpdateType.ToolStripDropDown.WhereIsResizeGrid = DSkin.ResizeGridLocation.BottomRight;
            this.dComboBoxUpdateType.ValueMember = null;
            // 
            // dLabelUpdateType
            // 
            this.dLabelUpdateType.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelUpdateType.Location = new System.Drawing.Point(17, 29);
            this.dLabelUpdateType.Name = "dLabelUpdateType";
            this.dLabelUpdateType.Size = new System.Drawing.Size(72, 24);
            this.dLabelUpdateType.TabIndex = 10;
            this.dLabelUpdateType.Text = "替换类型";
            // 
            // dSkinLabel6
            // 
            this.dSkinLabel6.AutoSize = false;
            this.dSkinLabel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dSkinLabel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinLabel6.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dSkinLabel6.Location = new System.Drawing.Point(1, 141);
            this.dSkinLabel6.Name = "dSkinLabel6";
            this.dSkinLabel6.Size = new System.Drawing.Size(636, 40);
            this.dSkinLabel6.TabIndex = 18;
            this.dSkinLabel6.Text = "关联替换";
            this.dSkinLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dSkinLabel6.TextInnerPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            // 
            // dSkinPanel10
            // 
            this.dSkinPanel10.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel10.Controls.Add(this.dButtonReprint);
            this.dSkinPanel10.Controls.Add(this.dTextBoxReprint);
            this.dSkinPanel10.Controls.Add(this.dLabelReprintTitle);
            this.dSkinPanel10.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinPanel10.Location = new System.Drawing.Point(1, 41);
            this.dSkinPanel10.Name = "dSkinPanel10";
            this.dSkinPanel10.RightBottom = ((System.Drawing.Image)(resources.GetObject("dSkinPanel10.RightBottom")));
            this.dSkinPanel10.Size = new System.Drawing.Size(636, 100);
            this.dSkinPanel10.TabIndex = 17;
            this.dSkinPanel10.Text = "dSkinPanel10";
            // 
            // dButtonReprint
            // 
            this.dButtonReprint.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(159)))), ((int)(((byte)(253)))));
            this.dButtonReprint.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(159)))), ((int)(((byte)(253)))));
            this.dButtonReprint.ButtonBorderWidth = 1;
            this.dButtonReprint.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonReprint.ForeColor = System.Drawing.Color.White;
            this.dButtonReprint.HoverColor = System.Drawing.Color.Empty;
            this.dButtonReprint.HoverImage = null;
            this.dButtonReprint.Location = new System.Drawing.Point(508, 33);
            this.dButtonReprint.Name = "dButtonReprint";
            this.dButtonReprint.NormalImage = null;
            this.dButtonReprint.PressColor = System.Drawing.Color.Empty;
            this.dButtonReprint.PressedImage = null;
            this.dButtonReprint.Radius = 0;
            this.dButtonReprint.ShowButtonBorder = true;
            this.dButtonReprint.Size = new System.Drawing.Size(100, 33);
            this.dButtonReprint.TabIndex = 20;
            this.dButtonReprint.Text = "补印";
            this.dButtonReprint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonReprint.TextPadding = 0;
            this.dButtonReprint.Click += new System.EventHandler(this.DButtonReprint_Click);
            // 
            // dTextBoxReprint
            // 
            this.dTextBoxReprint.BitmapCache = false;
            this.dTextBoxReprint.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dTextBoxReprint.Location = new System.Drawing.Point(92, 33);
            this.dTextBoxReprint.Name = "dTextBoxReprint";
            this.dTextBoxReprint.Size = new System.Drawing.Size(410, 33);
            this.dTextBoxReprint.TabIndex = 16;
            this.dTextBoxReprint.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxReprint.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxReprint.WaterText = "";
            this.dTextBoxReprint.WaterTextOffset = new System.Drawing.Point(0, 0);
            this.dTextBoxReprint.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DTextBoxReprint_MouseClick);
            // 
            // dLabelReprintTitle
            // 
            this.dLabelReprintTitle.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelReprintTitle.Location = new System.Drawing.Point(17, 37);
            this.dLabelReprintTitle.Name = "dLabelReprintTitle";
            this.dLabelReprintTitle.Size = new System.Drawing.Size(72, 24);
            this.dLabelReprintTitle.TabIndex = 15;
            this.dLabelReprintTitle.Text = "箱码内容";
            // 
            // dSkinLabel5
            // 
            this.dSkinLabel5.AutoSize = false;
            this.dSkinLabel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dSkinLabel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinLabel5.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dSkinLabel5.Location = new System.Drawing.Point(1, 1);
            this.dSkinLabel5.Name = "dSkinLabel5";
            this.dSkinLabel5.Size = new System.Drawing.Size(636, 40);
            this.dSkinLabel5.TabIndex = 2;
            this.dSkinLabel5.Text = "箱码补印";
            this.dSkinLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dSkinLabel5.TextInnerPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            // 
            // dSkinTabPage3
            // 
            this.dSkinTabPage3.BackColor = System.Drawing.Color.Transparent;
            this.dSkinTabPage3.Controls.Add(this.dSkinPanel5);
            this.dSkinTabPage3.Controls.Add(this.dSkinPanel3);
            this.dSkinTabPage3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinTabPage3.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dSkinTabPage3.Location = new System.Drawing.Point(0, 40);
            this.dSkinTabPage3.Name = "dSkinTabPage3";
            this.dSkinTabPage3.Size = new System.Drawing.Size(1284, 696);
            this.dSkinTabPage3.TabIndex = 0;
            this.dSkinTabPage3.TabItemImage = null;
            this.dSkinTabPage3.Text = "关联校验";
            // 
            // dSkinPanel5
            // 
            this.dSkinPanel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.dSkinPanel5.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel5.Borders.AllColor = System.Drawing.Color.Gray;
            this.dSkinPanel5.Borders.BottomColor = System.Drawing.Color.Gray;
            this.dSkinPanel5.Borders.LeftColor = System.Drawing.Color.Gray;
            this.dSkinPanel5.Borders.RightColor = System.Drawing.Color.Gray;
            this.dSkinPanel5.Borders.TopColor = System.Drawing.Color.Gray;
            this.dSkinPanel5.Controls.Add(this.dListBoxCheck);
            this.dSkinPanel5.Controls.Add(this.dSkinPanel8);
            this.dSkinPanel5.Controls.Add(this.dSkinLabel4);
            this.dSkinPanel5.DuiBackgroundRender.BorderColor = System.Drawing.Color.LightGray;
            this.dSkinPanel5.DuiBackgroundRender.Radius = 4;
            this.dSkinPanel5.DuiBackgroundRender.RenderBorders = true;
            this.dSkinPanel5.Location = new System.Drawing.Point(643, 3);
            this.dSkinPanel5.Name = "dSkinPanel5";
            this.dSkinPanel5.Padding = new System.Windows.Forms.Padding(1);
            this.dSkinPanel5.RightBottom = ((System.Drawing.Image)(resources.GetObject("dSkinPanel5.RightBottom")));
            this.dSkinPanel5.Size = new System.Drawing.Size(638, 690);
            this.dSkinPanel5.TabIndex = 27;
            this.dSkinPanel5.Text = "dSkinPanel5";
            // 
            // dListBoxCheck
            // 
            this.dListBoxCheck.BackColor = System.Drawing.Color.Transparent;
            this.dListBoxCheck.Borders.AllColor = System.Drawing.Color.Gray;
            this.dListBoxCheck.Borders.BottomColor = System.Drawing.Color.Gray;
            this.dListBoxCheck.Borders.LeftColor = System.Drawing.Color.Gray;
            this.dListBoxCheck.Borders.RightColor = System.Drawing.Color.Gray;
            this.dListBoxCheck.Borders.TopColor = System.Drawing.Color.Gray;
            this.dListBoxCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dListBoxCheck.Location = new System.Drawing.Point(1, 104);
            this.dListBoxCheck.Name = "dListBoxCheck";
            this.dListBoxCheck.ScrollBarWidth = 12;
            this.dListBoxCheck.SelectedItemBackColor = System.Drawing.Color.Empty;
            this.dListBoxCheck.SelectedItemForeColor = System.Drawing.Color.Empty;
            this.dListBoxCheck.Size = new System.Drawing.Size(636, 585);
            this.dListBoxCheck.TabIndex = 25;
            this.dListBoxCheck.Text = "dSkinListBox1";
            this.dListBoxCheck.Value = 0D;
            // 
            // dSkinPanel8
            // 
            this.dSkinPanel8.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel8.Controls.Add(this.dButtonChecking);
            this.dSkinPanel8.Controls.Add(this.dTextBoxResultData);
            this.dSkinPanel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinPanel8.Location = new System.Drawing.Point(1, 41);
            this.dSkinPanel8.Name = "dSkinPanel8";
            this.dSkinPanel8.RightBottom = ((System.Drawing.Image)(resources.GetObject("dSkinPanel8.RightBottom")));
            this.dSkinPanel8.Size = new System.Drawing.Size(636, 63);
            this.dSkinPanel8.TabIndex = 24;
            this.dSkinPanel8.Text = "dSkinPanel8";
            // 
            // dButtonChecking
            // 
            this.dButtonChecking.Anchor = AnchorStyles.Right;
            this.dButtonChecking.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(156)))), ((int)(((byte)(35)))));
            this.dButtonChecking.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(156)))), ((int)(((byte)(35)))));
            this.dButtonChecking.ButtonBorderWidth = 1;
            this.dButtonChecking.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonChecking.ForeColor = System.Drawing.Color.White;
            this.dButtonChecking.HoverColor = System.Drawing.Color.Empty;
            this.dButtonChecking.HoverImage = null;
            this.dButtonChecking.Location = new System.Drawing.Point(518, 15);
            this.dButtonChecking.Name = "dButtonChecking";
            this.dButtonChecking.NormalImage = null;
            this.dButtonChecking.PressColor = System.Drawing.Color.Empty;
            this.dButtonChecking.PressedImage = null;
            this.dButtonChecking.Radius = 0;
            this.dButtonChecking.ShowButtonBorder = true;
            this.dButtonChecking.Size = new System.Drawing.Size(100, 33);
            this.dButtonChecking.TabIndex = 19;
            this.dButtonChecking.Text = "校验";
            this.dButtonChecking.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonChecking.TextPadding = 0;
            this.dButtonChecking.Click += new System.EventHandler(this.DButtonChecking_Click);
            // 
            // dTextBoxResultData
            // 
            this.dTextBoxResultData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dTextBoxResultData.BitmapCache = false;
        }

        #endregion
    }
}
