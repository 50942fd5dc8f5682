/*
 * Synchronises a production line with a backend platform. It downloads work orders, products and
 * work teams, imports and exports xlsx code packages, and uploads bag-box and box-pallet
 * relations. Each public operation runs inside LoadingForm.ShowDialog with a waiting message and
 * returns a LoadingResult holding a success flag and a readable message. Uploads read rows whose
 * UpLoadState is false and group them by parent code. UploadBatches then sends them, retries only
 * connection-closed errors, and flips UpLoadState through a callback, so rows that fail stay
 * pending for the next run. PackagingRatioResolver turns colon-separated packing ratios, such as
 * those built by GetPackingRatio, into per-level counts.
 */
using HandyProcess;
using HandyProcess.DockingSaltIndustry;
using HandyProcess.Models;
using HandyToolkit;
using ICRSystem.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace ICRSystem
{
    internal static class BackendInterfaceManager
    {
        public static bool CheckOnLine()
        {
            var url = Program.Settings.CheckUpdateURL.Split('/');
            if (url.Length < 3) { return false; }
            return PingHelper.PingHost(url[2], 1000, 4, 100).Status;
        }

        /// <summary>
        /// Requests the work orders for the configured factory, workshop and line. A failed
        /// download returns false with the platform's info, and an empty download counts as
        /// success. Orders whose backend id already exists as an OrderSN are skipped, so re-running
        /// only adds new orders.
        /// </summary>
        public static async Task<LoadingResult> SynchronousOrder()
        {
            return await LoadingForm.ShowDialog(() =>
            {
                //准备请求数据
                var request = new DownloadOrderRequest()
                {
                    factoryId = Program.Parameter.FactoryCode, // 厂区id
                    workshopId = Program.Parameter.ShopCode,// 车间id
                    productionLineId = Program.Parameter.LineCode, // 产线id
                };
                //请求工单
                if (!DockingSaltIndustry.DownloadOrder(Program.Settings.InterfaceUrl, Program.Settings.InterfaceKey,
                            request, out var datas, out var info))
                { return new LoadingResult(false, "工单信息同步失败," + info); }

                //下载工单为空
                if (datas == null || datas.Length == 0)
                { return new LoadingResult(true, "工单信息同步完成，后台没有待同步工单"); }

                //创建WorkOrder表对应的数据
                List<WorkOrder> orders = new List<WorkOrder>();
                foreach (var data in datas)
                {
                    // The backend's numeric id becomes OrderSN. UploadWorkTask later parses it
                    // back to an int, which is how synced orders are told apart from imported code
                    // packages named after files.
                    var orderid = data.id.ToString();
                    var exists = Program.Manager.Instance.Select<WorkOrder>().Where(a => a.OrderSN == orderid).Any();
                    if (exists) { continue; }

                    // If no local product matches the material code, PackingRatio falls back to
                    // "50:1", the same default GetPackingRatio uses when a material has no ratios.
                    var pm = DataManager.Instance.SelectProduct(data.materialCode);
                    orders.Add(new WorkOrder()
                    {
                        OrderSN = orderid,
                        OrderNo = data.orderCode,
                        BatchNo = data.batchNo,
                        ProductCode = data.materialCode,
                        ProductName = data.materialName,
                        PackingRatio = pm?.RelationPackages ?? "50:1",
                        CreationDate = DateTime.Now,
                        ProduceDate = Convert.ToDateTime(data.planStartTime),
                        ExpiredDate = Convert.ToDateTime(data.planEndTime),
                        ProduceType = 0,
                        PlanNumber = data.planQuantity,
                        OrderState = data.status,
                        HandleCount = 0,
                        CompanyCode = data.factoryId.ToString(),
                        FactoryCode = data.factoryId.ToString(),
                        ShopCode = data.workshopId.ToString(),
                        LineCode = data.productionLineId.ToString(),
                        TeamCode = data.workgroupId.ToString(),
                        OtherAttribute = string.Empty
                    });
                }

                //录入工单信息
                int count = orders.Count > 0 ? Program.Manager.Insert(orders) : 0;
                // count is whatever Insert returns for the new orders, or 0 when every downloaded
                // order already existed.
                return new LoadingResult(true, $"工单信息同步完成，新增{count}条");
            }, "正在同步工单信息,请等待..");
        }

        /// <summary>
        /// Runs the product step and the work-team step independently, so a failure in one still
        /// lets the other run. Success is true only if both succeed, and each step adds one line to
        /// the message.
        /// </summary>
        public static async Task<LoadingResult> SynchronousData()
        {
            return await LoadingForm.ShowDialog(() =>
            {
                var response = new StringBuilder();
                var success = true;

                // Materials arrive page by page through GetMaterialListCompatible, which returns
                // the merged list only if every page was fetched.
                if (GetMaterialListCompatible(Program.Settings.InterfaceUrl, Program.Settings.InterfaceKey, out var ml, out var minfo))
                {
                    var mdata = new List<ProductModel>();
                    if (ml?.list != null)
                    {
                        foreach (var item in ml.list)
                        {
                            mdata.Add(new ProductModel()
                            {
                                Id = item.materialCode,
                                Name = item.materialName,
                                RelationPackages = GetPackingRatio(item),
                                PackageSize = item.specs,
                                Description = item.id.ToString()
                            });
                        }
                    }
                    // The delete-then-insert only runs when at least one product came back, so an
                    // empty platform list leaves the local products untouched.
                    if (mdata.Count > 0)
                    {
                        DataManager.Instance.DeleteProduct("");
                        DataManager.Instance.Insert(mdata);
                    }
                    response.AppendLine($"产品信息同步成功，共{mdata.Count}条。");
                }
                else
                {
                    success = false;
                    response.AppendLine("产品信息同步失败," + minfo);
                }


                // Only the workgroup list of the configured factory's info is used here.
                if (DockingSaltIndustry.GetFactoryInfo(Program.Settings.InterfaceUrl, Program.Settings.InterfaceKey,
                        Program.Parameter.FactoryCode.ToString(), out var fl, out var finfo))
                {
                    var wgdata = new List<WorkTeamModel>();
                    if (fl?.workgroup != null)
                    {
                        foreach (var item in fl.workgroup)
                        {
                            // Description keeps the platform's numeric id as text, the same way
                            // products do.
                            wgdata.Add(new WorkTeamModel()
                            {
                                Id = item.workgroupCode,
                                Name = item.workgroupName,
                                Duration = item.creator,
                                Member = item.updater,
                                Description = item.id.ToString()
                            });
                        }
                    }
                    // As with products, local teams are only replaced when the platform returned
                    // at least one team.
                    if (wgdata.Count > 0)
                    {
                        DataManager.Instance.DeleteWorkTeam("");
                        DataManager.Instance.Insert(wgdata);
                    }
                    response.AppendLine($"班组信息同步成功，共{wgdata.Count}条。");
                }
                else
                {
                    success = false;
                    response.AppendLine("班组信息同步失败," + finfo);
                }

                // TrimEnd removes the newline left by the last AppendLine.
                return new LoadingResult(success, response.ToString().TrimEnd());
            }, "正在同步平台信息,请等待..");
        }

        /// <summary>
        /// Imports an xlsx code package: the file name is the package number, kept as both OrderSN
        /// and OrderNo of its WorkOrder, so the package grid shows the number it hands on as the key.
        /// </summary>
        public static async Task<LoadingResult> SynchronousCode(string path)
        {
            return await LoadingForm.ShowDialog(() =>
            {
                try
                {
                    var package = Path.GetFileNameWithoutExtension(path);
                    // The file name alone decides duplicates: a package whose name already exists
                    // as an OrderSN is rejected before the file is read.
                    if (Program.Manager.Instance.Select<WorkOrder>().Where(a => a.OrderSN == package).Any())
                    { return new LoadingResult(false, $"码包导入失败，码包{package}已经导入"); }

                    // From each row, columns 0, 1 and 4 become Code, Barcode and Data. Barcode is
                    // the column checked for blanks and repeats.
                    var rows = XlsxCodePackageReader.ReadBagCodeRows(path);
                    var codes = new List<DataPackage>();
                    var seen = new HashSet<string>();
                    foreach (var row in rows)
                    {
                        // A row without a code, or repeating a code above it, is counted as failed.
                        if (string.IsNullOrWhiteSpace(row[1]) || !seen.Add(row[1])) { continue; }
                        codes.Add(new DataPackage() { Package = package, Code = row[0], Barcode = row[1], Data = row[4], Printed = false });
                    }
                    // If every row is blank or a repeat, nothing is written to the database.
                    if (codes.Count == 0) { return new LoadingResult(false, "码包导入失败，文件中没有条码数据"); }

                    var now = DateTime.Now;
                    // The product code comes from the Data column of the first accepted code.
                    // PlanNumber counts accepted codes, not file rows.
                    var order = new WorkOrder()
                    {
                        OrderSN = package,
                        OrderNo = package,
                        BatchNo = Program.Parameter.Package,
                        ProductCode = codes[0].Data,
                        CreationDate = now,
                        ProduceDate = now,
                        ProduceType = 0,
                        PlanNumber = codes.Count,
                        OrderState = 0,
                        HandleCount = 0,
                        LineCode = Program.Parameter.LineCode
                    };
                    // Example: 10 rows with 2 blank or repeated barcodes give SuccessCount 8,
                    // FailedCount 2 and the partial status. The status is full success only when
                    // every row was accepted. ImportBatchNo is the import time to the millisecond.
                    var record = new PackageImportRecord()
                    {
                        ImportBatchNo = now.ToString("yyyyMMddHHmmssfff"),
                        FileName = Path.GetFileName(path),
                        FilePath = path,
                        Packages = package,
                        PackageCount = 1,
                        TotalCount = rows.Count,
                        SuccessCount = codes.Count,
                        FailedCount = rows.Count - codes.Count,
                        ImportStatus = codes.Count == rows.Count ? "成功" : "部分成功",
                        OperatorName = Environment.UserName,
                        ImportTime = now,
                        CompletedTime = DateTime.Now,
                        Message = $"码包{package}导入完成，成功{codes.Count}条，失败{rows.Count - codes.Count}条"
                    };
                    // The order, its codes and the import record are written inside one
                    // Transaction call. Any exception there lands in the catch below as a failed
                    // import.
                    Program.Manager.Instance.Transaction(() =>
                    {
                        Program.Manager.Insert(order);
                        Program.Manager.Insert(codes);
                        Program.Manager.Instance.Insert(record).ExecuteAffrows();
                    });
                    return new LoadingResult(true, record.Message);
                }
                catch (Exception ex)
                {
                    // The catch also covers reader errors, such as an unreadable or missing file.
                    return new LoadingResult(false, "码包导入失败，" + ex.Message);
                }
            }, "正在导入码包文件,请等待..");
        }

        /// <summary>
        /// Writes the package's codes to an xlsx file: 序号, 码, GTIN as imported, then the print state.
        /// </summary>
        public static async Task<LoadingResult> ExportData(string file, string key)
        {
            return await LoadingForm.ShowDialog(() =>
            {
                try
                {
                    // The key is the package name, which SynchronousCode stored as
                    // DataPackage.Package.
                    var codes = Program.Manager.Instance.Select<DataPackage>().Where(a => a.Package == key).ToList();
                    if (codes.Count == 0) { return new LoadingResult(false, $"码包数据导出失败，码包{key}没有条码数据"); }

                    // The header comes first, so a package of N codes gives N+1 rows. Code,
                    // Barcode and Data fill columns A to C, the order SynchronousCode read them
                    // in.
                    var rows = new List<string[]>() { new[] { "序号", "码", "GTIN", "打印状态" } };
                    rows.AddRange(codes.Select(a => new[] { a.Code, a.Barcode, a.Data, a.Printed ? "已打印" : "未打印" }));
                    WriteXlsx(file, rows);
                    return new LoadingResult(true, $"码包{key}数据导出完成，共{codes.Count}条");
                }
                catch (Exception ex)
                {
                    return new LoadingResult(false, "码包数据导出失败，" + ex.Message);
                }
            }, "正在导出码包数据,请等待..");
        }

        /// <summary>
        /// A one-sheet workbook of inline-string cells, the layout XlsxCodePackageReader reads.
        /// </summary>
        private static void WriteXlsx(string file, List<string[]> rows)
        {
            XNamespace ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string rels = "http://schemas.openxmlformats.org/package/2006/relationships";
            const string type = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
            const string content = "application/vnd.openxmlformats-officedocument.spreadsheetml.";
            // Each cell reference is a column letter plus a one-based row number. For example, the
            // second value of the header row becomes "B1". Single letters cover at most 26
            // columns, which is enough for the four written here.
            var sheet = new XElement(ns + "worksheet", new XElement(ns + "sheetData", rows.Select((row, r) => new XElement(ns + "row",
                new XAttribute("r", r + 1), row.Select((value, c) => new XElement(ns + "c", new XAttribute("r", $"{(char)('A' + c)}{r + 1}"),
                    new XAttribute("t", "inlineStr"), new XElement(ns + "is", new XElement(ns + "t", value ?? string.Empty))))))));
            // These are the parts of a minimal package. The content-types part comes first, then
            // the root relationship pointing at the workbook. The workbook lists one sheet as
            // rId1, and the workbook relationship maps rId1 to sheet1.xml.
            var parts = new Dictionary<string, string>()
            {
                ["[Content_Types].xml"] = "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                    $"<Override PartName=\"/xl/workbook.xml\" ContentType=\"{content}sheet.main+xml\"/>" +
                    $"<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"{content}worksheet+xml\"/></Types>",
                ["_rels/.rels"] = $"<Relationships xmlns=\"{rels}\"><Relationship Id=\"rId1\" Type=\"{type}officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>",
                ["xl/workbook.xml"] = $"<workbook xmlns=\"{ns}\" xmlns:r=\"{type.TrimEnd('/')}\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
                ["xl/_rels/workbook.xml.rels"] = $"<Relationships xmlns=\"{rels}\"><Relationship Id=\"rId1\" Type=\"{type}worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>",
                ["xl/worksheets/sheet1.xml"] = sheet.ToString(SaveOptions.DisableFormatting)
            };
            // File.Create overwrites an existing file. Disposing the archive also closes the file
            // stream, because it was not opened with leaveOpen.
            using (var archive = new ZipArchive(File.Create(file), ZipArchiveMode.Create))
            {
                foreach (var part in parts)
                {
                    // In Create mode only one entry stream may be open at a time, so each writer
                    // is disposed before the next entry starts. UTF8Encoding(false) writes the XML
                    // without a byte-order mark.
                    using (var writer = new StreamWriter(archive.CreateEntry(part.Key).Open(), new UTF8Encoding(false)))
                    { writer.Write(part.Value); }
                }
            }
        }

        /// <summary>
        /// A batch size of 1 sends each box or pallet in its own request. UploadMaxAttempts counts
        /// the first try, so there are at most two retries.
        /// </summary>
        const int UploadBatchSize = 1;
        const int UploadMaxAttempts = 3;

        /// <summary>
        /// Only orders whose OrderSN parses as an int can be uploaded; imported code packages are
        /// refused here. Bag-box and box-pallet uploads both run, and a failure in the first does
        /// not stop the second. The summary counts boxes and pallets, not table rows.
        /// </summary>
        public static async Task<LoadingResult> UploadWorkTask(string orderSN)
        {
            return await LoadingForm.ShowDialog(() =>
            {
                var od = Program.Manager.Instance.Select<WorkOrder>().Where(a => a.OrderSN == orderSN).ToOne();
                if (od == null) { return new LoadingResult(false, "数据上传失败，此工单不存在"); }
                if (!int.TryParse(od.OrderSN, out var orderid)) { return new LoadingResult(false, "数据上传失败，此工单不是后台同步工单"); }

                // Ordering by the parent code before grouping makes batches go out in ascending
                // box or pallet code, because GroupBy keeps first-appearance order.
                var rows = Program.Manager.Select<SC_Lv1Lv2Table>(a => a.OrderSN == orderSN && a.UpLoadState == false).OrderBy(a => a.Lv2Code).ToList();
                var boxPalletRows = Program.Manager.Select<SC_Lv2Lv3Table>(a => a.OrderSN == orderSN && a.UpLoadState == false).OrderBy(a => a.Lv3Code).ToList();

                var bagSummary = UploadBagBox(orderid, od, rows);
                var palletSummary = UploadBoxPallet(orderid, od, boxPalletRows);
                return new LoadingResult(bagSummary.Failed == 0 && palletSummary.Failed == 0,
                    $"数据上传完成：袋箱{bagSummary.Succeeded}箱成功/{bagSummary.Failed}箱失败；" +
                    $"箱垛{palletSummary.Succeeded}垛成功/{palletSummary.Failed}垛失败。");
            }, "正在上传关联数据,请等待..");
        }

        /// <summary>
        /// Same checks as UploadWorkTask, but only the bag-box relation is sent.
        /// </summary>
        public static async Task<LoadingResult> UploadBagBoxWorkTask(string orderSN)
        {
            return await LoadingForm.ShowDialog(() =>
            {
                var od = Program.Manager.Instance.Select<WorkOrder>().Where(a => a.OrderSN == orderSN).ToOne();
                if (od == null) { return new LoadingResult(false, "数据上传失败，此工单不存在"); }
                if (!int.TryParse(od.OrderSN, out var orderid)) { return new LoadingResult(false, "数据上传失败，此工单不是后台同步工单"); }

                var rows = Program.Manager.Select<SC_Lv1Lv2Table>(a => a.OrderSN == orderSN && a.UpLoadState == false).OrderBy(a => a.Lv2Code).ToList();

                var bagSummary = UploadBagBox(orderid, od, rows);
                return new LoadingResult(bagSummary.Failed == 0,
                    $"数据上传完成：袋箱{bagSummary.Succeeded}箱成功/{bagSummary.Failed}箱失败。");
            }, "正在上传袋箱关联数据,请等待..");
        }

        /// <summary>
        /// Builds a two-level tree with one box per distinct Lv2Code and one bag per distinct
        /// Lv1Code under it. Example: rows (B1,b1), (B1,b2), (B1,b1), (B2,b3) give box B1 with bags
        /// b1 and b2, and box B2 with b3.
        /// </summary>
        private static UploadSummary UploadBagBox(int orderId, WorkOrder order, List<SC_Lv1Lv2Table> rows)
        {
            var parents = rows.GroupBy(a => a.Lv2Code).Select(group => new CodeForms()
            {
                code = group.Key,
                packageLevel = 2,
                packageUnitCode = "X",
                packageUnitName = "箱",
                turnoverContainer = "true",
                isMantissa = "false",
                codeForms = group.GroupBy(a => a.Lv1Code).Select(child => new CodeForms()
                {
                    code = child.Key,
                    packageLevel = 1,
                    packageUnitCode = "D",
                    packageUnitName = "袋",
                    turnoverContainer = "false",
                    isMantissa = "false"
                }).ToList()
            }).ToList();
            // After a successful batch, the callback marks every row of this order with one of the
            // sent box codes as uploaded. That includes repeated rows that were merged in the
            // tree.
            return UploadBatches(orderId, order, "袋箱", parents, codes =>
                Program.Manager.Instance.Update<SC_Lv1Lv2Table>().Set(a => a.UpLoadState, true)
                    .Where(a => a.OrderSN == order.OrderSN && codes.Contains(a.Lv2Code)).ExecuteAffrows());
        }

        /// <summary>
        /// Same shape as UploadBagBox one level up: pallets by Lv3Code, each holding its distinct
        /// Lv2Code boxes. Rows are marked uploaded by pallet code.
        /// </summary>
        private static UploadSummary UploadBoxPallet(int orderId, WorkOrder order, List<SC_Lv2Lv3Table> rows)
        {
            var parents = rows.GroupBy(a => a.Lv3Code).Select(group => new CodeForms()
            {
                code = group.Key,
                packageLevel = 3,
                packageUnitCode = "T",
                packageUnitName = "托",
                turnoverContainer = "true",
                isMantissa = "false",
                codeForms = group.GroupBy(a => a.Lv2Code).Select(child => new CodeForms()
                {
                    code = child.Key,
                    packageLevel = 2,
                    packageUnitCode = "X",
                    packageUnitName = "箱",
                    turnoverContainer = "true",
                    isMantissa = "false"
                }).ToList()
            }).ToList();
            return UploadBatches(orderId, order, "箱垛", parents, codes =>
                Program.Manager.Instance.Update<SC_Lv2Lv3Table>().Set(a => a.UpLoadState, true)
                    .Where(a => a.OrderSN == order.OrderSN && codes.Contains(a.Lv3Code)).ExecuteAffrows());
        }

        /// <summary>
        /// Walks the parents in chunks of UploadBatchSize. A failed or throwing chunk is counted
        /// and logged, and the loop goes on to the next. Only successful chunks reach markUploaded,
        /// so failed ones stay pending for a later call. Succeeded and Failed add up to
        /// parents.Count.
        /// </summary>
        private static UploadSummary UploadBatches(int orderId, WorkOrder order, string relationName, List<CodeForms> parents, Action<List<string>> markUploaded)
        {
            var summary = new UploadSummary();
            int skip = 0;
            var batchNumber = 1;
            while (skip < parents.Count)
            {
                var batch = parents.Skip(skip).Take(UploadBatchSize).ToList();
                var data = new UploadData()
                {
                    orderId = orderId,
                    codeForms = batch
                };

                try
                {
                    var success = false;
                    var info = string.Empty;
                    // Example with 3 attempts: a connection-closed reply on attempt 1 waits 500 ms
                    // and retries. A second one waits 1000 ms. Attempt 3 is final whatever it
                    // returns.
                    for (int attempt = 1; attempt <= UploadMaxAttempts; attempt++)
                    {
                        success = DockingSaltIndustry.UpLoadBindingData(Program.Settings.InterfaceUrl, Program.Settings.InterfaceKey, data, out var result, out info);
                        // Any other error message ends the loop at once, because only
                        // IsTransientUploadError replies are worth retrying.
                        if (success || !IsTransientUploadError(info) || attempt == UploadMaxAttempts)
                        { break; }

                        HandyToolkit.RecordManager.LogWarning($"工单:{order.OrderNo} 第{batchNumber}批{relationName}数据上传断连，正在进行第{attempt + 1}次尝试。");
                        Thread.Sleep(attempt * 500);
                    }

                    if (success)
                    {
                        var uploadedCodes = batch.Select(a => a.code).ToList();
                        markUploaded(uploadedCodes);
                        summary.Succeeded += batch.Count;
                        HandyToolkit.RecordManager.LogInformation($"工单:{order.OrderNo} 第{batchNumber}批{relationName}数据上传成功，共{batch.Count}条。");
                    }
                    else
                    {
                        summary.Failed += batch.Count;
                        HandyToolkit.RecordManager.LogWarning($"工单:{order.OrderNo} 第{batchNumber}批{relationName}数据上传失败，共{batch.Count}条。{info}");
                    }
                }
                catch (Exception ex)
                {
                    summary.Failed += batch.Count;
                    HandyToolkit.RecordManager.LogWarning($"工单:{order.OrderNo} 第{batchNumber}批{relationName}数据上传异常，共{batch.Count}条。{ex.Message}");
                }

                // skip advances by the batch size, and Take returns a shorter final chunk when the
                // count does not divide evenly.
                skip += UploadBatchSize;
                batchNumber++;
            }
            return summary;
        }

        /// <summary>
        /// Fetches every page of the material list, starting at page 1. Each reply updates
        /// totalPage and limit, and the loop runs until page passes totalPage, so totalPage 3 means
        /// requests for pages 1, 2 and 3. Any empty reply, non-200 status or exception aborts the
        /// whole fetch: data stays null and pages already read are dropped.
        /// </summary>
        private static bool GetMaterialListCompatible(string site, string appkey, out MaterialData data, out string info)
        {
            data = null;
            info = string.Empty;
            try
            {
                var items = new List<MaterialItem>();
                var page = 1;
                var totalPage = 1;
                var totalCount = 0;
                var limit = 100;

                while (page <= totalPage)
                {
                    // Each page request gets a fresh timestamp and a secret derived from it.
                    var timestamp = HandyToolkit.RequestHelpers.GainTimeStampTotalMilliseconds().ToString();
                    var secret = CreateSecret(appkey, timestamp);
                    var url = string.Format("{0}/api/cts/openapi/ipc/getMaterialList?timestamp={1}&source=1&secret={2}&page={3}&limit={4}",
                        site, timestamp, secret, page, limit);
                    DebugHelper.WriteLine(url);

                    var result = HandyToolkit.RequestMethods.HttpRequestGetMethod(url, 100000, "application/json");
                    DebugHelper.WriteLine(result);

                    // The reply is an envelope whose data member is re-serialised with ToString
                    // and parsed again as MaterialData.
                    var response = JsonConvert.DeserializeObject<UploadResponse>(result);
                    if (response == null) { info = "获取物料信息失败，平台返回为空。"; return false; }
                    if (response.status_code != 200) { info = response.message; return false; }
                    if (response.data == null) { info = "获取物料信息失败，平台未返回物料数据。"; return false; }

                    var pageData = JsonConvert.DeserializeObject<MaterialData>(response.data.ToString(), new JsonSerializerSettings()
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    if (pageData == null) { info = "获取物料信息失败，平台物料数据格式不正确。"; return false; }
                    if (pageData.list != null) { items.AddRange(pageData.list); }

                    // Math.Max keeps totalPage at least 1, so a reply claiming 0 pages still ends
                    // the loop after the page just read.
                    totalPage = Math.Max(1, pageData.totalPage);
                    totalCount = pageData.totalCount;
                    if (pageData.limit > 0) { limit = pageData.limit; }
                    info = response.message;
                    page++;
                }

                data = new MaterialData()
                {
                    totalCount = totalCount,
                    limit = limit,
                    totalPage = totalPage,
                    page = totalPage,
                    list = items
                };
                return true;
            }
            catch (Exception ex)
            {
                info = "获取物料信息失败," + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Formats the SHA-256 of appkey followed by timestamp as two hex digits per byte, giving a
        /// 64-character lowercase string.
        /// </summary>
        private static string CreateSecret(string appkey, string timestamp)
        {
            var hash = HandyToolkit.Helpers.ComputeSHA256(appkey + timestamp);
            var result = new StringBuilder();
            foreach (var item in hash) { result.Append(item.ToString("x2")); }
            return result.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Only a message containing "Connection is Closed", in any letter case, counts as
        /// transient. A null or empty message never does.
        /// </summary>
        private static bool IsTransientUploadError(string info)
        {
            return !string.IsNullOrEmpty(info) && info.IndexOf("Connection is Closed", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Lists each level's level1Quantity from the highest level down. For example, levels 3, 2
        /// and 1 with 400, 20 and 1 give "400:20:1". With no ratios at all the result is "50:1".
        /// </summary>
        private static string GetPackingRatio(MaterialItem item)
        {
            if (item.packagingRatioList == null || item.packagingRatioList.Length == 0) { return "50:1"; }
            var values = item.packagingRatioList.OrderByDescending(a => a.level).Select(a => a.level1Quantity).ToArray();
            return string.Join(":", values);
        }

        /// <summary>
        /// Counts parent codes, meaning boxes or pallets, that were accepted or not accepted by the
        /// platform.
        /// </summary>
        private class UploadSummary
        {
            public int Succeeded { get; set; }
            public int Failed { get; set; }
        }
    }

    public static class PackagingRatioResolver
    {
        /// <summary>
        /// Accepts two or three positive integers separated by ':'. On any error all counts stay 0
        /// and error explains why. Each level must divide the level above it once the values are
        /// sorted high to low. For three levels, the order the input was written in decides which
        /// quotient goes to lv1 and which to lv2.
        /// </summary>
        public static bool TryResolve(string relationPackages, out int lv1PackageNumbers, out int lv2PackageNumbers,
            out int levelCount, out string error)
        {
            lv1PackageNumbers = 0;
            lv2PackageNumbers = 0;
            levelCount = 0;
            error = string.Empty;

            var parts = relationPackages?.Split(':') ?? Array.Empty<string>();
            // A null string and a string with no ':' both fail here, since they give zero parts
            // and one part.
            if (parts.Length < 2 || parts.Length > 3)
            {
                error = "产品包装比例格式不正确，应为“袋:基础单位”或“垛:箱:袋”。";
                return false;
            }

            var ratios = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!int.TryParse(parts[i], out ratios[i]) || ratios[i] <= 0)
                {
                    error = "产品包装比例必须是大于0的整数。";
                    return false;
                }
            }

            // Direction has to be read before sorting, because the sort discards the input order.
            var raisedPackagingRatio = ratios[0] < ratios[ratios.Length - 1];
            Array.Sort(ratios);
            Array.Reverse(ratios);
            for (int i = 1; i < ratios.Length; i++)
            {
                // Example: "200:30:1" sorts to 200, 30, 1, and 200 % 30 is not 0, so it is
                // rejected.
                if (ratios[i - 1] % ratios[i] != 0)
                {
                    error = "产品包装比例相邻层级必须可以整除。";
                    return false;
                }
            }

            levelCount = ratios.Length;
            if (levelCount == 3)
            {
                // Example: "200:20:1" gives top 10 and bottom 20. It is not raised, so lv1 is 20
                // and lv2 is 10. "1:20:200" is raised, so lv1 is 10 and lv2 is 20.
                var topDivisor = ratios[0] / ratios[1];
                var bottomDivisor = ratios[1] / ratios[2];
                lv1PackageNumbers = raisedPackagingRatio ? topDivisor : bottomDivisor;
                lv2PackageNumbers = raisedPackagingRatio ? bottomDivisor : topDivisor;
            }
            else
            {
                // With two levels, "50:1" and "1:50" both give lv1 = 50. lv2 stays 0.
                lv1PackageNumbers = ratios[0] / ratios[1];
            }
            return true;
        }
    }
}
