namespace ICRSystem
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dPanelMainPage = new DSkin.Controls.DSkinPanel();
            this.dTabControlMain = new DSkin.Controls.DSkinTabControl();
            this.dTabPageHome = new DSkin.Controls.DSkinTabPage();
            this.dPanelDisplay = new DSkin.Controls.DSkinPanel();
            this.dTabControlHome = new DSkin.Controls.DSkinTabControl();
            this.dTabPageLiveDisplay = new DSkin.Controls.DSkinTabPage();
            this.dSkinPanel2 = new DSkin.Controls.DSkinPanel();
            this.dGridListScannerData = new DSkin.Controls.DSkinGridList();
            this.dListBoxCounter = new DSkin.Controls.DSkinListBox();
            this.dTabPagePrinterData = new DSkin.Controls.DSkinTabPage();
            this.dGridListPrinterData = new DSkin.Controls.DSkinGridList();
            this.dSkinPanel4 = new DSkin.Controls.DSkinPanel();
            this.dListBoxLogs = new DSkin.Controls.DSkinListBox();
            this.dSkinPanel1 = new DSkin.Controls.DSkinPanel();
            this.dButtonCheck = new DSkin.Controls.DSkinButton();
            this.dButtonSwitch = new DSkin.Controls.DSkinButton();
            this.dListBoxTask = new DSkin.Controls.DSkinListBox();
            this.dSkinLabel1 = new DSkin.Controls.DSkinLabel();
            this.dTabPageCensus = new DSkin.Controls.DSkinTabPage();
            this.dPanelCensus = new DSkin.Controls.DSkinPanel();
            this.dTabControlCensus = new DSkin.Controls.DSkinTabControl();
            this.dSkinTabPage2 = new DSkin.Controls.DSkinTabPage();
            this.dTabPageoperation = new DSkin.Controls.DSkinTabPage();
            this.dPanelOperation = new DSkin.Controls.DSkinPanel();
            this.dTabControlOperation = new DSkin.Controls.DSkinTabControl();
            this.dSkinTabPage4 = new DSkin.Controls.DSkinTabPage();
            this.dSkinPanel12 = new DSkin.Controls.DSkinPanel();
            this.dListBoxRecord = new DSkin.Controls.DSkinListBox();
            this.dSkinLabel8 = new DSkin.Controls.DSkinLabel();
            this.dSkinPanel9 = new DSkin.Controls.DSkinPanel();
            this.dSkinPanel13 = new DSkin.Controls.DSkinPanel();
            this.dButtonDelete = new DSkin.Controls.DSkinButton();
            this.dTextBoxDeleteCode = new DSkin.Controls.DSkinTextBox();
            this.dLabelDeleteCode = new DSkin.Controls.DSkinLabel();
            this.dComboBoxDeleteType = new DSkin.Controls.DSkinComboBox();
            this.dLabelDeleteType = new DSkin.Controls.DSkinLabel();
            this.dSkinLabel7 = new DSkin.Controls.DSkinLabel();
            this.dSkinPanel11 = new DSkin.Controls.DSkinPanel();
            this.dButtonUpdate = new DSkin.Controls.DSkinButton();
            this.dTextBoxUpdateNewCode = new DSkin.Controls.DSkinTextBox();
            this.dLabelUpdateNewCode = new DSkin.Controls.DSkinLabel();
            this.dTextBoxUpdateOldCode = new DSkin.Controls.DSkinTextBox();
            this.dLabelUpdateOldCode = new DSkin.Controls.DSkinLabel();
            this.dComboBoxUpdateType = new DSkin.Controls.DSkinComboBox();
            this.dLabelUpdateType = new DSkin.Controls.DSkinLabel();
            this.dSkinLabel6 = new DSkin.Controls.DSkinLabel();
            this.dSkinPanel10 = new DSkin.Controls.DSkinPanel();
            this.dButtonReprint = new DSkin.Controls.DSkinButton();
            this.dTextBoxReprint = new DSkin.Controls.DSkinTextBox();
            this.dLabelReprintTitle = new DSkin.Controls.DSkinLabel();
            this.dSkinLabel5 = new DSkin.Controls.DSkinLabel();
            this.dSkinTabPage3 = new DSkin.Controls.DSkinTabPage();
            this.dSkinPanel5 = new DSkin.Controls.DSkinPanel();
            this.dListBoxCheck = new DSkin.Controls.DSkinListBox();
            this.dSkinPanel8 = new DSkin.Controls.DSkinPanel();
            this.dButtonChecking = new DSkin.Controls.DSkinButton();
            this.dTextBoxResultData = new DSkin.Controls.DSkinTextBox();
            this.dSkinLabel4 = new DSkin.Controls.DSkinLabel();
            this.dSkinPanel3 = new DSkin.Controls.DSkinPanel();
            this.dSkinPanel7 = new DSkin.Controls.DSkinPanel();
            this.dGridListCheckData = new DSkin.Controls.DSkinGridList();
            this.dSkinPanel6 = new DSkin.Controls.DSkinPanel();
            this.dButtonSelect = new DSkin.Controls.DSkinButton();
            this.dTextBoxCheckData = new DSkin.Controls.DSkinTextBox();
            this.dComboBoxCheckType = new DSkin.Controls.DSkinComboBox();
            this.dTabPageQuery = new DSkin.Controls.DSkinTabPage();
            this.dPanelQuery = new DSkin.Controls.DSkinPanel();
            this.dPanelQueryList = new DSkin.Controls.DSkinPanel();
            this.dGridListQuery = new DSkin.Controls.DSkinGridList();
            this.dPanelQueryOptions = new DSkin.Controls.DSkinPanel();
            this.dButtonQuery = new DSkin.Controls.DSkinButton();
            this.dTextBoxQueryData = new DSkin.Controls.DSkinTextBox();
            this.dComboBoxQueryType = new DSkin.Controls.DSkinComboBox();
            this.dTabPageManage = new DSkin.Controls.DSkinTabPage();
            this.dPanelSetting = new DSkin.Controls.DSkinPanel();
            this.dTabControlManage = new DSkin.Controls.DSkinTabControl();
            this.dTabPagePackage = new DSkin.Controls.DSkinTabPage();
            this.dGridListWorkOrder = new DSkin.Controls.DSkinGridList();
            this.dPanelTaskList = new DSkin.Controls.DSkinPanel();
            this.dTextBoxQueryWork = new DSkin.Controls.DSkinTextBox();
            this.dButtonQueryOrder = new DSkin.Controls.DSkinButton();
            this.dComboBoxSelectWork = new DSkin.Controls.DSkinComboBox();
            this.dButtonResetQuery = new DSkin.Controls.DSkinButton();
            this.dButtonWorkOrder = new DSkin.Controls.DSkinButton();
            this.dButtonSyncData = new DSkin.Controls.DSkinButton();
            this.dTabBarMainPage = new DSkin.Controls.DSkinTabBar();
            this.dTabItemHome = new DSkin.Controls.DSkinTabItem();
            this.dTabItemCensus = new DSkin.Controls.DSkinTabItem();
            this.dTabItemOperation = new DSkin.Controls.DSkinTabItem();
            this.dTabItemQuery = new DSkin.Controls.DSkinTabItem();
            this.dTabItemManage = new DSkin.Controls.DSkinTabItem();
            this.niTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiTraySettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTrayDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTrayShowDebugLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTrayAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTrayShow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTrayExit = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.cmsMore = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiMoreSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoreParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoreMasterData = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoreCamera = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoreUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoreDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoreShowDebugLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoreAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.dPanelColorOptions = new DSkin.Controls.DSkinPanel();
            this.dListBoxColorOptions = new DSkin.Controls.DSkinListBox();
            this.dPanelMainPage.SuspendLayout();
            this.dTabControlMain.SuspendLayout();
            this.dTabPageHome.SuspendLayout();
            this.dPanelDisplay.SuspendLayout();
            this.dTabControlHome.SuspendLayout();
            this.dTabPageLiveDisplay.SuspendLayout();
            this.dSkinPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGridListScannerData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dListBoxCounter)).BeginInit();
            this.dTabPagePrinterData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGridListPrinterData)).BeginInit();
            this.dSkinPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dListBoxLogs)).BeginInit();
            this.dSkinPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dListBoxTask)).BeginInit();
            this.dTabPageCensus.SuspendLayout();
            this.dPanelCensus.SuspendLayout();
            this.dTabControlCensus.SuspendLayout();
            this.dTabPageoperation.SuspendLayout();
            this.dPanelOperation.SuspendLayout();
            this.dTabControlOperation.SuspendLayout();
            this.dSkinTabPage4.SuspendLayout();
            this.dSkinPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dListBoxRecord)).BeginInit();
            this.dSkinPanel9.SuspendLayout();
            this.dSkinPanel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxDeleteType.InnerListBox)).BeginInit();
            this.dSkinPanel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxUpdateType.InnerListBox)).BeginInit();
            this.dSkinPanel10.SuspendLayout();
            this.dSkinTabPage3.SuspendLayout();
            this.dSkinPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dListBoxCheck)).BeginInit();
            this.dSkinPanel8.SuspendLayout();
            this.dSkinPanel3.SuspendLayout();
            this.dSkinPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGridListCheckData)).BeginInit();
            this.dSkinPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxCheckType.InnerListBox)).BeginInit();
            this.dTabPageQuery.SuspendLayout();
            this.dPanelQuery.SuspendLayout();
            this.dPanelQueryList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGridListQuery)).BeginInit();
            this.dPanelQueryOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxQueryType.InnerListBox)).BeginInit();
            this.dTabPageManage.SuspendLayout();
            this.dPanelSetting.SuspendLayout();
            this.dTabControlManage.SuspendLayout();
            this.dTabPagePackage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGridListWorkOrder)).BeginInit();
            this.dPanelTaskList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxSelectWork.InnerListBox)).BeginInit();
            this.cmsTray.SuspendLayout();
            this.cmsMore.SuspendLayout();
            this.dPanelColorOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dListBoxColorOptions)).BeginInit();
            this.SuspendLayout();
            this.InitializeHomePage();
            this.InitializeOperationPage();
            this.InitializeQueryPage();
            this.InitializePackagePageAndMenus();
            this.InitializeWindow();
        }

        /// <summary>
        /// The main page: the tab control the tab bar switches, and the home page with the scanner
        /// data, counters, printer data, logs and the start of the work order panel.
        /// </summary>
        private void InitializeHomePage()
        {
            // 
            // dPanelMainPage
            // 
            this.dPanelMainPage.BackColor = System.Drawing.Color.Transparent;
            this.dPanelMainPage.Controls.Add(this.dTabControlMain);
            this.dPanelMainPage.Controls.Add(this.dTabBarMainPage);
            this.dPanelMainPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanelMainPage.Location = new System.Drawing.Point(0, 0);
            this.dPanelMainPage.Name = "dPanelMainPage";
            this.dPanelMainPage.Size = new System.Drawing.Size(1364, 737);
            this.dPanelMainPage.TabIndex = 0;
            this.dPanelMainPage.Text = "dSkinPanel1";
            // 
            // dTabControlMain
            // 
            this.dTabControlMain.BitmapCache = false;
            this.dTabControlMain.Controls.Add(this.dTabPageHome);
            this.dTabControlMain.Controls.Add(this.dTabPageCensus);
            this.dTabControlMain.Controls.Add(this.dTabPageoperation);
            this.dTabControlMain.Controls.Add(this.dTabPageQuery);
            this.dTabControlMain.Controls.Add(this.dTabPageManage);
            this.dTabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabControlMain.ItemSize = new System.Drawing.Size(0, 1);
            this.dTabControlMain.Location = new System.Drawing.Point(80, 0);
            this.dTabControlMain.Name = "dTabControlMain";
            this.dTabControlMain.SelectedIndex = 0;
            this.dTabControlMain.Size = new System.Drawing.Size(1284, 737);
            this.dTabControlMain.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.dTabControlMain.TabIndex = 1;
            // 
            // dTabPageHome
            // 
            this.dTabPageHome.BackColor = System.Drawing.Color.Transparent;
            this.dTabPageHome.Controls.Add(this.dPanelDisplay);
            this.dTabPageHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabPageHome.Location = new System.Drawing.Point(0, 1);
            this.dTabPageHome.Name = "dTabPageHome";
            this.dTabPageHome.Size = new System.Drawing.Size(1284, 736);
            this.dTabPageHome.TabIndex = 0;
            this.dTabPageHome.TabItemImage = null;
            this.dTabPageHome.Text = "主页";
            // 
            // dPanelDisplay
            // 
            this.dPanelDisplay.BackColor = System.Drawing.Color.Transparent;
            this.dPanelDisplay.Controls.Add(this.dTabControlHome);
            this.dPanelDisplay.Controls.Add(this.dSkinPanel4);
            this.dPanelDisplay.Controls.Add(this.dSkinPanel1);
            this.dPanelDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanelDisplay.Location = new System.Drawing.Point(0, 0);
            this.dPanelDisplay.Name = "dPanelDisplay";
            this.dPanelDisplay.Size = new System.Drawing.Size(1284, 736);
            this.dPanelDisplay.TabIndex = 0;
            this.dPanelDisplay.Text = "dSkinPanel1";
            // 
            // dTabControlHome
            // 
            this.dTabControlHome.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.dTabControlHome.BitmapCache = false;
            this.dTabControlHome.Borders.AllColor = System.Drawing.Color.Gray;
            this.dTabControlHome.Controls.Add(this.dTabPageLiveDisplay);
            this.dTabControlHome.Controls.Add(this.dTabPagePrinterData);
            this.dTabControlHome.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dTabControlHome.HoverBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(36)))), ((int)(((byte)(50)))), ((int)(((byte)(33))))) };
            this.dTabControlHome.ItemSize = new System.Drawing.Size(150, 40);
            this.dTabControlHome.Location = new System.Drawing.Point(3, 3);
            this.dTabControlHome.Name = "dTabControlHome";
            this.dTabControlHome.NormalBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))) };
            this.dTabControlHome.PageImagePosition = DSkin.Controls.ePageImagePosition.Left;
            this.dTabControlHome.SelectedBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(204))))) };
            this.dTabControlHome.SelectedBottomLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(158)))), ((int)(((byte)(255)))));
            this.dTabControlHome.SelectedBottomLineHeight = ((uint)(2u));
            this.dTabControlHome.Size = new System.Drawing.Size(638, 730);
            this.dTabControlHome.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.dTabControlHome.TabIndex = 2;
            // 
            // dTabPageLiveDisplay
            // 
            this.dTabPageLiveDisplay.BackColor = System.Drawing.Color.Transparent;
            this.dTabPageLiveDisplay.Controls.Add(this.dSkinPanel2);
            this.dTabPageLiveDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabPageLiveDisplay.Location = new System.Drawing.Point(0, 40);
            this.dTabPageLiveDisplay.Name = "dTabPageLiveDisplay";
            this.dTabPageLiveDisplay.Size = new System.Drawing.Size(638, 690);
            this.dTabPageLiveDisplay.TabIndex = 0;
            this.dTabPageLiveDisplay.TabItemImage = null;
            this.dTabPageLiveDisplay.Text = "扫描数据";
            // 
            // dSkinPanel2
            // 
            this.dSkinPanel2.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel2.Controls.Add(this.dGridListScannerData);
            this.dSkinPanel2.Controls.Add(this.dListBoxCounter);
            this.dSkinPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinPanel2.Location = new System.Drawing.Point(0, 0);
            this.dSkinPanel2.Name = "dSkinPanel2";
            this.dSkinPanel2.Size = new System.Drawing.Size(638, 690);
            this.dSkinPanel2.TabIndex = 0;
            this.dSkinPanel2.Text = "dSkinPanel2";
            // 
            // dGridListScannerData
            // 
            this.dGridListScannerData.ColumnHeight = 30;
            this.dGridListScannerData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGridListScannerData.DoubleItemsBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.dGridListScannerData.GridLineColor = System.Drawing.Color.Silver;
            this.dGridListScannerData.HeaderFont = new System.Drawing.Font("微软雅黑", 9F);
            this.dGridListScannerData.Location = new System.Drawing.Point(0, 0);
            this.dGridListScannerData.Name = "dGridListScannerData";
            this.dGridListScannerData.RowHeight = 30;
            this.dGridListScannerData.Size = new System.Drawing.Size(318, 690);
            this.dGridListScannerData.TabIndex = 1;
            // 
            // dListBoxCounter
            // 
            this.dListBoxCounter.BackColor = System.Drawing.Color.Transparent;
            this.dListBoxCounter.Borders.LeftColor = System.Drawing.Color.Gray;
            this.dListBoxCounter.Dock = System.Windows.Forms.DockStyle.Right;
            this.dListBoxCounter.Location = new System.Drawing.Point(318, 0);
            this.dListBoxCounter.Name = "dListBoxCounter";
            this.dListBoxCounter.ScrollBarWidth = 12;
            this.dListBoxCounter.Size = new System.Drawing.Size(320, 690);
            this.dListBoxCounter.TabIndex = 0;
            this.dListBoxCounter.Text = "dSkinListBox1";
            // 
            // dTabPagePrinterData
            // 
            this.dTabPagePrinterData.BackColor = System.Drawing.Color.Transparent;
            this.dTabPagePrinterData.Controls.Add(this.dGridListPrinterData);
            this.dTabPagePrinterData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabPagePrinterData.Location = new System.Drawing.Point(0, 40);
            this.dTabPagePrinterData.Name = "dTabPagePrinterData";
            this.dTabPagePrinterData.Size = new System.Drawing.Size(638, 690);
            this.dTabPagePrinterData.TabIndex = 1;
            this.dTabPagePrinterData.TabItemImage = null;
            this.dTabPagePrinterData.Text = "打印数据";
            // 
            // dGridListPrinterData
            // 
            this.dGridListPrinterData.ColumnHeight = 30;
            this.dGridListPrinterData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGridListPrinterData.DoubleItemsBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.dGridListPrinterData.GridLineColor = System.Drawing.Color.Silver;
            this.dGridListPrinterData.HeaderFont = new System.Drawing.Font("微软雅黑", 9F);
            this.dGridListPrinterData.Location = new System.Drawing.Point(0, 0);
            this.dGridListPrinterData.Name = "dGridListPrinterData";
            this.dGridListPrinterData.RowHeight = 30;
            this.dGridListPrinterData.Size = new System.Drawing.Size(638, 690);
            this.dGridListPrinterData.TabIndex = 0;
            // 
            // dSkinPanel4
            // 
            this.dSkinPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.dSkinPanel4.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel4.Borders.AllColor = System.Drawing.Color.Gray;
            this.dSkinPanel4.Controls.Add(this.dListBoxLogs);
            this.dSkinPanel4.Location = new System.Drawing.Point(643, 291);
            this.dSkinPanel4.Name = "dSkinPanel4";
            this.dSkinPanel4.Padding = new System.Windows.Forms.Padding(1);
            this.dSkinPanel4.Size = new System.Drawing.Size(638, 442);
            this.dSkinPanel4.TabIndex = 1;
            this.dSkinPanel4.Text = "dSkinPanel4";
            // 
            // dListBoxLogs
            // 
            this.dListBoxLogs.BackColor = System.Drawing.Color.Transparent;
            this.dListBoxLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dListBoxLogs.Location = new System.Drawing.Point(1, 1);
            this.dListBoxLogs.Name = "dListBoxLogs";
            this.dListBoxLogs.ScrollBarWidth = 12;
            this.dListBoxLogs.Size = new System.Drawing.Size(636, 440);
            this.dListBoxLogs.TabIndex = 0;
            this.dListBoxLogs.Text = "dSkinListBox1";
            // 
            // dSkinPanel1
            // 
            this.dSkinPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dSkinPanel1.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel1.Borders.AllColor = System.Drawing.Color.Gray;
            this.dSkinPanel1.Controls.Add(this.dButtonCheck);
            this.dSkinPanel1.Controls.Add(this.dButtonSwitch);
            this.dSkinPanel1.Controls.Add(this.dListBoxTask);
            this.dSkinPanel1.Controls.Add(this.dSkinLabel1);
            this.dSkinPanel1.Location = new System.Drawing.Point(643, 3);
            this.dSkinPanel1.Name = "dSkinPanel1";
            this.dSkinPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.dSkinPanel1.Size = new System.Drawing.Size(638, 285);
            this.dSkinPanel1.TabIndex = 0;
            this.dSkinPanel1.Text = "dSkinPanel1";
            // 
            // dButtonCheck
            // 
            this.dButtonCheck.AdaptImage = true;
            this.dButtonCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dButtonCheck.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(86)))), ((int)(((byte)(35)))));
            this.dButtonCheck.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(86)))), ((int)(((byte)(35)))));
            this.dButtonCheck.ButtonBorderWidth = 1;
            this.dButtonCheck.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonCheck.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dButtonCheck.ForeColor = System.Drawing.Color.White;
            this.dButtonCheck.HoverColor = System.Drawing.Color.Empty;
            this.dButtonCheck.HoverImage = null;
            this.dButtonCheck.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dButtonCheck.ImageOffset = new System.Drawing.Point(20, 0);
            this.dButtonCheck.ImageSize = new System.Drawing.Size(20, 20);
        }

        /// <summary>
        /// The rest of the check page (the expected-code query), the query page and the manage page.
        /// </summary>
        private void InitializeQueryPage()
        {
            this.dTextBoxResultData.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dTextBoxResultData.Location = new System.Drawing.Point(17, 15);
            this.dTextBoxResultData.Name = "dTextBoxResultData";
            this.dTextBoxResultData.Size = new System.Drawing.Size(495, 33);
            this.dTextBoxResultData.TabIndex = 18;
            this.dTextBoxResultData.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxResultData.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxResultData.WaterText = "";
            this.dTextBoxResultData.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dSkinLabel4
            // 
            this.dSkinLabel4.AutoSize = false;
            this.dSkinLabel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dSkinLabel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinLabel4.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dSkinLabel4.Location = new System.Drawing.Point(1, 1);
            this.dSkinLabel4.Name = "dSkinLabel4";
            this.dSkinLabel4.Size = new System.Drawing.Size(636, 40);
            this.dSkinLabel4.TabIndex = 2;
            this.dSkinLabel4.Text = "扫码校验";
            this.dSkinLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dSkinLabel4.TextInnerPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            // 
            // dSkinPanel3
            // 
            this.dSkinPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left)));
            this.dSkinPanel3.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel3.Borders.AllColor = System.Drawing.Color.Gray;
            this.dSkinPanel3.Controls.Add(this.dSkinPanel7);
            this.dSkinPanel3.Controls.Add(this.dSkinPanel6);
            this.dSkinPanel3.Location = new System.Drawing.Point(3, 3);
            this.dSkinPanel3.Name = "dSkinPanel3";
            this.dSkinPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.dSkinPanel3.Size = new System.Drawing.Size(638, 690);
            this.dSkinPanel3.TabIndex = 26;
            this.dSkinPanel3.Text = "dSkinPanel3";
            // 
            // dSkinPanel7
            // 
            this.dSkinPanel7.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel7.Controls.Add(this.dGridListCheckData);
            this.dSkinPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinPanel7.Location = new System.Drawing.Point(1, 64);
            this.dSkinPanel7.Name = "dSkinPanel7";
            this.dSkinPanel7.Size = new System.Drawing.Size(636, 625);
            this.dSkinPanel7.TabIndex = 1;
            this.dSkinPanel7.Text = "dSkinPanel7";
            // 
            // dGridListCheckData
            // 
            this.dGridListCheckData.ColumnHeight = 30;
            this.dGridListCheckData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGridListCheckData.DoubleItemsBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.dGridListCheckData.GridLineColor = System.Drawing.Color.Silver;
            this.dGridListCheckData.HeaderFont = new System.Drawing.Font("微软雅黑", 9F);
            this.dGridListCheckData.Location = new System.Drawing.Point(0, 0);
            this.dGridListCheckData.Name = "dGridListCheckData";
            this.dGridListCheckData.RowHeight = 30;
            this.dGridListCheckData.Size = new System.Drawing.Size(636, 625);
            this.dGridListCheckData.TabIndex = 0;
            this.dGridListCheckData.Columns.Add(new DSkin.Controls.DSkinGridListColumn
            {
                Name = "序号",
                DataPropertyName = "Id",
                Width = 80
            });
            this.dGridListCheckData.Columns.Add(new DSkin.Controls.DSkinGridListColumn
            {
                Name = "类型",
                DataPropertyName = "CheckType",
                Width = 120
            });
            this.dGridListCheckData.Columns.Add(new DSkin.Controls.DSkinGridListColumn
            {
                Name = "条码",
                DataPropertyName = "Data",
                Width = 300
            });
            this.dGridListCheckData.Columns.Add(new DSkin.Controls.DSkinGridListColumn
            {
                Name = "结果",
                DataPropertyName = "Result",
                Width = 120
            });
            // 
            // dSkinPanel6
            // 
            this.dSkinPanel6.BackColor = System.Drawing.Color.Transparent;
            this.dSkinPanel6.Controls.Add(this.dButtonSelect);
            this.dSkinPanel6.Controls.Add(this.dTextBoxCheckData);
            this.dSkinPanel6.Controls.Add(this.dComboBoxCheckType);
            this.dSkinPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.dSkinPanel6.Location = new System.Drawing.Point(1, 1);
            this.dSkinPanel6.Name = "dSkinPanel6";
            this.dSkinPanel6.Size = new System.Drawing.Size(636, 63);
            this.dSkinPanel6.TabIndex = 0;
            this.dSkinPanel6.Text = "dSkinPanel6";
            // 
            // dButtonSelect
            // 
            this.dButtonSelect.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.dButtonSelect.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(159)))), ((int)(((byte)(253)))));
            this.dButtonSelect.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(159)))), ((int)(((byte)(253)))));
            this.dButtonSelect.ButtonBorderWidth = 1;
            this.dButtonSelect.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonSelect.ForeColor = System.Drawing.Color.White;
            this.dButtonSelect.HoverColor = System.Drawing.Color.Empty;
            this.dButtonSelect.HoverImage = null;
            this.dButtonSelect.Location = new System.Drawing.Point(518, 15);
            this.dButtonSelect.Name = "dButtonSelect";
            this.dButtonSelect.NormalImage = null;
            this.dButtonSelect.PressColor = System.Drawing.Color.Empty;
            this.dButtonSelect.PressedImage = null;
            this.dButtonSelect.Radius = 0;
            this.dButtonSelect.ShowButtonBorder = true;
            this.dButtonSelect.Size = new System.Drawing.Size(100, 33);
            this.dButtonSelect.TabIndex = 3;
            this.dButtonSelect.Text = "查询";
            this.dButtonSelect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonSelect.TextPadding = 0;
            this.dButtonSelect.Click += new System.EventHandler(this.DButtonSelect_Click);
            // 
            // dTextBoxCheckData
            // 
            this.dTextBoxCheckData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dTextBoxCheckData.BitmapCache = false;
            this.dTextBoxCheckData.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dTextBoxCheckData.Location = new System.Drawing.Point(225, 15);
            this.dTextBoxCheckData.Name = "dTextBoxCheckData";
            this.dTextBoxCheckData.Size = new System.Drawing.Size(287, 33);
            this.dTextBoxCheckData.TabIndex = 2;
            this.dTextBoxCheckData.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxCheckData.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxCheckData.WaterText = "";
            this.dTextBoxCheckData.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dComboBoxCheckType
            // 
            this.dComboBoxCheckType.AutoDrawSelecedItem = true;
            this.dComboBoxCheckType.ButtonBorderWidth = 1;
            this.dComboBoxCheckType.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dComboBoxCheckType.DisplayMember = null;
            this.dComboBoxCheckType.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dComboBoxCheckType.HoverColor = System.Drawing.Color.Empty;
            this.dComboBoxCheckType.HoverImage = null;
            this.dComboBoxCheckType.InnerListBox.BackColor = System.Drawing.Color.Transparent;
            this.dComboBoxCheckType.InnerListBox.Borders.AllColor = System.Drawing.Color.Silver;
            this.dComboBoxCheckType.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.dComboBoxCheckType.InnerListBox.Name = "";
            this.dComboBoxCheckType.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxCheckType.InnerListBox.TabIndex = 0;
            this.dComboBoxCheckType.IsDrawText = false;
            this.dComboBoxCheckType.ItemHoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.dComboBoxCheckType.Location = new System.Drawing.Point(17, 16);
            this.dComboBoxCheckType.Name = "dComboBoxCheckType";
            this.dComboBoxCheckType.NormalImage = null;
            this.dComboBoxCheckType.PaddingLeft = 2;
            this.dComboBoxCheckType.PressColor = System.Drawing.Color.Empty;
            this.dComboBoxCheckType.PressedImage = null;
            this.dComboBoxCheckType.Radius = 0;
            this.dComboBoxCheckType.SelectedIndex = -1;
            this.dComboBoxCheckType.ShowArrow = true;
            this.dComboBoxCheckType.ShowButtonBorder = true;
            this.dComboBoxCheckType.Size = new System.Drawing.Size(200, 30);
            this.dComboBoxCheckType.TabIndex = 1;
            this.dComboBoxCheckType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxCheckType.TextPadding = 3;
            this.dComboBoxCheckType.ValueMember = null;
            // 
            // dTabPageQuery
            // 
            this.dTabPageQuery.BackColor = System.Drawing.Color.Transparent;
            this.dTabPageQuery.Controls.Add(this.dPanelQuery);
            this.dTabPageQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabPageQuery.Location = new System.Drawing.Point(0, 1);
            this.dTabPageQuery.Name = "dTabPageQuery";
            this.dTabPageQuery.Size = new System.Drawing.Size(1284, 736);
            this.dTabPageQuery.TabIndex = 2;
            this.dTabPageQuery.TabItemImage = null;
            this.dTabPageQuery.Text = "查询";
            // 
            // dPanelQuery
            // 
            this.dPanelQuery.BackColor = System.Drawing.Color.Transparent;
            this.dPanelQuery.Controls.Add(this.dPanelQueryList);
            this.dPanelQuery.Controls.Add(this.dPanelQueryOptions);
            this.dPanelQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanelQuery.Location = new System.Drawing.Point(0, 0);
            this.dPanelQuery.Name = "dPanelQuery";
            this.dPanelQuery.Size = new System.Drawing.Size(1284, 736);
            this.dPanelQuery.TabIndex = 0;
            this.dPanelQuery.Text = "dPanelQuery";
            // 
            // dPanelQueryList
            // 
            this.dPanelQueryList.BackColor = System.Drawing.Color.Transparent;
            this.dPanelQueryList.Controls.Add(this.dGridListQuery);
            this.dPanelQueryList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanelQueryList.Location = new System.Drawing.Point(0, 60);
            this.dPanelQueryList.Name = "dPanelQueryList";
            this.dPanelQueryList.Size = new System.Drawing.Size(1284, 676);
            this.dPanelQueryList.TabIndex = 1;
            this.dPanelQueryList.Text = "dPanelQueryList";
            // 
            // dGridListQuery
            // 
            this.dGridListQuery.ColumnHeight = 30;
            this.dGridListQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dGridListQuery.DoubleItemsBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.dGridListQuery.GridLineColor = System.Drawing.Color.Silver;
            this.dGridListQuery.HeaderFont = new System.Drawing.Font("微软雅黑", 9F);
            this.dGridListQuery.Location = new System.Drawing.Point(0, 0);
            this.dGridListQuery.Name = "dGridListQuery";
            this.dGridListQuery.RowHeight = 30;
            this.dGridListQuery.Size = new System.Drawing.Size(1284, 676);
            this.dGridListQuery.TabIndex = 0;
            this.dGridListQuery.AcceptTask += new System.EventHandler<DSkin.DirectUI.AcceptTaskEventArgs>(this.DGridListQuery_AcceptTask);
            // 
            // dPanelQueryOptions
            // 
            this.dPanelQueryOptions.BackColor = System.Drawing.Color.Transparent;
            this.dPanelQueryOptions.Borders.AllColor = System.Drawing.Color.Gray;
            this.dPanelQueryOptions.Controls.Add(this.dButtonQuery);
            this.dPanelQueryOptions.Controls.Add(this.dTextBoxQueryData);
            this.dPanelQueryOptions.Controls.Add(this.dComboBoxQueryType);
            this.dPanelQueryOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.dPanelQueryOptions.Location = new System.Drawing.Point(0, 0);
            this.dPanelQueryOptions.Name = "dPanelQueryOptions";
            this.dPanelQueryOptions.Size = new System.Drawing.Size(1284, 60);
            this.dPanelQueryOptions.TabIndex = 0;
            this.dPanelQueryOptions.Text = "dPanelQueryOptions";
            // 
            // dButtonQuery
            // 
            this.dButtonQuery.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.dButtonQuery.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(159)))), ((int)(((byte)(253)))));
            this.dButtonQuery.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(159)))), ((int)(((byte)(253)))));
            this.dButtonQuery.ButtonBorderWidth = 1;
            this.dButtonQuery.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonQuery.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dButtonQuery.ForeColor = System.Drawing.Color.White;
            this.dButtonQuery.HoverColor = System.Drawing.Color.Empty;
            this.dButtonQuery.HoverImage = null;
            this.dButtonQuery.Location = new System.Drawing.Point(830, 10);
            this.dButtonQuery.Name = "dButtonQuery";
            this.dButtonQuery.NormalImage = null;
            this.dButtonQuery.PressColor = System.Drawing.Color.Empty;
            this.dButtonQuery.PressedImage = null;
            this.dButtonQuery.Radius = 5;
            this.dButtonQuery.ShowButtonBorder = true;
            this.dButtonQuery.Size = new System.Drawing.Size(100, 40);
            this.dButtonQuery.TabIndex = 2;
            this.dButtonQuery.Text = "查询";
            this.dButtonQuery.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonQuery.TextPadding = 0;
            this.dButtonQuery.Click += new System.EventHandler(this.DButtonQuery_Click);
            // 
            // dTextBoxQueryData
            // 
            this.dTextBoxQueryData.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.dTextBoxQueryData.BitmapCache = false;
            this.dTextBoxQueryData.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dTextBoxQueryData.Location = new System.Drawing.Point(320, 10);
            this.dTextBoxQueryData.Name = "dTextBoxQueryData";
            this.dTextBoxQueryData.Size = new System.Drawing.Size(500, 40);
            this.dTextBoxQueryData.TabIndex = 1;
            this.dTextBoxQueryData.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxQueryData.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxQueryData.WaterText = "";
            this.dTextBoxQueryData.WaterTextOffset = new System.Drawing.Point(0, 0);
            this.dTextBoxQueryData.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DTextBoxQueryData_MouseClick);
            // 
            // dComboBoxQueryType
            // 
            this.dComboBoxQueryType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.dComboBoxQueryType.AutoDrawSelecedItem = true;
            this.dComboBoxQueryType.ButtonBorderWidth = 1;
            this.dComboBoxQueryType.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dComboBoxQueryType.DisplayMember = null;
            this.dComboBoxQueryType.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dComboBoxQueryType.HoverColor = System.Drawing.Color.Empty;
            this.dComboBoxQueryType.HoverImage = null;
            this.dComboBoxQueryType.InnerListBox.BackColor = System.Drawing.Color.Transparent;
            this.dComboBoxQueryType.InnerListBox.Borders.AllColor = System.Drawing.Color.Silver;
            this.dComboBoxQueryType.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.dComboBoxQueryType.InnerListBox.Name = "";
            this.dComboBoxQueryType.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxQueryType.InnerListBox.TabIndex = 0;
            this.dComboBoxQueryType.IsDrawText = false;
            this.dComboBoxQueryType.ItemHoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.dComboBoxQueryType.Location = new System.Drawing.Point(10, 10);
            this.dComboBoxQueryType.Name = "dComboBoxQueryType";
            this.dComboBoxQueryType.NormalImage = null;
            this.dComboBoxQueryType.PaddingLeft = 2;
            this.dComboBoxQueryType.PressColor = System.Drawing.Color.Empty;
            this.dComboBoxQueryType.PressedImage = null;
            this.dComboBoxQueryType.Radius = 0;
            this.dComboBoxQueryType.SelectedIndex = -1;
            this.dComboBoxQueryType.ShowArrow = true;
            this.dComboBoxQueryType.ShowButtonBorder = true;
            this.dComboBoxQueryType.Size = new System.Drawing.Size(300, 40);
            this.dComboBoxQueryType.TabIndex = 0;
            this.dComboBoxQueryType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxQueryType.TextPadding = 3;
            this.dComboBoxQueryType.ValueMember = null;
            // 
            // dTabPageManage
            // 
            this.dTabPageManage.BackColor = System.Drawing.Color.Transparent;
            this.dTabPageManage.Controls.Add(this.dPanelSetting);
            this.dTabPageManage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabPageManage.Location = new System.Drawing.Point(0, 1);
            this.dTabPageManage.Name = "dTabPageManage";
            this.dTabPageManage.Size = new System.Drawing.Size(1284, 736);
            this.dTabPageManage.TabIndex = 3;
            this.dTabPageManage.TabItemImage = null;
            this.dTabPageManage.Text = "管理";
            // 
            // dPanelSetting
            // 
            this.dPanelSetting.BackColor = System.Drawing.Color.Transparent;
            this.dPanelSetting.Controls.Add(this.dTabControlManage);
            this.dPanelSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanelSetting.Location = new System.Drawing.Point(0, 0);
            this.dPanelSetting.Name = "dPanelSetting";
            this.dPanelSetting.Size = new System.Drawing.Size(1284, 736);
            this.dPanelSetting.TabIndex = 0;
            this.dPanelSetting.Text = "dPanelSetting";
            // 
            // dTabControlManage
            // 
            this.dTabControlManage.BitmapCache = false;
            this.dTabControlManage.Borders.AllColor = System.Drawing.Color.Gray;
            this.dTabControlManage.Controls.Add(this.dTabPagePackage);
            this.dTabControlManage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTabControlManage.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dTabControlManage.HoverBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(36)))), ((int)(((byte)(50)))), ((int)(((byte)(33))))) };
            this.dTabControlManage.ItemSize = new System.Drawing.Size(150, 40);
            this.dTabControlManage.Location = new System.Drawing.Point(0, 0);
            this.dTabControlManage.Name = "dTabControlManage";
            this.dTabControlManage.NormalBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))) };
            this.dTabControlManage.PageImagePosition = DSkin.Controls.ePageImagePosition.Left;
            this.dTabControlManage.SelectedBackColors = new System.Drawing.Color[] { System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(204))))) };
            this.dTabControlManage.SelectedBottomLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(158)))), ((int)(((byte)(255)))));
            this.dTabControlManage.SelectedBottomLineHeight = ((uint)(2u));
            this.dTabControlManage.Size = new System.Drawing.Size(1284, 736);
            this.dTabControlManage.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
        }

        private HandyProcess.ListBoxRecord listRecord;
        private HandyProcess.ListBoxRecord listCheck;
        private DSkin.Controls.DSkinPanel dPanelMainPage;
        private DSkin.Controls.DSkinTabControl dTabControlMain;
        private DSkin.Controls.DSkinTabPage dTabPageHome;
        private DSkin.Controls.DSkinPanel dPanelDisplay;
        private DSkin.Controls.DSkinTabControl dTabControlHome;
        private DSkin.Controls.DSkinTabPage dTabPageLiveDisplay;
        private DSkin.Controls.DSkinPanel dSkinPanel2;
        private DSkin.Controls.DSkinGridList dGridListScannerData;
        private DSkin.Controls.DSkinListBox dListBoxCounter;
        private DSkin.Controls.DSkinTabPage dTabPagePrinterData;
        private DSkin.Controls.DSkinGridList dGridListPrinterData;
        private DSkin.Controls.DSkinPanel dSkinPanel4;
        private DSkin.Controls.DSkinListBox dListBoxLogs;
        private DSkin.Controls.DSkinPanel dSkinPanel1;
        private DSkin.Controls.DSkinButton dButtonCheck;
        private DSkin.Controls.DSkinButton dButtonSwitch;
        private DSkin.Controls.DSkinListBox dListBoxTask;
        private DSkin.Controls.DSkinLabel dSkinLabel1;
        private DSkin.Controls.DSkinTabPage dTabPageCensus;
        private DSkin.Controls.DSkinPanel dPanelCensus;
        private DSkin.Controls.DSkinTabControl dTabControlCensus;
        private DSkin.Controls.DSkinTabPage dSkinTabPage2;
        private DSkin.Controls.DSkinTabPage dTabPageoperation;
        private DSkin.Controls.DSkinPanel dPanelOperation;
        private DSkin.Controls.DSkinTabControl dTabControlOperation;
        private DSkin.Controls.DSkinTabPage dSkinTabPage4;
        private DSkin.Controls.DSkinPanel dSkinPanel12;
        private DSkin.Controls.DSkinListBox dListBoxRecord;
        private DSkin.Controls.DSkinLabel dSkinLabel8;
        private DSkin.Controls.DSkinPanel dSkinPanel9;
        private DSkin.Controls.DSkinPanel dSkinPanel13;
        private DSkin.Controls.DSkinButton dButtonDelete;
        private DSkin.Controls.DSkinTextBox dTextBoxDeleteCode;
        private DSkin.Controls.DSkinLabel dLabelDeleteCode;
        private DSkin.Controls.DSkinComboBox dComboBoxDeleteType;
        private DSkin.Controls.DSkinLabel dLabelDeleteType;
        private DSkin.Controls.DSkinLabel dSkinLabel7;
        private DSkin.Controls.DSkinPanel dSkinPanel11;
        private DSkin.Controls.DSkinButton dButtonUpdate;
        private DSkin.Controls.DSkinTextBox dTextBoxUpdateNewCode;
        private DSkin.Controls.DSkinLabel dLabelUpdateNewCode;
        private DSkin.Controls.DSkinTextBox dTextBoxUpdateOldCode;
        private DSkin.Controls.DSkinLabel dLabelUpdateOldCode;
        private DSkin.Controls.DSkinComboBox dComboBoxUpdateType;
        private DSkin.Controls.DSkinLabel dLabelUpdateType;
        private DSkin.Controls.DSkinLabel dSkinLabel6;
        private DSkin.Controls.DSkinPanel dSkinPanel10;
        private DSkin.Controls.DSkinButton dButtonReprint;
        private DSkin.Controls.DSkinTextBox dTextBoxReprint;
        private DSkin.Controls.DSkinLabel dLabelReprintTitle;
        private DSkin.Controls.DSkinLabel dSkinLabel5;
        private DSkin.Controls.DSkinTabPage dSkinTabPage3;
        private DSkin.Controls.DSkinPanel dSkinPanel5;
        private DSkin.Controls.DSkinListBox dListBoxCheck;
        private DSkin.Controls.DSkinPanel dSkinPanel8;
        private DSkin.Controls.DSkinButton dButtonChecking;
        private DSkin.Controls.DSkinTextBox dTextBoxResultData;
        private DSkin.Controls.DSkinLabel dSkinLabel4;
        private DSkin.Controls.DSkinPanel dSkinPanel3;
        private DSkin.Controls.DSkinPanel dSkinPanel7;
        private DSkin.Controls.DSkinGridList dGridListCheckData;
        private DSkin.Controls.DSkinPanel dSkinPanel6;
        private DSkin.Controls.DSkinButton dButtonSelect;
        private DSkin.Controls.DSkinTextBox dTextBoxCheckData;
        private DSkin.Controls.DSkinComboBox dComboBoxCheckType;
        private DSkin.Controls.DSkinTabPage dTabPageQuery;
        private DSkin.Controls.DSkinPanel dPanelQuery;
        private DSkin.Controls.DSkinPanel dPanelQueryList;
        private DSkin.Controls.DSkinGridList dGridListQuery;
        private DSkin.Controls.DSkinPanel dPanelQueryOptions;
        private DSkin.Controls.DSkinButton dButtonQuery;
        private DSkin.Controls.DSkinTextBox dTextBoxQueryData;
        private DSkin.Controls.DSkinComboBox dComboBoxQueryType;
        private DSkin.Controls.DSkinTabPage dTabPageManage;
        private DSkin.Controls.DSkinPanel dPanelSetting;
        private DSkin.Controls.DSkinTabControl dTabControlManage;
        private DSkin.Controls.DSkinTabPage dTabPagePackage;
        private DSkin.Controls.DSkinGridList dGridListWorkOrder;
        private DSkin.Controls.DSkinPanel dPanelTaskList;
        private DSkin.Controls.DSkinTextBox dTextBoxQueryWork;
        private DSkin.Controls.DSkinButton dButtonQueryOrder;
        private DSkin.Controls.DSkinComboBox dComboBoxSelectWork;
        private DSkin.Controls.DSkinButton dButtonResetQuery;
        private DSkin.Controls.DSkinButton dButtonWorkOrder;
        private DSkin.Controls.DSkinButton dButtonSyncData;
        private DSkin.Controls.DSkinTabBar dTabBarMainPage;
        private DSkin.Controls.DSkinTabItem dTabItemHome;
        private DSkin.Controls.DSkinTabItem dTabItemCensus;
        private DSkin.Controls.DSkinTabItem dTabItemOperation;
        private DSkin.Controls.DSkinTabItem dTabItemQuery;
        private DSkin.Controls.DSkinTabItem dTabItemManage;
        private System.Windows.Forms.NotifyIcon niTray;
        private System.Windows.Forms.ContextMenuStrip cmsTray;
        private System.Windows.Forms.ToolStripMenuItem tsmiTraySettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrayDebug;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrayShowDebugLog;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrayAbout;
        private System.Windows.Forms.ToolStripSeparator tsmi;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrayShow;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrayExit;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ContextMenuStrip cmsMore;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoreSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoreParameter;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoreMasterData;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoreCamera;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoreUpdates;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoreDebug;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoreShowDebugLog;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoreAbout;
        private DSkin.Controls.DSkinPanel dPanelColorOptions;
        private DSkin.Controls.DSkinListBox dListBoxColorOptions;
    }
}
