using HandyProcess;
using HandyProcess.Models;
using HandyProcess.Transport;
using ICRSystem.Models;
using LinePeers;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace ICRSystem.Tests
{
    [Collection("Program")]
    public class BackendTests
    {
        public BackendTests()
        {
            // xUnit builds a new instance for each test, so each test starts Program on its own
            // random temp folder.
            Program.PersonalFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Program.Start();
        }

        internal static int FreePort()
        {
            // Binding port 0 lets the OS pick an unused loopback port; the listener is stopped at
            // once so the caller can bind that number itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void ImportStoresThePackageOnceAndExportWritesItsCodes()
        {
            // Three rows, the third with an empty code, so the import sees 3 rows, stores 2 codes
            // and fails 1; each row's sequence, code and last value become Code, Barcode and Data
            // of its stored row.
            string path = XlsxCodePackageReaderTests.WriteXlsx("GTIN",
                new[] { "1", "CODE1", "B1", "2025-03-01", "06901234567892" },
                new[] { "2", "CODE2", "B1", "2025-03-01", "06901234567892" },
                new[] { "3", "", "B1", "2025-03-01", "06901234567892" });
            // The package is keyed by the file name without extension, which becomes both OrderSN
            // and OrderNo of its single work order.
            string package = Path.GetFileNameWithoutExtension(path);

            Assert.True(BackendInterfaceManager.SynchronousCode(path).Result.Result);
            // Importing the same file again is refused, and the count below checks that it added
            // no second work order.
            Assert.False(BackendInterfaceManager.SynchronousCode(path).Result.Result);

            var db = Program.Manager.Instance;
            Assert.Equal(1, db.Select<WorkOrder>().Where(a => a.OrderSN == package && a.OrderNo == package).Count());
            var codes = db.Select<DataPackage>().Where(a => a.Package == package).ToList();
            Assert.Equal(new[] { "1|CODE1|06901234567892|False", "2|CODE2|06901234567892|False" },
                codes.Select(a => $"{a.Code}|{a.Barcode}|{a.Data}|{a.Printed}").OrderBy(a => a));
            var record = db.Select<PackageImportRecord>().Where(a => a.Packages == package).ToOne();
            // The record counts all 3 rows, 2 stored and 1 failed on the empty code, which gives
            // the partial-success status.
            Assert.Equal((3, 2, 1, "部分成功"), (record.TotalCount, record.SuccessCount, record.FailedCount, record.ImportStatus));

            string export = Path.GetTempFileName();
            // The export is an xlsx, that is a zip package, so the sheet XML is read straight from
            // the archive and searched for each code as a cell's text.
            Assert.True(BackendInterfaceManager.ExportData(export, package).Result.Result);
            using (var zip = ZipFile.OpenRead(export))
            using (var reader = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()))
            {
                string sheet = reader.ReadToEnd();
                Assert.Contains(">CODE1<", sheet);
                Assert.Contains(">CODE2<", sheet);
            }
        }

        [Fact]
        public void SynchronousDataWithAWrongSecretOrADownHostFailsAndStoresNothing()
        {
            string url = $"http://127.0.0.1:{FreePort()}";
            // InterfaceUrl and FactoryCode are set before the peer starts, so both SynchronousData
            // calls below target its URL.
            Program.Settings.InterfaceUrl = url;
            Program.Parameter.FactoryCode = "1";
            // The peer checks the SHA-256 signature against k1, so the wrong key gets a 401 reply
            // and the sync fails.
            using (new PlatformPeer(url, "k1"))
            {
                Program.Settings.InterfaceKey = "wrong";
                Assert.False(BackendInterfaceManager.SynchronousData().Result.Result);
            }
            // With the right key but the peer disposed, nothing listens on the URL, so this call
            // must fail on the connection instead.
            Program.Settings.InterfaceKey = "k1";
            Assert.False(BackendInterfaceManager.SynchronousData().Result.Result);
            // Neither failure may leave partial master data behind.
            Assert.Empty(Program.Manager.Select<ProductModel>());
            Assert.Empty(Program.Manager.Select<WorkTeamModel>());
        }

        [Fact]
        public void ABatchSyncedFromTheDataHostBecomesOneWholeWorkOrderThatSaveNeedsStored()
        {
            int port = FreePort(), longPort = FreePort();
            Program.Parameter.DataHostAddress = "127.0.0.1";
            Program.Parameter.DataSynchrPort = port;
            // A batch whose reply is longer than one read of the client.
            string remark = string.Concat(Enumerable.Repeat("装车前复核批号与生产日期；", 20));
            // The remark is the fourteenth comma-separated field of this batch and must reach
            // OtherAttribute whole, as the last assertion checks.
            var longHost = new WorkOrderServer(longPort);
            longHost.DataEvent += (out ProcessingResult result) => result = new ProcessingResult
            {
                Success = true,
                Data = new ProcessingData { Value = "PO2,B2,YL500,精制食用盐500g,40:1,2025-03-01,2027-03-01,1000,C01,GC01,CJ01,CX01,BZ01," + remark }
            };
            // Active starts the server listening on longPort; DeActive at the end stops it.
            longHost.Active();
            using (new DataHostPeer("127.0.0.1:" + port))
            using (var cutHost = new ScannerPeer("127.0.0.1:0"))
            using (var form = new OrderSynchrForm())
            using (var closer = new Timer { Interval = 100 })
            {
                // The message box each sync shows is closed by a timer ticking in its modal loop.
                closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(a => a != form).ToList().ForEach(a => a.Close());
                // closer is a Windows Forms timer, so it ticks on this thread inside each message
                // box's modal loop; without it each sync.Invoke would block.
                closer.Start();
                // The click handler is private, so it is reached by reflection with a null sender.
                var sync = typeof(OrderSynchrForm).GetMethod("dButtonSynchr_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                sync.Invoke(form, new object[] { null, EventArgs.Empty });
                // Syncing the same batch twice must still leave a single work order.
                sync.Invoke(form, new object[] { null, EventArgs.Empty });
                var order = Assert.Single(Program.Manager.Select<WorkOrder>());
                // datahost.txt beside the test binaries holds the peer's batch; its first three
                // fields are compared with the stored order.
                string[] batch = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datahost.txt"))[0].Split(',');
                Assert.Equal((batch[0], batch[1], batch[2]), (order.OrderNo, order.BatchNo, order.ProductCode));

                // Save with the filled serial of an order that is not stored keeps the dialog open.
                Program.Manager.Delete<WorkOrder>(a => a.OrderSN == order.OrderSN);
                typeof(OrderSynchrForm).GetMethod("DButtonSave_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(DialogResult.None, form.DialogResult);

                // The deletion left the table empty, so the order synced from the long reply is
                // the only one that can remain at the end.
                Program.Parameter.DataSynchrPort = longPort;
                sync.Invoke(form, new object[] { null, EventArgs.Empty });
                // A host whose reply is cut short after an odd number of hex digits.
                Program.Parameter.DataSynchrPort = cutHost.Port;
                // Send runs on another thread because it waits up to 2 s for a client, and the
                // client connects only inside the sync call on this thread.
                Task.Run(() => cutHost.Send("5300790"));
                // The truncated reply must store nothing, so the final check still finds one
                // order.
                sync.Invoke(form, new object[] { null, EventArgs.Empty });
            }
            longHost.DeActive();
            // The single order is the one from the long reply, and its remark arrived whole.
            Assert.Equal(remark, Assert.Single(Program.Manager.Select<WorkOrder>()).OtherAttribute);
        }

        [Fact]
        public void AnUploadedBatchIsAnsweredOKOnlyWhenItsHandlerTakesIt()
        {
            int port = FreePort();
            // The handler accepts a batch only when parsing gave it at least one row.
            var server = new UploadDataServer(port);
            server.DataEvent += (SC_Lv1Lv2Table[] rows, out ProcessingResult result) => result = new ProcessingResult { Success = rows.Length > 0 };
            server.Active();
            // ReceiveTimeout keeps ReadLine from blocking forever if no reply line comes.
            using (var client = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 5000 })
            using (var reader = new StreamReader(client.GetStream()))
            {
                // One StreamReader serves every send, since a new reader could lose bytes the
                // previous one had already buffered.
                Func<string, string> send = batch =>
                {
                    byte[] data = Encoding.UTF8.GetBytes(batch);
                    client.GetStream().Write(data, 0, data.Length);
                    return reader.ReadLine();
                };
                // A pipe-separated record of nine fields parses into one row, so the handler
                // succeeds and the server answers OK.
                Assert.Equal("OK", send("SN1|1|BAG1|BOX1||5|2025-03-01 08:00:00|7|8"));
                // No whole record, so the handler takes nothing.
                Assert.Equal("NG", send("SN1|BAG2|BOX1"));
            }
            // DeActive stops the server so its port is released.
            server.DeActive();
        }
    }
}
