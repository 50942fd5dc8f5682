namespace ICRSystem
{
    partial class MainForm
    {
        private void InitializePackagePageAndMenus()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.dTabControlManage.TabIndex = 5;
            this.dTabControlManage.UpdownBtnArrowNormalColor = global::System.Drawing.Color.Black;
            this.dTabControlManage.UpdownBtnArrowPressColor = global::System.Drawing.Color.Gray;
            this.dTabControlManage.UpdownBtnBackColor = global::System.Drawing.Color.White;
            this.dTabControlManage.UpdownBtnBorderColor = global::System.Drawing.Color.Black;
            // 
            // dTabPagePackage
            // 
            this.dTabPagePackage.BackColor = global::System.Drawing.Color.Transparent;
            this.dTabPagePackage.Controls.Add(this.dGridListWorkOrder);
            this.dTabPagePackage.Controls.Add(this.dPanelTaskList);
            this.dTabPagePackage.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.dTabPagePackage.Location = new global::System.Drawing.Point(0, 40);
            this.dTabPagePackage.Name = "dTabPagePackage";
            this.dTabPagePackage.Size = new global::System.Drawing.Size(1284, 696);
            this.dTabPagePackage.TabIndex = 8;
            this.dTabPagePackage.TabItemImage = null;
            this.dTabPagePackage.Text = "码包管理";
            this.dTabPagePackage.Visible = false;
            // 
            // dGridListWorkOrder
            // 
            this.dGridListWorkOrder.BackPageButton.AdaptImage = true;
            this.dGridListWorkOrder.BackPageButton.BaseColor = global::System.Drawing.Color.FromArgb(239, 239, 239);
            this.dGridListWorkOrder.BackPageButton.ButtonBorderColor = global::System.Drawing.Color.FromArgb(219, 219, 219);
            this.dGridListWorkOrder.BackPageButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.dGridListWorkOrder.BackPageButton.Font = new global::System.Drawing.Font("微软雅黑", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dGridListWorkOrder.BackPageButton.HoverColor = global::System.Drawing.Color.FromArgb(219, 219, 219);
            this.dGridListWorkOrder.BackPageButton.Location = new global::System.Drawing.Point(1128, 4);
            this.dGridListWorkOrder.BackPageButton.Name = "BtnBackPage";
            this.dGridListWorkOrder.BackPageButton.PressColor = global::System.Drawing.Color.FromArgb(179, 179, 179);
            this.dGridListWorkOrder.BackPageButton.Radius = 0;
            this.dGridListWorkOrder.BackPageButton.Size = new global::System.Drawing.Size(50, 24);
            this.dGridListWorkOrder.BackPageButton.Text = "上一页";
            this.dGridListWorkOrder.BackPageButton.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dGridListWorkOrder.BackPageButton.TextRenderMode = global::System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.dGridListWorkOrder.Borders.AllColor = global::System.Drawing.Color.Silver;
            this.dGridListWorkOrder.Borders.BottomColor = global::System.Drawing.Color.Silver;
            this.dGridListWorkOrder.Borders.LeftColor = global::System.Drawing.Color.Silver;
            this.dGridListWorkOrder.Borders.RightColor = global::System.Drawing.Color.Silver;
            this.dGridListWorkOrder.Borders.TopColor = global::System.Drawing.Color.Silver;
            this.dGridListWorkOrder.ColumnHeight = 30;
            this.dGridListWorkOrder.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.dGridListWorkOrder.DoubleItemsBackColor = global::System.Drawing.Color.FromArgb(245, 245, 245);
            this.dGridListWorkOrder.EnabledOrder = false;
            this.dGridListWorkOrder.FirstPageButton.AdaptImage = true;
            this.dGridListWorkOrder.FirstPageButton.BaseColor = global::System.Drawing.Color.FromArgb(239, 239, 239);
            this.dGridListWorkOrder.FirstPageButton.ButtonBorderColor = global::System.Drawing.Color.FromArgb(219, 219, 219);
            this.dGridListWorkOrder.FirstPageButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.dGridListWorkOrder.FirstPageButton.Font = new global::System.Drawing.Font("微软雅黑", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dGridListWorkOrder.FirstPageButton.HoverColor = global::System.Drawing.Color.FromArgb(219, 219, 219);
            this.dGridListWorkOrder.FirstPageButton.Location = new global::System.Drawing.Point(1080, 4);
            this.dGridListWorkOrder.FirstPageButton.Name = "BtnFistPage";
            this.dGridListWorkOrder.FirstPageButton.PressColor = global::System.Drawing.Color.FromArgb(179, 179, 179);
            this.dGridListWorkOrder.FirstPageButton.Radius = 0;
            this.dGridListWorkOrder.FirstPageButton.Size = new global::System.Drawing.Size(44, 24);
            this.dGridListWorkOrder.FirstPageButton.Text = "首页";
            this.dGridListWorkOrder.FirstPageButton.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dGridListWorkOrder.FirstPageButton.TextRenderMode = global::System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.dGridListWorkOrder.GoPageButton.AdaptImage = true;
            this.dGridListWorkOrder.GoPageButton.BaseColor = global::System.Drawing.Color.FromArgb(239, 239, 239);
            this.dGridListWorkOrder.GoPageButton.ButtonBorderColor = global::System.Drawing.Color.FromArgb(30, 0, 0, 0);
            this.dGridListWorkOrder.GoPageButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.dGridListWorkOrder.GoPageButton.Font = new global::System.Drawing.Font("微软雅黑", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dGridListWorkOrder.GoPageButton.HoverColor = global::System.Drawing.Color.FromArgb(219, 219, 219);
            this.dGridListWorkOrder.GoPageButton.Location = new global::System.Drawing.Point(290, 4);
            this.dGridListWorkOrder.GoPageButton.Name = "BtnGoPage";
            this.dGridListWorkOrder.GoPageButton.PressColor = global::System.Drawing.Color.FromArgb(179, 179, 179);
            this.dGridListWorkOrder.GoPageButton.Radius = 0;
            this.dGridListWorkOrder.GoPageButton.Size = new global::System.Drawing.Size(44, 24);
            this.dGridListWorkOrder.GoPageButton.Text = "跳转";
            this.dGridListWorkOrder.GoPageButton.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dGridListWorkOrder.GoPageButton.TextRenderMode = global::System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.dGridListWorkOrder.GridLineColor = global::System.Drawing.Color.Silver;
            this.dGridListWorkOrder.HeaderFont = new global::System.Drawing.Font("微软雅黑", 9F);
            this.dGridListWorkOrder.HScrollBar.AutoSize = false;
            this.dGridListWorkOrder.HScrollBar.Fillet = true;
            this.dGridListWorkOrder.HScrollBar.Font = new global::System.Drawing.Font("宋体", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dGridListWorkOrder.HScrollBar.Location = new global::System.Drawing.Point(0, 56);
            this.dGridListWorkOrder.HScrollBar.Name = "";
            this.dGridListWorkOrder.HScrollBar.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
            this.dGridListWorkOrder.HScrollBar.ScrollBarPartitionWidth = new global::System.Windows.Forms.Padding(5);
            this.dGridListWorkOrder.HScrollBar.Size = new global::System.Drawing.Size(1284, 12);
            this.dGridListWorkOrder.HScrollBar.Visible = false;
            this.dGridListWorkOrder.LastPageButton.AdaptImage = true;
            this.dGridListWorkOrder.LastPageButton.BaseColor = global::System.Drawing.Color.FromArgb(239, 239, 239);
            this.dGridListWorkOrder.LastPageButton.ButtonBorderColor = global::System.Drawing.Color.FromArgb(219, 219, 219);
            this.dGridListWorkOrder.LastPageButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.dGridListWorkOrder.LastPageButton.Font = new global::System.Drawing.Font("微软雅黑", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dGridListWorkOrder.LastPageButton.HoverColor = global::System.Drawing.Color.FromArgb(219, 219, 219);
            this.dGridListWorkOrder.LastPageButton.Location = new global::System.Drawing.Point(1236, 4);
            this.dGridListWorkOrder.LastPageButton.Name = "BtnLastPage";
            this.dGridListWorkOrder.LastPageButton.PressColor = global::System.Drawing.Color.FromArgb(179, 179, 179);
            this.dGridListWorkOrder.LastPageButton.Radius = 0;
            this.dGridListWorkOrder.LastPageButton.Size = new global::System.Drawing.Size(44, 24);
            this.dGridListWorkOrder.LastPageButton.Text = "末页";
            this.dGridListWorkOrder.LastPageButton.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dGridListWorkOrder.LastPageButton.TextRenderMode = global::System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.dGridListWorkOrder.Location = new global::System.Drawing.Point(0, 60);
            this.dGridListWorkOrder.Name = "dGridListWorkOrder";
            this.dGridListWorkOrder.NextPageButton.AdaptImage = true;
            this.dGridListWorkOrder.NextPageButton.BaseColor = global::System.Drawing.Color.FromArgb(239, 239, 239);
            this.dGridListWorkOrder.NextPageButton.ButtonBorderColor = global::System.Drawing.Color.FromArgb(219, 219, 219);
            this.dGridListWorkOrder.NextPageButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.dGridListWorkOrder.NextPageButton.Font = new global::System.Drawing.Font("微软雅黑", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dGridListWorkOrder.NextPageButton.HoverColor = global::System.Drawing.Color.FromArgb(219, 219, 219);
            this.dGridListWorkOrder.NextPageButton.Location = new global::System.Drawing.Point(1182, 4);
            this.dGridListWorkOrder.NextPageButton.Name = "BtnNextPage";
            this.dGridListWorkOrder.NextPageButton.PressColor = global::System.Drawing.Color.FromArgb(179, 179, 179);
            this.dGridListWorkOrder.NextPageButton.Radius = 0;
            this.dGridListWorkOrder.NextPageButton.Size = new global::System.Drawing.Size(50, 24);
            this.dGridListWorkOrder.NextPageButton.Text = "下一页";
            this.dGridListWorkOrder.NextPageButton.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dGridListWorkOrder.NextPageButton.TextRenderMode = global::System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.dGridListWorkOrder.RowHeight = 40;
            this.dGridListWorkOrder.SelectedItem = null;
            this.dGridListWorkOrder.Size = new global::System.Drawing.Size(1284, 636);
            this.dGridListWorkOrder.TabIndex = 8;
            this.dGridListWorkOrder.VScrollBar.AutoSize = false;
            this.dGridListWorkOrder.VScrollBar.BitmapCache = true;
            this.dGridListWorkOrder.VScrollBar.Fillet = true;
            this.dGridListWorkOrder.VScrollBar.Font = new global::System.Drawing.Font("宋体", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dGridListWorkOrder.VScrollBar.LargeChange = 1000;
            this.dGridListWorkOrder.VScrollBar.Location = new global::System.Drawing.Point(1271, 1);
            this.dGridListWorkOrder.VScrollBar.Margin = new global::System.Windows.Forms.Padding(1);
            this.dGridListWorkOrder.VScrollBar.Maximum = 10000;
            this.dGridListWorkOrder.VScrollBar.Name = "";
            this.dGridListWorkOrder.VScrollBar.ScrollBarPartitionWidth = new global::System.Windows.Forms.Padding(5);
            this.dGridListWorkOrder.VScrollBar.Size = new global::System.Drawing.Size(12, 571);
            this.dGridListWorkOrder.VScrollBar.SmallChange = 500;
            this.dGridListWorkOrder.VScrollBar.Visible = false;
            this.dGridListWorkOrder.AcceptTask += new global::System.EventHandler<global::DSkin.DirectUI.AcceptTaskEventArgs>(this.DGridListWorkOrder_AcceptTask);
            // 
            // dPanelTaskList
            // 
            this.dPanelTaskList.BackColor = global::System.Drawing.Color.Transparent;
            this.dPanelTaskList.Borders.AllColor = global::System.Drawing.Color.Gray;
            this.dPanelTaskList.Borders.BottomColor = global::System.Drawing.Color.Gray;
            this.dPanelTaskList.Borders.LeftColor = global::System.Drawing.Color.Gray;
            this.dPanelTaskList.Borders.RightColor = global::System.Drawing.Color.Gray;
            this.dPanelTaskList.Borders.TopColor = global::System.Drawing.Color.Gray;
            this.dPanelTaskList.Controls.Add(this.dTextBoxQueryWork);
            this.dPanelTaskList.Controls.Add(this.dButtonQueryOrder);
            this.dPanelTaskList.Controls.Add(this.dComboBoxSelectWork);
            this.dPanelTaskList.Controls.Add(this.dButtonResetQuery);
            this.dPanelTaskList.Controls.Add(this.dButtonWorkOrder);
            this.dPanelTaskList.Controls.Add(this.dButtonSyncData);
            this.dPanelTaskList.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.dPanelTaskList.Location = new global::System.Drawing.Point(0, 0);
            this.dPanelTaskList.Name = "dPanelTaskList";
            this.dPanelTaskList.RightBottom = ((global::System.Drawing.Image)(resources.GetObject("dPanelTaskList.RightBottom")));
            this.dPanelTaskList.Size = new global::System.Drawing.Size(1284, 60);
            this.dPanelTaskList.TabIndex = 7;
            // 
            // dTextBoxQueryWork
            // 
            this.dTextBoxQueryWork.Anchor = global::System.Windows.Forms.AnchorStyles.Right;
            this.dTextBoxQueryWork.Borders.AllColor = global::System.Drawing.Color.Black;
            this.dTextBoxQueryWork.Borders.BottomColor = global::System.Drawing.Color.Black;
            this.dTextBoxQueryWork.Borders.LeftColor = global::System.Drawing.Color.Black;
            this.dTextBoxQueryWork.Borders.RightColor = global::System.Drawing.Color.Black;
            this.dTextBoxQueryWork.Borders.TopColor = global::System.Drawing.Color.Black;
            this.dTextBoxQueryWork.FocusedBorderColor = global::System.Drawing.Color.Empty;
            this.dTextBoxQueryWork.Font = new global::System.Drawing.Font("微软雅黑", 12F);
            this.dTextBoxQueryWork.InnerScrollBar.AutoSize = false;
            this.dTextBoxQueryWork.InnerScrollBar.DesignModeCanMove = false;
            this.dTextBoxQueryWork.InnerScrollBar.DesignModeCanResize = false;
            this.dTextBoxQueryWork.InnerScrollBar.DesignModeCanSelect = false;
            this.dTextBoxQueryWork.InnerScrollBar.Font = new global::System.Drawing.Font("宋体", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxQueryWork.InnerScrollBar.KeyChangeValue = false;
            this.dTextBoxQueryWork.InnerScrollBar.Location = new global::System.Drawing.Point(290, 0);
            this.dTextBoxQueryWork.InnerScrollBar.Name = "";
            this.dTextBoxQueryWork.InnerScrollBar.ScrollBarPartitionWidth = new global::System.Windows.Forms.Padding(5);
            this.dTextBoxQueryWork.InnerScrollBar.Size = new global::System.Drawing.Size(10, 40);
            this.dTextBoxQueryWork.InnerScrollBar.SmallChange = 5;
            this.dTextBoxQueryWork.InnerScrollBar.Visible = false;
            this.dTextBoxQueryWork.Location = new global::System.Drawing.Point(751, 10);
            this.dTextBoxQueryWork.Name = "dTextBoxQueryWork";
            this.dTextBoxQueryWork.Size = new global::System.Drawing.Size(300, 40);
            this.dTextBoxQueryWork.TabIndex = 32;
            this.dTextBoxQueryWork.WaterFont = new global::System.Drawing.Font("宋体", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxQueryWork.WaterText = "";
            this.dTextBoxQueryWork.WaterTextOffset = new global::System.Drawing.Point(0, 0);
            // 
            // dButtonQueryOrder
            // 
            this.dButtonQueryOrder.Anchor = global::System.Windows.Forms.AnchorStyles.Right;
            this.dButtonQueryOrder.BaseColor = global::System.Drawing.Color.FromArgb(35, 159, 253);
            this.dButtonQueryOrder.ButtonBorderColor = global::System.Drawing.Color.FromArgb(35, 159, 253);
            this.dButtonQueryOrder.ButtonBorderWidth = 1;
            this.dButtonQueryOrder.DialogResult = global::System.Windows.Forms.DialogResult.None;
            this.dButtonQueryOrder.Font = new global::System.Drawing.Font("微软雅黑", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dButtonQueryOrder.ForeColor = global::System.Drawing.Color.White;
            this.dButtonQueryOrder.HoverColor = global::System.Drawing.Color.Empty;
            this.dButtonQueryOrder.HoverImage = null;
            this.dButtonQueryOrder.Location = new global::System.Drawing.Point(1060, 10);
            this.dButtonQueryOrder.Name = "dButtonQueryOrder";
            this.dButtonQueryOrder.NormalImage = null;
            this.dButtonQueryOrder.PressColor = global::System.Drawing.Color.Empty;
            this.dButtonQueryOrder.PressedImage = null;
            this.dButtonQueryOrder.Radius = 5;
            this.dButtonQueryOrder.ShowButtonBorder = true;
            this.dButtonQueryOrder.Size = new global::System.Drawing.Size(100, 40);
            this.dButtonQueryOrder.TabIndex = 30;
            this.dButtonQueryOrder.Text = "搜索";
            this.dButtonQueryOrder.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonQueryOrder.TextPadding = 0;
            this.dButtonQueryOrder.Click += new global::System.EventHandler(this.DButtonQueryOrder_Click);
            // 
            // dComboBoxSelectWork
            // 
            this.dComboBoxSelectWork.Anchor = global::System.Windows.Forms.AnchorStyles.Right;
            this.dComboBoxSelectWork.AutoDrawSelecedItem = true;
            this.dComboBoxSelectWork.ButtonBorderWidth = 1;
            this.dComboBoxSelectWork.DialogResult = global::System.Windows.Forms.DialogResult.None;
            this.dComboBoxSelectWork.DisplayMember = null;
            this.dComboBoxSelectWork.Font = new global::System.Drawing.Font("微软雅黑", 12F);
            this.dComboBoxSelectWork.HoverColor = global::System.Drawing.Color.Empty;
            this.dComboBoxSelectWork.HoverImage = null;
            this.dComboBoxSelectWork.InnerListBox.BackColor = global::System.Drawing.Color.Transparent;
            this.dComboBoxSelectWork.InnerListBox.Borders.AllColor = global::System.Drawing.Color.Silver;
            this.dComboBoxSelectWork.InnerListBox.Borders.BottomColor = global::System.Drawing.Color.Silver;
            this.dComboBoxSelectWork.InnerListBox.Borders.LeftColor = global::System.Drawing.Color.Silver;
            this.dComboBoxSelectWork.InnerListBox.Borders.RightColor = global::System.Drawing.Color.Silver;
            this.dComboBoxSelectWork.InnerListBox.Borders.TopColor = global::System.Drawing.Color.Silver;
            this.dComboBoxSelectWork.InnerListBox.Location = new global::System.Drawing.Point(0, 0);
            this.dComboBoxSelectWork.InnerListBox.Name = "";
            this.dComboBoxSelectWork.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxSelectWork.InnerListBox.SelectedItemBackColor = global::System.Drawing.Color.Empty;
            this.dComboBoxSelectWork.InnerListBox.SelectedItemForeColor = global::System.Drawing.Color.Empty;
            this.dComboBoxSelectWork.InnerListBox.TabIndex = 0;
            this.dComboBoxSelectWork.InnerListBox.Value = 0D;
            this.dComboBoxSelectWork.IsDrawText = false;
            this.dComboBoxSelectWork.ItemHoverBackColor = global::System.Drawing.Color.FromArgb(51, 153, 255);
            this.dComboBoxSelectWork.Location = new global::System.Drawing.Point(598, 10);
            this.dComboBoxSelectWork.Name = "dComboBoxSelectWork";
            this.dComboBoxSelectWork.NormalImage = null;
            this.dComboBoxSelectWork.PaddingLeft = 2;
            this.dComboBoxSelectWork.PressColor = global::System.Drawing.Color.Empty;
            this.dComboBoxSelectWork.PressedImage = null;
            this.dComboBoxSelectWork.Radius = 0;
            this.dComboBoxSelectWork.SelectedIndex = -1;
            this.dComboBoxSelectWork.ShowArrow = true;
            this.dComboBoxSelectWork.ShowButtonBorder = true;
            this.dComboBoxSelectWork.Size = new global::System.Drawing.Size(152, 40);
            this.dComboBoxSelectWork.TabIndex = 29;
            this.dComboBoxSelectWork.Text = "dSkinComboBox1";
            this.dComboBoxSelectWork.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxSelectWork.TextPadding = 3;
            this.dComboBoxSelectWork.ToolStripDropDown.BorderColor = global::System.Drawing.Color.DarkGray;
            this.dComboBoxSelectWork.ToolStripDropDown.LayoutStyle = global::System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.dComboBoxSelectWork.ToolStripDropDown.MinimumSize = new global::System.Drawing.Size(18, 18);
            this.dComboBoxSelectWork.ToolStripDropDown.Name = "";
            this.dComboBoxSelectWork.ToolStripDropDown.Padding = new global::System.Windows.Forms.Padding(0);
            this.dComboBoxSelectWork.ToolStripDropDown.Resizable = false;
            this.dComboBoxSelectWork.ToolStripDropDown.ResizeGridColor = global::System.Drawing.Color.FromArgb(125, 125, 125);
            this.dComboBoxSelectWork.ToolStripDropDown.ResizeGridSize = new global::System.Drawing.Size(16, 16);
            this.dComboBoxSelectWork.ToolStripDropDown.Size = new global::System.Drawing.Size(18, 18);
            this.dComboBoxSelectWork.ToolStripDropDown.WhereIsResizeGrid = global::DSkin.ResizeGridLocation.RightBottom;
            this.dComboBoxSelectWork.ValueMember = null;
            // 
            // dButtonResetQuery
            // 
            this.dButtonResetQuery.Anchor = global::System.Windows.Forms.AnchorStyles.Right;
            this.dButtonResetQuery.BaseColor = global::System.Drawing.Color.FromArgb(35, 159, 253);
            this.dButtonResetQuery.ButtonBorderColor = global::System.Drawing.Color.FromArgb(35, 159, 253);
            this.dButtonResetQuery.ButtonBorderWidth = 1;
            this.dButtonResetQuery.DialogResult = global::System.Windows.Forms.DialogResult.None;
            this.dButtonResetQuery.Font = new global::System.Drawing.Font("微软雅黑", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dButtonResetQuery.ForeColor = global::System.Drawing.Color.White;
            this.dButtonResetQuery.HoverColor = global::System.Drawing.Color.Empty;
            this.dButtonResetQuery.HoverImage = null;
            this.dButtonResetQuery.Location = new global::System.Drawing.Point(1170, 10);
            this.dButtonResetQuery.Name = "dButtonResetQuery";
            this.dButtonResetQuery.NormalImage = null;
            this.dButtonResetQuery.PressColor = global::System.Drawing.Color.Empty;
            this.dButtonResetQuery.PressedImage = null;
            this.dButtonResetQuery.Radius = 5;
            this.dButtonResetQuery.ShowButtonBorder = true;
            this.dButtonResetQuery.Size = new global::System.Drawing.Size(100, 40);
            this.dButtonResetQuery.TabIndex = 27;
            this.dButtonResetQuery.Text = "重置";
            this.dButtonResetQuery.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonResetQuery.TextPadding = 0;
            this.dButtonResetQuery.Click += new global::System.EventHandler(this.DButtonResetQuery_Click);
            // 
            // dButtonWorkOrder
            // 
            this.dButtonWorkOrder.Anchor = global::System.Windows.Forms.AnchorStyles.Left;
            this.dButtonWorkOrder.BaseColor = global::System.Drawing.Color.FromArgb(254, 86, 35);
            this.dButtonWorkOrder.ButtonBorderColor = global::System.Drawing.Color.FromArgb(254, 86, 35);
            this.dButtonWorkOrder.ButtonBorderWidth = 1;
            this.dButtonWorkOrder.DialogResult = global::System.Windows.Forms.DialogResult.None;
            this.dButtonWorkOrder.Font = new global::System.Drawing.Font("微软雅黑", 12F);
            this.dButtonWorkOrder.ForeColor = global::System.Drawing.Color.White;
            this.dButtonWorkOrder.HoverColor = global::System.Drawing.Color.Empty;
            this.dButtonWorkOrder.HoverImage = null;
            this.dButtonWorkOrder.Location = new global::System.Drawing.Point(10, 10);
            this.dButtonWorkOrder.Name = "dButtonWorkOrder";
            this.dButtonWorkOrder.NormalImage = null;
            this.dButtonWorkOrder.PressColor = global::System.Drawing.Color.Empty;
            this.dButtonWorkOrder.PressedImage = null;
            this.dButtonWorkOrder.Radius = 5;
            this.dButtonWorkOrder.ShowButtonBorder = true;
            this.dButtonWorkOrder.Size = new global::System.Drawing.Size(100, 40);
            this.dButtonWorkOrder.TabIndex = 25;
            this.dButtonWorkOrder.Text = "导入";
            this.dButtonWorkOrder.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonWorkOrder.TextPadding = 0;
            this.dButtonWorkOrder.Click += new global::System.EventHandler(this.DButtonInsert_Click);
            // 
            // dButtonSyncData
            // 
            this.dButtonSyncData.Anchor = global::System.Windows.Forms.AnchorStyles.Left;
            this.dButtonSyncData.BaseColor = global::System.Drawing.Color.FromArgb(0, 149, 135);
            this.dButtonSyncData.ButtonBorderColor = global::System.Drawing.Color.FromArgb(0, 149, 135);
            this.dButtonSyncData.ButtonBorderWidth = 1;
            this.dButtonSyncData.DialogResult = global::System.Windows.Forms.DialogResult.None;
            this.dButtonSyncData.Font = new global::System.Drawing.Font("微软雅黑", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dButtonSyncData.ForeColor = global::System.Drawing.Color.White;
            this.dButtonSyncData.HoverColor = global::System.Drawing.Color.Empty;
            this.dButtonSyncData.HoverImage = null;
            this.dButtonSyncData.Location = new global::System.Drawing.Point(120, 10);
            this.dButtonSyncData.Name = "dButtonSyncData";
            this.dButtonSyncData.NormalImage = null;
            this.dButtonSyncData.PressColor = global::System.Drawing.Color.Empty;
            this.dButtonSyncData.PressedImage = null;
            this.dButtonSyncData.Radius = 10;
            this.dButtonSyncData.ShowButtonBorder = true;
            this.dButtonSyncData.Size = new global::System.Drawing.Size(100, 40);
            this.dButtonSyncData.TabIndex = 1;
            this.dButtonSyncData.Text = "同步数据";
            this.dButtonSyncData.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonSyncData.TextPadding = 0;
            this.dButtonSyncData.Visible = false;
            this.dButtonSyncData.Click += new global::System.EventHandler(this.DButtonSyncData_Click);
            // 
            // dTabBarMainPage
            // 
            this.dTabBarMainPage.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.dTabBarMainPage.EnabledLayoutContent = true;
            this.dTabBarMainPage.Items.AddRange(new global::DSkin.DirectUI.DuiBaseControl[] {
            this.dTabItemHome,
            this.dTabItemCensus,
            this.dTabItemOperation,
            this.dTabItemQuery,
            this.dTabItemManage});
            this.dTabBarMainPage.Location = new global::System.Drawing.Point(0, 0);
            this.dTabBarMainPage.Margin = new global::System.Windows.Forms.Padding(0);
            this.dTabBarMainPage.Name = "dTabBarMainPage";
            this.dTabBarMainPage.Orientation = global::System.Windows.Forms.Orientation.Vertical;
            this.dTabBarMainPage.Size = new global::System.Drawing.Size(80, 737);
            this.dTabBarMainPage.TabControl = this.dTabControlMain;
            this.dTabBarMainPage.TabIndex = 0;
            this.dTabBarMainPage.Text = "dSkinTabBar1";
            // 
            // dTabItemHome
            // 
            this.dTabItemHome.BackColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemHome.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
            this.dTabItemHome.BackgroundRender.BorderColor = global::System.Drawing.Color.Transparent;
            this.dTabItemHome.BackgroundRender.BorderWidth = 0;
            this.dTabItemHome.BaseColor = global::System.Drawing.Color.Empty;
            this.dTabItemHome.Borders.AllWidth = 0;
            this.dTabItemHome.Borders.BottomWidth = 0;
            this.dTabItemHome.Borders.LeftWidth = 0;
            this.dTabItemHome.Borders.RightWidth = 0;
            this.dTabItemHome.Borders.TopWidth = 0;
            this.dTabItemHome.ButtonBorderColor = global::System.Drawing.Color.Empty;
            this.dTabItemHome.ButtonBorderWidth = 0;
            this.dTabItemHome.EffectColor = global::System.Drawing.Color.Transparent;
            this.dTabItemHome.Font = new global::System.Drawing.Font("微软雅黑", 12F);
            this.dTabItemHome.ForeColor = global::System.Drawing.Color.FromArgb(0, 51, 102);
            this.dTabItemHome.HoverColor = global::System.Drawing.Color.Empty;
            this.dTabItemHome.Image = global::ICRSystem.Properties.Resources.MainForm_DisplaySelect;
            this.dTabItemHome.ImageOffset = new global::System.Drawing.Point(0, 10);
            this.dTabItemHome.ImageSize = new global::System.Drawing.Size(30, 30);
            this.dTabItemHome.Location = new global::System.Drawing.Point(0, 0);
            this.dTabItemHome.Name = "dTabItemHome";
            this.dTabItemHome.NormaledBackColor = global::System.Drawing.Color.FromArgb(180, 0, 0, 0);
            this.dTabItemHome.NormaledForeColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemHome.NormaledImage = global::ICRSystem.Properties.Resources.MainForm_DisplayNormal;
            this.dTabItemHome.PressColor = global::System.Drawing.Color.Empty;
            this.dTabItemHome.Radius = 0;
            this.dTabItemHome.RoundStyle = global::DSkin.Common.RoundStyle.None;
            this.dTabItemHome.SelectedBackColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemHome.SelectedForeColor = global::System.Drawing.Color.FromArgb(0, 51, 102);
            this.dTabItemHome.SelectedImage = global::ICRSystem.Properties.Resources.MainForm_DisplaySelect;
            this.dTabItemHome.ShowBorder = false;
            this.dTabItemHome.ShowButtonBorder = true;
            this.dTabItemHome.Size = new global::System.Drawing.Size(80, 80);
            this.dTabItemHome.TabPage = this.dTabPageHome;
            this.dTabItemHome.Tag = "display";
            this.dTabItemHome.Text = "主页";
            this.dTabItemHome.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dTabItemHome.TextInnerPadding = new global::System.Windows.Forms.Padding(0, 40, 0, 0);
            // 
            // dTabItemCensus
            // 
            this.dTabItemCensus.BackColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemCensus.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
            this.dTabItemCensus.BackgroundRender.BorderColor = global::System.Drawing.Color.Transparent;
            this.dTabItemCensus.BackgroundRender.BorderWidth = 0;
            this.dTabItemCensus.BaseColor = global::System.Drawing.Color.Empty;
            this.dTabItemCensus.Borders.AllWidth = 0;
            this.dTabItemCensus.Borders.BottomWidth = 0;
            this.dTabItemCensus.Borders.LeftWidth = 0;
            this.dTabItemCensus.Borders.RightWidth = 0;
            this.dTabItemCensus.Borders.TopWidth = 0;
            this.dTabItemCensus.ButtonBorderColor = global::System.Drawing.Color.Empty;
            this.dTabItemCensus.ButtonBorderWidth = 0;
            this.dTabItemCensus.EffectColor = global::System.Drawing.Color.Transparent;
            this.dTabItemCensus.Font = new global::System.Drawing.Font("微软雅黑", 12F);
            this.dTabItemCensus.ForeColor = global::System.Drawing.Color.FromArgb(0, 51, 102);
            this.dTabItemCensus.HoverColor = global::System.Drawing.Color.Empty;
            this.dTabItemCensus.Image = global::ICRSystem.Properties.Resources.MainForm_CensusSelect;
            this.dTabItemCensus.ImageOffset = new global::System.Drawing.Point(0, 10);
            this.dTabItemCensus.ImageSize = new global::System.Drawing.Size(30, 30);
            this.dTabItemCensus.Location = new global::System.Drawing.Point(0, 80);
            this.dTabItemCensus.Name = "dTabItemCensus";
            this.dTabItemCensus.NormaledBackColor = global::System.Drawing.Color.FromArgb(180, 0, 0, 0);
            this.dTabItemCensus.NormaledForeColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemCensus.NormaledImage = global::ICRSystem.Properties.Resources.MainForm_CensusNormal;
            this.dTabItemCensus.PressColor = global::System.Drawing.Color.Empty;
            this.dTabItemCensus.Radius = 0;
            this.dTabItemCensus.RoundStyle = global::DSkin.Common.RoundStyle.None;
            this.dTabItemCensus.SelectedBackColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemCensus.SelectedForeColor = global::System.Drawing.Color.FromArgb(0, 51, 102);
            this.dTabItemCensus.SelectedImage = global::ICRSystem.Properties.Resources.MainForm_CensusSelect;
            this.dTabItemCensus.ShowBorder = false;
            this.dTabItemCensus.ShowButtonBorder = true;
            this.dTabItemCensus.Size = new global::System.Drawing.Size(80, 80);
            this.dTabItemCensus.TabIndex = 6;
            this.dTabItemCensus.TabPage = this.dTabPageCensus;
            this.dTabItemCensus.Tag = "census";
            this.dTabItemCensus.Text = "统计";
            this.dTabItemCensus.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dTabItemCensus.TextInnerPadding = new global::System.Windows.Forms.Padding(0, 35, 0, 0);
            this.dTabItemCensus.Visible = false;
            // 
            // dTabItemOperation
            // 
            this.dTabItemOperation.BackColor = global::System.Drawing.Color.FromArgb(180, 0, 0, 0);
            this.dTabItemOperation.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
            this.dTabItemOperation.BackgroundRender.BorderColor = global::System.Drawing.Color.Transparent;
            this.dTabItemOperation.BackgroundRender.BorderWidth = 0;
            this.dTabItemOperation.BaseColor = global::System.Drawing.Color.Empty;
            this.dTabItemOperation.Borders.AllWidth = 0;
            this.dTabItemOperation.Borders.BottomWidth = 0;
            this.dTabItemOperation.Borders.LeftWidth = 0;
            this.dTabItemOperation.Borders.RightWidth = 0;
            this.dTabItemOperation.Borders.TopWidth = 0;
            this.dTabItemOperation.ButtonBorderColor = global::System.Drawing.Color.Empty;
            this.dTabItemOperation.ButtonBorderWidth = 0;
            this.dTabItemOperation.EffectColor = global::System.Drawing.Color.Transparent;
            this.dTabItemOperation.Font = new global::System.Drawing.Font("微软雅黑", 12F);
            this.dTabItemOperation.ForeColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemOperation.HoverColor = global::System.Drawing.Color.Empty;
            this.dTabItemOperation.Image = global::ICRSystem.Properties.Resources.MainForm_OperationNormal;
            this.dTabItemOperation.ImageOffset = new global::System.Drawing.Point(0, 10);
            this.dTabItemOperation.ImageSize = new global::System.Drawing.Size(30, 30);
            this.dTabItemOperation.Location = new global::System.Drawing.Point(0, 80);
            this.dTabItemOperation.Name = "dTabItemOperation";
            this.dTabItemOperation.NormaledBackColor = global::System.Drawing.Color.FromArgb(180, 0, 0, 0);
            this.dTabItemOperation.NormaledForeColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemOperation.NormaledImage = global::ICRSystem.Properties.Resources.MainForm_OperationNormal;
            this.dTabItemOperation.PressColor = global::System.Drawing.Color.Empty;
            this.dTabItemOperation.Radius = 0;
            this.dTabItemOperation.RoundStyle = global::DSkin.Common.RoundStyle.None;
            this.dTabItemOperation.SelectedBackColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemOperation.SelectedForeColor = global::System.Drawing.Color.FromArgb(0, 51, 102);
            this.dTabItemOperation.SelectedImage = global::ICRSystem.Properties.Resources.MainForm_OperationSelect;
            this.dTabItemOperation.ShowBorder = false;
            this.dTabItemOperation.ShowButtonBorder = true;
            this.dTabItemOperation.Size = new global::System.Drawing.Size(80, 80);
            this.dTabItemOperation.TabIndex = 3;
            this.dTabItemOperation.TabPage = this.dTabPageoperation;
            this.dTabItemOperation.Tag = "replace";
            this.dTabItemOperation.Text = "操作";
            this.dTabItemOperation.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dTabItemOperation.TextInnerPadding = new global::System.Windows.Forms.Padding(0, 35, 0, 0);
            this.dTabItemOperation.Visible = false;
            // 
            // dTabItemQuery
            // 
            this.dTabItemQuery.BackColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemQuery.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
            this.dTabItemQuery.BackgroundRender.BorderColor = global::System.Drawing.Color.Transparent;
            this.dTabItemQuery.BackgroundRender.BorderWidth = 0;
            this.dTabItemQuery.BaseColor = global::System.Drawing.Color.Empty;
            this.dTabItemQuery.Borders.AllWidth = 0;
            this.dTabItemQuery.Borders.BottomWidth = 0;
            this.dTabItemQuery.Borders.LeftWidth = 0;
            this.dTabItemQuery.Borders.RightWidth = 0;
            this.dTabItemQuery.Borders.TopWidth = 0;
            this.dTabItemQuery.ButtonBorderColor = global::System.Drawing.Color.Empty;
            this.dTabItemQuery.ButtonBorderWidth = 0;
            this.dTabItemQuery.EffectColor = global::System.Drawing.Color.Transparent;
            this.dTabItemQuery.Font = new global::System.Drawing.Font("微软雅黑", 12F);
            this.dTabItemQuery.ForeColor = global::System.Drawing.Color.FromArgb(0, 51, 102);
            this.dTabItemQuery.HoverColor = global::System.Drawing.Color.Empty;
            this.dTabItemQuery.Image = global::ICRSystem.Properties.Resources.MainForm_QuerySelect;
            this.dTabItemQuery.ImageOffset = new global::System.Drawing.Point(0, 10);
            this.dTabItemQuery.ImageSize = new global::System.Drawing.Size(30, 30);
            this.dTabItemQuery.Location = new global::System.Drawing.Point(0, 160);
            this.dTabItemQuery.Name = "dTabItemQuery";
            this.dTabItemQuery.NormaledBackColor = global::System.Drawing.Color.FromArgb(180, 0, 0, 0);
            this.dTabItemQuery.NormaledForeColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemQuery.NormaledImage = global::ICRSystem.Properties.Resources.MainForm_QueryNormal;
            this.dTabItemQuery.PressColor = global::System.Drawing.Color.Empty;
            this.dTabItemQuery.Radius = 0;
            this.dTabItemQuery.RoundStyle = global::DSkin.Common.RoundStyle.None;
            this.dTabItemQuery.SelectedBackColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemQuery.SelectedForeColor = global::System.Drawing.Color.FromArgb(0, 51, 102);
            this.dTabItemQuery.SelectedImage = global::ICRSystem.Properties.Resources.MainForm_QuerySelect;
            this.dTabItemQuery.ShowBorder = false;
            this.dTabItemQuery.ShowButtonBorder = true;
            this.dTabItemQuery.Size = new global::System.Drawing.Size(80, 80);
            this.dTabItemQuery.TabIndex = 5;
            this.dTabItemQuery.TabPage = this.dTabPageQuery;
            this.dTabItemQuery.Tag = "query";
            this.dTabItemQuery.Text = "查询";
            this.dTabItemQuery.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dTabItemQuery.TextInnerPadding = new global::System.Windows.Forms.Padding(0, 35, 0, 0);
            this.dTabItemQuery.Visible = false;
            // 
            // dTabItemManage
            // 
            this.dTabItemManage.BackColor = global::System.Drawing.Color.FromArgb(180, 0, 0, 0);
            this.dTabItemManage.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
            this.dTabItemManage.BackgroundRender.BorderColor = global::System.Drawing.Color.Transparent;
            this.dTabItemManage.BackgroundRender.BorderWidth = 0;
            this.dTabItemManage.BaseColor = global::System.Drawing.Color.Empty;
            this.dTabItemManage.Borders.AllWidth = 0;
            this.dTabItemManage.Borders.BottomWidth = 0;
            this.dTabItemManage.Borders.LeftWidth = 0;
            this.dTabItemManage.Borders.RightWidth = 0;
            this.dTabItemManage.Borders.TopWidth = 0;
            this.dTabItemManage.ButtonBorderColor = global::System.Drawing.Color.Empty;
            this.dTabItemManage.ButtonBorderWidth = 0;
            this.dTabItemManage.EffectColor = global::System.Drawing.Color.Transparent;
            this.dTabItemManage.Font = new global::System.Drawing.Font("微软雅黑", 12F);
            this.dTabItemManage.ForeColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemManage.HoverColor = global::System.Drawing.Color.Empty;
            this.dTabItemManage.Image = global::ICRSystem.Properties.Resources.MainForm_DeviceNormal;
            this.dTabItemManage.ImageOffset = new global::System.Drawing.Point(0, 10);
            this.dTabItemManage.ImageSize = new global::System.Drawing.Size(30, 30);
            this.dTabItemManage.Location = new global::System.Drawing.Point(0, 80);
            this.dTabItemManage.Name = "dTabItemManage";
            this.dTabItemManage.NormaledBackColor = global::System.Drawing.Color.FromArgb(180, 0, 0, 0);
            this.dTabItemManage.NormaledForeColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemManage.NormaledImage = global::ICRSystem.Properties.Resources.MainForm_DeviceNormal;
            this.dTabItemManage.PressColor = global::System.Drawing.Color.Empty;
            this.dTabItemManage.Radius = 0;
            this.dTabItemManage.RoundStyle = global::DSkin.Common.RoundStyle.None;
            this.dTabItemManage.SelectedBackColor = global::System.Drawing.Color.FromArgb(160, 255, 255, 255);
            this.dTabItemManage.SelectedForeColor = global::System.Drawing.Color.FromArgb(0, 51, 102);
            this.dTabItemManage.SelectedImage = global::ICRSystem.Properties.Resources.MainForm_DeviceSelect;
            this.dTabItemManage.ShowBorder = false;
            this.dTabItemManage.ShowButtonBorder = true;
            this.dTabItemManage.Size = new global::System.Drawing.Size(80, 80);
            this.dTabItemManage.TabIndex = 4;
            this.dTabItemManage.TabPage = this.dTabPageManage;
            this.dTabItemManage.Tag = "device";
            this.dTabItemManage.Text = "管理";
            this.dTabItemManage.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.dTabItemManage.TextInnerPadding = new global::System.Windows.Forms.Padding(0, 35, 0, 0);
            // 
            // niTray
            // 
            this.niTray.ContextMenuStrip = this.cmsTray;
            this.niTray.Text = "MasterRoutine";
            this.niTray.MouseDoubleClick += new global::System.Windows.Forms.MouseEventHandler(this.NiTray_MouseDoubleClick);
            // 
            // cmsTray
            // 
            this.cmsTray.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsmiTraySettings,
            this.tsmiTrayDebug,
            this.tsmiTrayAbout,
            this.tsmi,
            this.tsmiTrayShow,
            this.tsmiTrayExit});
            this.cmsTray.Name = "cmsTray";
            this.cmsTray.Size = new global::System.Drawing.Size(101, 120);
            // 
            // tsmiTraySettings
            // 
            this.tsmiTraySettings.Image = global::ICRSystem.Properties.Resources.MainForm_cmsTray_Setting;
            this.tsmiTraySettings.Name = "tsmiTraySettings";
            this.tsmiTraySettings.Size = new global::System.Drawing.Size(100, 22);
            this.tsmiTraySettings.Text = "设置";
            this.tsmiTraySettings.Click += new global::System.EventHandler(this.TsmiTraySettings_Click);
            // 
            // tsmiTrayDebug
            // 
            this.tsmiTrayDebug.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsmiTrayShowDebugLog});
            this.tsmiTrayDebug.Image = ICRSystem.Properties.Resources.MainForm_cmsTray_Debug;
            this.tsmiTrayDebug.Name = "tsmiTrayDebug";
            this.tsmiTrayDebug.Size = new System.Drawing.Size(100, 22);
            this.tsmiTrayDebug.Text = "调试";
            // 
            // tsmiTrayShowDebugLog
            // 
            this.tsmiTrayShowDebugLog.Image = ICRSystem.Properties.Resources.MainForm_cmsTray_Debug_Logs;
            this.tsmiTrayShowDebugLog.Name = "tsmiTrayShowDebugLog";
            this.tsmiTrayShowDebugLog.Size = new System.Drawing.Size(133, 22);
            this.tsmiTrayShowDebugLog.Text = "调试日志...";
            this.tsmiTrayShowDebugLog.Click += new global::System.EventHandler(this.TsmiTrayShowDebugLog_Click);
            // 
            // tsmiTrayAbout
            // 
            this.tsmiTrayAbout.Image = ICRSystem.Properties.Resources.MainForm_cmsTray_About;
            this.tsmiTrayAbout.Name = "tsmiTrayAbout";
            this.tsmiTrayAbout.Size = new System.Drawing.Size(100, 22);
            this.tsmiTrayAbout.Text = "关于";
            this.tsmiTrayAbout.Click += new global::System.EventHandler(this.TsmiTrayAbout_Click);
            // 
            // tsmi
            // 
            this.tsmi.Name = "tsmi";
            this.tsmi.Size = new System.Drawing.Size(97, 6);
            // 
            // tsmiTrayShow
            // 
            this.tsmiTrayShow.Image = global::ICRSystem.Properties.Resources.MainForm_cmsTray_display;
            this.tsmiTrayShow.Name = "tsmiTrayShow";
            this.tsmiTrayShow.Size = new global::System.Drawing.Size(100, 22);
            this.tsmiTrayShow.Text = "显示";
            this.tsmiTrayShow.Click += new global::System.EventHandler(this.TsmiTrayShow_Click);
            // 
            // tsmiTrayExit
            // 
            this.tsmiTrayExit.Image = global::ICRSystem.Properties.Resources.MainForm_cmsTray_Signout;
            this.tsmiTrayExit.Name = "tsmiTrayExit";
            this.tsmiTrayExit.Size = new global::System.Drawing.Size(100, 22);
            this.tsmiTrayExit.Text = "退出";
            this.tsmiTrayExit.Click += new global::System.EventHandler(this.TsmiTrayExit_Click);
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new global::System.EventHandler(this.Timer_Tick);
            // 
            // cmsMore
            // 
            this.cmsMore.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsmiMoreSettings,
            this.tsmiMoreParameter,
            this.tsmiMoreMasterData,
            this.tsmiMoreCamera,
            this.tsmiMoreUpdates,
            this.tsmiMoreDebug,
            this.tsmiMoreAbout});
            this.cmsMore.Name = "cmsTray";
            this.cmsMore.Size = new global::System.Drawing.Size(125, 158);
            // 
            // tsmiMoreSettings
            // 
            this.tsmiMoreSettings.Image = ICRSystem.Properties.Resources.MainForm_cmsTray_Setting;
            this.tsmiMoreSettings.Name = "tsmiMoreSettings";
            this.tsmiMoreSettings.Size = new System.Drawing.Size(124, 22);
            this.tsmiMoreSettings.Text = "软件设置";
            this.tsmiMoreSettings.Click += new global::System.EventHandler(this.TsmiTraySettings_Click);
            // 
            // tsmiMoreParameter
            // 
            this.tsmiMoreParameter.Image = ICRSystem.Properties.Resources.MainForm_cmsTray_Parameter;
            this.tsmiMoreParameter.Name = "tsmiMoreParameter";
            this.tsmiMoreParameter.Size = new System.Drawing.Size(124, 22);
            this.tsmiMoreParameter.Text = "软件参数";
            this.tsmiMoreParameter.Click += new global::System.EventHandler(this.TsmiMoreParameter_Click);
            // 
            // tsmiMoreMasterData
            // 
            this.tsmiMoreMasterData.Image = ICRSystem.Properties.Resources.MainForm_cmsTray_Debug_5;
            this.tsmiMoreMasterData.Name = "tsmiMoreMasterData";
            this.tsmiMoreMasterData.Size = new System.Drawing.Size(124, 22);
            this.tsmiMoreMasterData.Text = "信息管理";
            this.tsmiMoreMasterData.Click += new global::System.EventHandler(this.TsmiMoreMasterData_Click);
        }
    }
}
