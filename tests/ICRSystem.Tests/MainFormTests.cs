using DSkin.Controls;
using DSkin.DirectUI;
using HandyModule;
using HandyProcess;
using HandyProcess.Models;
using ICRSystem.Models;
using LinePeers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ICRSystem.Tests
{
    [Collection("Program")]
    public class MainFormTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly MainForm form;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it also runs inside each modal loop.
        /// </summary>
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };

        public MainFormTests()
        {
            Program.PersonalFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Program.Start();
            form = new MainForm();
            form.Show();
            // DoEvents lets the shown form handle its pending messages before a test starts.
            Application.DoEvents();
            // Modal windows are answered from their own modal loop: the order download is cancelled,
            // the order check confirmed, and every message box answered Yes.
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(a => a != form && a.Visible).ToList()
                .ForEach(a => a.DialogResult = a is DownloadForm ? DialogResult.Cancel : a is OrderCheckedForm ? DialogResult.OK : DialogResult.Yes);
            // Setting DialogResult on a modal form ends its loop, which is how each window gets
            // answered; the timer runs for the whole test.
            closer.Start();
        }

        public void Dispose()
        {
            // The timer goes first so no tick acts on the closing form.
            closer.Dispose();
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Reads a private field of the form; the cast fails if the field holds another type.
        /// </summary>
        private T Get<T>(string field) => (T)typeof(MainForm).GetField(field, Private).GetValue(form);

        private void Invoke(string handler, params object[] args)
        {
            // With no arguments a handler gets the pair a click would pass, with a null sender.
            typeof(MainForm).GetMethod(handler, Private).Invoke(form, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });
        }

        /// <summary>Chooses the type, fills the boxes (name, text pairs) and clicks.</summary>
        private void Click(string handler, string combo, int index, params string[] boxes)
        {
            Get<ComboBox>(combo).SelectedIndex = index;
            // boxes holds name and text in turn, so an odd count would index past its end.
            for (int i = 0; i < boxes.Length; i += 2)
            {
                Get<Control>(boxes[i]).Text = boxes[i + 1];
            }
            Invoke(handler);
        }

        private static void Wait(Func<bool> done, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            // Returns at the timeout as well as on success, so callers assert afterwards; DoEvents
            // lets UI-thread work run while waiting.
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Null cells join as empty text.
        /// </summary>
        private static string Column(DataGridView grid, int column) =>
            string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(a => a.Cells[column].Value));

        /// <summary>
        /// Ordering by Id keeps each link in its insertion place, so a replaced code stays where
        /// the old one was.
        /// </summary>
        private static string Links() =>
            string.Join(",", Program.Manager.Select<SC_Lv1Lv2Table>().OrderBy(a => a.Id).Select(a => a.Lv1Code + ":" + a.Lv2Code));

        [Fact]
        public void ShownFormHoldsTheHomeAndManageTabsOnly()
        {
            // Only Home and Manage are visible right after Show.
            Assert.Equal(new[] { true, false, false, false, true },
                new[] { "Home", "Census", "Operation", "Query", "Manage" }.Select(a => Get<DSkinTabItem>("dTabItem" + a).Visible));
        }

        [Fact]
        public void ManageTabListsPackagesWithTheirCountsAndEachRowsDeleteRemovesIt()
        {
            // A synced work order keys its rows by a serial that differs from the number shown.
            Program.Manager.Insert(new WorkOrder { OrderSN = "81C65415", OrderNo = "PO20250301", BatchNo = "B250301" });
            string path = XlsxCodePackageReaderTests.WriteXlsx("GTIN",
                new[] { "1", "P0000001", "B1", "2025-03-01", "06901234567892" },
                new[] { "2", "P0000002", "B1", "2025-03-01", "06901234567892" });
            string package = Path.GetFileNameWithoutExtension(path);
            // The import adds the package as a second work order with 2 codes.
            Assert.True(BackendInterfaceManager.SynchronousCode(path).Result.Result);
            // Marking one code printed makes the printed count differ from the total.
            Program.Manager.Instance.Update<DataPackage>().Set(a => a.Printed, true).Where(a => a.Barcode == "P0000001").ExecuteAffrows();

            // Queries with type 0 and no boxes filled.
            Click("DButtonQueryOrder_Click", "dComboBoxSelectWork", 0);
            var grid = Get<DSkinGridList>("dGridListWorkOrder");
            // Column 0 shows OrderNo, not the serial; columns 2 and 3 read 0 and 0 for the synced
            // order and 2 and 1 for the package, its total and printed codes.
            Assert.Equal($"PO20250301,{package}|0,2|0,1", $"{Column(grid, 0)}|{Column(grid, 2)}|{Column(grid, 3)}");

            // 删除 on each row, the last first, clicked through the grid's own mouse-click handling and answered Yes.
            GridListTests.ClickCell(grid, grid.Columns.Count - 1, 1, 20, 20);
            GridListTests.ClickCell(grid, grid.Columns.Count - 1, 0, 20, 20);
            // Both orders are gone, along with the package's code rows.
            Assert.Empty(Program.Manager.Select<WorkOrder>());
            Assert.Empty(Program.Manager.Select<DataPackage>(a => a.Package == package));
            Assert.Equal(0, grid.Rows.Count);
        }

        [Fact]
        public void OperationTabReplacesRemovesChecksAndQueriesLinks()
        {
            // L1 is linked to two level-2 codes and L2 to one, all under order W1.
            Program.Manager.Insert(new List<SC_Lv1Lv2Table>
            {
                new SC_Lv1Lv2Table { OrderSN = "W1", Lv1Code = "L1", Lv2Code = "A1" },
                new SC_Lv1Lv2Table { OrderSN = "W1", Lv1Code = "L1", Lv2Code = "A2" },
                new SC_Lv1Lv2Table { OrderSN = "W1", Lv1Code = "L2", Lv2Code = "A3" }
            });
            // Replace the level-2 code (type 1); an old code without links or a new code already linked is refused.
            Click("DButtonUpdate_Click", "dComboBoxUpdateType", 1, "dTextBoxUpdateOldCode", "A1", "dTextBoxUpdateNewCode", "A9");
            // A1 is replaced in place by A9, so the link keeps its position.
            Assert.Equal("L1:A9,L1:A2,L2:A3", Links());
            Click("DButtonUpdate_Click", "dComboBoxUpdateType", 1, "dTextBoxUpdateOldCode", "A1", "dTextBoxUpdateNewCode", "A8");
            Click("DButtonUpdate_Click", "dComboBoxUpdateType", 1, "dTextBoxUpdateOldCode", "A2", "dTextBoxUpdateNewCode", "A3");
            Assert.Equal("L1:A9,L1:A2,L2:A3", Links());

            // Delete type 1 removes the link by its level-2 code A3.
            Click("DButtonDelete_Click", "dComboBoxDeleteType", 1, "dTextBoxDeleteCode", "A3");
            Assert.Equal("L1:A9,L1:A2", Links());

            // Checking by level-1 code L1 lists its two level-2 codes, each pending check.
            Click("DButtonSelect_Click", "dComboBoxCheckType", 0, "dTextBoxCheckData", "L1");
            Get<Control>("dTextBoxResultData").Text = "A2";
            // Entering A2 as the result and checking marks A2 normal while A9 stays pending.
            Invoke("DButtonChecking_Click");
            var check = Get<DSkinGridList>("dGridListCheckData");
            Assert.Equal("A9,A2|待校验,正常", Column(check, 2) + "|" + Column(check, 3));

            // Query type 2 takes the order serial W1 and lists the level-2 codes in column 1.
            Click("DButtonQuery_Click", "dComboBoxQueryType", 2, "dTextBoxQueryData", "W1");
            Assert.Equal("A9,A2", Column(Get<DSkinGridList>("dGridListQuery"), 1));
        }

        [Fact]
        public void RunningLineChecksScansPrintsThePackageResetsReprintsAndStops()
        {
            using (var scanner = new ScannerPeer("127.0.0.1:0"))
            using (var coder = new CoderPeer("127.0.0.1:0"))
            {
                var parameter = Program.Parameter;
                // Scanner and laser connect to the peers' reported ports; the SCM connection is
                // turned off.
                parameter.PmScanner = new ConnectArgs { Type = ConnectType.TCP, IPAdress = "127.0.0.1", IPPort = scanner.Port };
                parameter.PmLaser = new ConnectArgs { Type = ConnectType.TCP, IPAdress = "127.0.0.1", IPPort = coder.Port };
                parameter.PmSCM = new ConnectArgs { Type = ConnectType.None };
                // Field 700 carries the package row's Barcode and field 800 its Code, which is the
                // row's sequence number.
                parameter.LaserVariables = new[]
                {
                    new PrinterVariable { Name = "700", Type = PrinterDataType.Barcode, Enable = true },
                    new PrinterVariable { Name = "800", Type = PrinterDataType.Code, Enable = true }
                };
                // Level-2 codes are set to 8 characters, the length of P0000001.
                parameter.Lv2CodeLength = 8;
                string[] codes = Enumerable.Range(1, 10).Select(a => $"P{a:D7}").ToArray();
                string path = XlsxCodePackageReaderTests.WriteXlsx("GTIN",
                    codes.Select((a, i) => new[] { $"{i + 1}", a, "B1", "2025-03-01", "06901234567892" }).ToArray());
                string package = Path.GetFileNameWithoutExtension(path);
                Assert.True(BackendInterfaceManager.SynchronousCode(path).Result.Result);
                // The imported package becomes the current order, its file name serving as serial
                // and number.
                OrderManager.OrderInfo = new WorkOrderModel { OrderSN = package, OrderNo = package, Lv1GradePackageNumbers = 1 };

                // Starting the line changes the switch's text to its stop label.
                Invoke("DButtonSwitch_Click");
                Assert.Equal("停止系统", Get<Control>("dButtonSwitch").Text);
                // Of the three scans only S01 differs from the 8-character length.
                foreach (string code in new[] { "S0000001", "S0000002", "S01" })
                {
                    scanner.Send(code);
                }
                var grid = Get<DSkinGridList>("dGridListScannerData");
                Wait(() => grid.Rows.Count == 3);
                Assert.Equal("NG,OK,OK", string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(a => a.Cells["Result"].Value)));

                // The first print goes out at start; each print done sends the next code of the package,
                // until the whole package is printed.
                var sent = new List<string>();
                Wait(() =>
                {
                    // Each change in field 700 is recorded once, so the list shows the order in
                    // which codes went out.
                    if (sent.LastOrDefault() != coder.Field(700)) sent.Add(coder.Field(700));
                    // The loop ends when the counter reaches 10, one print per code; 20 s leaves
                    // time for ten print cycles.
                    return coder.Counter == codes.Length;
                }, 20000);
                Assert.Equal(codes, sent);
                // Field 800 ends with the tenth row's Code, its sequence number 10.
                Assert.Equal("10", coder.Field(800));
                // Every code of the package is marked printed.
                Assert.True(Program.Manager.Select<DataPackage>(a => a.Package == package).All(a => a.Printed));

                Invoke("DButtonCheck_Click");
                Get<Control>("dTextBoxReprint").Text = "P0000001";
                // Reprinting a package code sends it to the coder again after the run.
                Invoke("DButtonReprint_Click");
                Wait(() => coder.Field(700) == "P0000001");
                Assert.Equal("P0000001", coder.Field(700));
                // A bag code whose box has no package row: the box code goes out with empty fields.
                Program.Manager.Insert(new List<SC_Lv1Lv2Table> { new SC_Lv1Lv2Table { OrderSN = package, Lv1Code = "L9", Lv2Code = "BOX00009" } });
                Get<Control>("dTextBoxReprint").Text = "L9";
                Invoke("DButtonReprint_Click");
                Wait(() => coder.Field(700) + "|" + coder.Field(800) == "BOX00009|");
                Assert.Equal("BOX00009|", coder.Field(700) + "|" + coder.Field(800));
                // The form stays open through the reprint of a box without package data.
                Assert.True(form.Visible);

                // Pressing the switch again stops the line and the binding process.
                Invoke("DButtonSwitch_Click");
                Assert.Equal("运行系统", Get<Control>("dButtonSwitch").Text);
                Assert.False(Get<BindingProcess>("bindingProcess").WorkingState);
            }
        }

        [Fact]
        public void MasterDataViewSyncsProductsAndTeamsFromThePlatformAndListsThem()
        {
            string url = $"http://127.0.0.1:{BackendTests.FreePort()}";
            // The peer signs with k1 and the settings below use the same key, so the sync passes
            // its signature check.
            using (new PlatformPeer(url, "k1"))
            {
                Program.Settings.InterfaceUrl = url;
                Program.Settings.InterfaceKey = "k1";
                Program.Parameter.FactoryCode = "1";
                // The view does not block, since it is found among the open forms right after the
                // handler returns.
                Invoke("TsmiMoreMasterData_Click");
                Form view = Application.OpenForms.Cast<Form>().Single(a => a.Text == "信息管理");
                // Each tab page holds one grid: products in the first, work teams in the second.
                var grids = view.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>()
                    .Select(a => a.Controls.OfType<DataGridView>().Single()).ToArray();
                // The view's only button starts the sync; the wait ends once teams are listed.
                view.Controls.OfType<Button>().Single().PerformClick();
                Wait(() => grids[1].Rows.Count > 0);
                Assert.Equal("YL500,YL350,YL1000|BZ01,BZ02", Column(grids[0], 0) + "|" + Column(grids[1], 0));
            }
            // Products and teams stay stored after the peer is gone; the entries are sorted before
            // comparing.
            Assert.Equal(new[] { "YL1000 50:1", "YL350 50:1", "YL500 40:1" },
                Program.Manager.Select<ProductModel>().Select(a => a.Id + " " + a.RelationPackages).OrderBy(a => a));
            // A team is also found by its code through DataManager.
            Assert.Equal("乙班", DataManager.Instance.SelectWorkTeam("BZ02").Name);
        }

        [Fact]
        public void SettingsViewSavesThroughSettingManagerAndSkinChoiceSetsTheColour()
        {
            // The timer is stopped so it sets no DialogResult on the settings view while the test
            // drives it.
            closer.Stop();
            Invoke("TsmiTraySettings_Click");
            Form view = Application.OpenForms.Cast<Form>().Single(a => a.Text == "软件设置");
            ((ApplicationConfig)view.Controls.OfType<PropertyGrid>().Single().SelectedObject).InterfaceUrl = "http://127.0.0.1:9999";
            // The property grid edits the ApplicationConfig shown in the view, and the view's only
            // button saves it.
            view.Controls.OfType<Button>().Single().PerformClick();
            string file = Path.Combine(Program.PersonalFolder, "ApplicationConfig.json");
            // The file is polled until the new URL appears, then the setting is cleared and
            // reloaded from disk to prove the save.
            Wait(() => File.ReadAllText(file).Contains("9999"));
            Program.Settings.InterfaceUrl = "";
            SettingManager.LoadApplicationConfig();
            Assert.Equal("http://127.0.0.1:9999", Program.Settings.InterfaceUrl);

            // The second colour item is clicked through the list's handler, and the form's
            // BackColor must take that item's colour.
            DuiBaseControl colour = Get<DSkinListBox>("dListBoxColorOptions").Items[1];
            Invoke("DListBoxColorOptions_ItemClick", null, new ItemClickEventArgs(colour));
            Assert.Equal(colour.BackColor, form.BackColor);
        }
    }
}
