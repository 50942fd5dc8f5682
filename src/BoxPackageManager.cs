/*
 * Keeps a pool of codes in a local FreeSql database file, imports them from delimited text and
 * hands them out one at a time for printing. ImportDataAsync writes a new batch to the database.
 * OpenDataServices then counts the rows and copies every unprinted one into the static in-memory
 * list, which GetCodeDataModel and GetCodeDataValue consume from the front. Those getters, or
 * SetCodeState afterwards, mark a code as printed in the database so that the next
 * OpenDataServices does not load it again. OpenDataServices has to run after each import, because
 * the getters read only the in-memory list and never the database.
 */
using FreeSql;
using HandyModule;
using HandyProcess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace ICRSystem
{
    /// <summary>
    /// DataCode holds the first field of an imported line and Content1 to Content4 the next four.
    /// Packages is the batch name given at import, and Printed is set once the code has been marked
    /// through SetCodePrinted.
    /// </summary>
    public class CodeData
    {
        public string DataCode { get; set; }
        public string Content1 { get; set; }
        public string Content2 { get; set; }
        public string Content3 { get; set; }
        public string Content4 { get; set; }
        public string Packages { get; set; }
        public DateTime ImportTime { get; set; }
        public bool Printed { get; set; }
    }

    public class BoxPackageManager
    {
        /// <summary>
        /// This single static instance handles every query, the import and the printed-flag update.
        /// </summary>
        private static readonly FreeSqlManager manager = new FreeSqlManager(FilePath);
        /// <summary>
        /// Holds the unprinted rows in the order loaded by OpenDataServices. The getters take index
        /// 0 and remove it, so each code is handed out once per load.
        /// </summary>
        private static readonly List<CodeData> CodeList = new List<CodeData>();
        public static long TotalQuantity = 0;
        /// <summary>
        /// Starts as the unprinted count at the last open and drops by one for each code taken from
        /// CodeList.
        /// </summary>
        public static long PrintQuantity = 0;
        private static string FilePath
        {
            get
            {
                return Path.Combine(Program.CodeFolder, "Barcode2.db");
            }
        }

        /// <summary>
        /// 查询码包是否已经存在
        /// </summary>
        /// <param name="packages"></param>
        /// <returns></returns>
        private static bool QueryCodeExists(string packages)
        {
            return manager.Instance.Select<CodeData>().Where(a => (a.Packages == packages)).Count() > 0;
        }

        /// <summary>
        /// 从外部导入码包数据
        /// </summary>
        /// <param name="path"></param>
        /// <param name="packages"></param>
        /// <returns></returns>
        public static async Task<LoadingResult> ImportDataAsync(string path, string packages, char separator = ',')
        {
            string[] values;
            try
            {
                //读取文件
                values = File.ReadAllLines(path, Encoding.Default);
                Application.DoEvents();
                
                //检测码包是否已经导入
                if (File.Exists(FilePath) && values.Length > 1)
                {
                    // The checks read the second line, so with a single line, or with no database
                    // file yet, both the duplicate-batch check and the length check are skipped.
                    var code = values[1].Split(separator)[0];
                    if (QueryCodeExists(packages))
                    {
                        return new LoadingResult(false, "导入失败,该批数据已经导入！");
                    }
                    //长度判定
                    var v = code.Split('?');
                    // Only the part after the last '?' is measured. For "ABC?123456" the piece is
                    // "123456", six characters, so it passes; "AB?12345" leaves five and fails.
                    code = v[v.Length -1];
                    if (code.Length < 6)
                    {
                        return new LoadingResult(false, $"导入失败,导入的码包长度有误！");
                    }
                }

                // Parsing and writing run inside the loading dialog. Every line is imported,
                // including the first one that the checks above never look at.
                await LoadingForm.ShowDialog(() =>
                {
                    List<CodeData> codes = new List<CodeData>();

                    for (int i = 0; i < values.Length; i++)
                    {
                        List<string> datas = values[i].Split(separator).ToList();
                        // Short lines are padded with empty strings up to five fields, so "A,B"
                        // becomes A, B and three empty contents. Fields past the fifth are
                        // dropped.
                        for (int j = datas.Count; j < 5; j++)
                        {
                            datas.Add("");
                        }
                        codes.Add(new CodeData()
                        {
                            DataCode = datas[0],
                            Content1 = datas[1],
                            Content2 = datas[2],
                            Content3 = datas[3],
                            Content4 = datas[4],
                            ImportTime = DateTime.Now,
                            Packages = packages,
                            Printed = false
                        });
                    }

                    //清空历史数据
                    manager.Delete<CodeData>(true);

                    //添加新的数据
                    manager.Insert<CodeData>(codes);

                }, "正在导入码包文件,请等待..");
  
                // The logged count is the number of lines read, which equals the number of rows
                // built.
                RecordManager.LogInformation($"导入码包文件完成;导入数量:{values.Length}");
                return new LoadingResult(true, "导入完成！");
            }
            catch (Exception e)
            {
                // File read, query and insert errors all end here and come back as a failed result
                // rather than being thrown.
                RecordManager.LogInformation("导入码包文件出现异常:" + e.Message);
                return new LoadingResult(false, "导入错误：" + e.Message);
            }
        }

        /// <summary>
        /// 检测包码至少100个可用
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        public static bool Exist(out long quantity)
        {
            // More than 100 unprinted rows are needed: with exactly 100, quantity is 100 and the
            // method returns false.
            quantity = manager.Instance.Select<CodeData>().Where(a => a.Printed == false).Count(); //数量检测
            return quantity > 100;
        }
        
        /// <summary>
        /// 打开码包数据库
        /// </summary>
        /// <returns></returns>
        public static int OpenDataServices()
        {
            // Returns 0 when codes are available, -10 when the database is empty or every row is
            // printed, and -1 after showing the error in a message box.
            try
            {
                //统计数据总量
                TotalQuantity = manager.Instance.Select<CodeData>().Count();

                //加载所有未打印的码包
                var codes = manager.Select<CodeData>(a => (a.Printed == false));
                PrintQuantity = codes.Count;
                // The list is cleared before refilling, so calling this again reloads from the
                // database instead of appending duplicates.
                CodeList.Clear();
                foreach (var code in codes)
                {
                    CodeList.Add(code);
                }
                
                //数量检测
                if (TotalQuantity == 0 || PrintQuantity == 0)
                {
                    RecordManager.LogInformation($"打开码包数据库;可用数量不足,请导入码包数据！");
                    return -10;
                }
                RecordManager.LogInformation($"打开码包数据库;可用数量:{PrintQuantity}");
                return 0;
            }
            catch (Exception e)
            {
                RecordManager.LogInformation($"打开码包数据库;出现问题！");
                MessageBox.Show(e.Message);
                return -1;
            }
        }

        /// <summary>
        /// 加载码包数据
        /// </summary>
        /// <param name="use"></param>
        /// <returns></returns>
        public static CodeData GetCodeDataModel(bool use)
        {
            // On an empty list the method returns null and leaves PrintQuantity unchanged.
            if (CodeList.Count > 0)
            {
                PrintQuantity--;
                CodeData data = CodeList[0];              //必然能读出数据
                CodeList.RemoveAt(0);                     //删除加载过的二维码
                // The code is removed from memory whether or not the write-back succeeds. If no
                // row is updated, it stays unprinted in the database and is loaded again by the
                // next OpenDataServices, which is what the warning reports.
                if (use) //回写数据库
                {
                    if (SetCodePrinted(data.DataCode) == 0)
                    {
                        RecordManager.LogWarning($"更新码包数据库无效，可能会有重码产品！");
                    }
                }
                return data;
            }
            return null;
        }

        /// <summary>
        /// Consumes the list like GetCodeDataModel but returns the five text fields as an array,
        /// with the code at index 0. With use false, the row stays unprinted until SetCodeState is
        /// called with data[0].
        /// </summary>
        public static string[] GetCodeDataValue(bool use)
        {
            if (CodeList.Count > 0)
            {
                PrintQuantity--;
                var data = new string[5];
                data[0] = CodeList[0].DataCode;
                data[1] = CodeList[0].Content1;
                data[2] = CodeList[0].Content2; //必然能读出数据
                data[3] = CodeList[0].Content3;
                data[4] = CodeList[0].Content4; //必然能读出数据
                CodeList.RemoveAt(0);           //删除加载过的二维码
                if (use) //回写数据库
                {
                    if (SetCodePrinted(data[0]) == 0)
                    {
                        RecordManager.LogWarning($"更新码包数据库无效，可能会有重码产品！");
                    }
                }
                return data;
            }
            return null;
        }

        /// <summary>
        /// Returns false when no row has this DataCode and so nothing was updated.
        /// </summary>
        public static bool SetCodeState(string code)
        {
            if (SetCodePrinted(code) == 0)
            {
                RecordManager.LogWarning($"更新码包数据库无效，可能会有重码产品！");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 修改数据库中码包的状态
        /// </summary>
        /// <returns></returns>
        private static int SetCodePrinted(string DataCode)
        {
           // Returns the number of rows changed. Every row sharing the same DataCode is marked, so
           // the result can be greater than 1.
           return manager.Instance.Update<CodeData>().Set(a => a.Printed, true).Where(a => (a.DataCode == DataCode)).ExecuteAffrows();
        }
    }
}
