/*
 * Appends records (string arrays) to rolling cache files, either as separator-joined text lines
 * through FileTXT or as quoted value lists through FileSQlite. Each file starts with the temporary
 * extension and is named by a six-digit sequence number plus a GUID. It is renamed to the finished
 * extension after MaxLines rows, when a record's subdirectory differs, or on _ManualFinished.
 * _Open must run first: it stores the settings, creates the folders and renames leftover temporary
 * files. Write and rename errors inside Add are reported through ErrEvent rather than thrown.
 */
using System;
using System.IO;

namespace ICRSystem.Translate
{
    public class CodeCache
    {
        /// <summary>
        /// 写文件信息块
        /// </summary>
        public class info
        {
            /// <summary>
            /// A value different from the current subdirectory finishes the open file. A null value
            /// makes the next new file go to the root.
            /// </summary>
            public string subDir;
            /// <summary>
            /// 对应sql表中，需要先后顺序对应
            /// </summary>
            public string[] value;

            public info()
            {
                subDir = null;
            }
        }
        /// <summary>
        /// Receives the message of each write, close or finish-rename error caught inside Add.
        /// </summary>
        public delegate void ErrEventHandler(string Des);
        public event ErrEventHandler ErrEvent = null;

        private string _currentCodeFile;//当前写码文件
        private string _cacheDir;
        private string _cacheSubDirName;
        /// <summary>
        /// Sequence number used in new file names. It is reset to 0 when the subdirectory changes,
        /// so numbering restarts per subdirectory.
        /// </summary>
        private int _fileNumber;
        /// <summary>
        /// Rows counted for the current file. It is compared with MaxLines after each Add and reset
        /// when a file is finished or StopCache runs.
        /// </summary>
        private int _currentCodeFileLines = 0;
        private IniPara _inipara;

        //路径信息
        public class IniPara
        {
            /// <summary>
            /// Picks the writer used by Write_A_Line and the close calls. For DB or XML nothing is
            /// written, yet the row count still grows.
            /// </summary>
            public EnumFileFormat SaveFileFormat;
            /// <summary>
            /// 表中需要存储的字段数量
            /// </summary>
            public int Fields;
            /// <summary>
            /// 条码表头字段定义，只有SQL 存储方式有效
            /// </summary>
            public string[] FieldNames;
            /// <summary>
            /// 文件存储根路径
            /// </summary>
            public String RootDir;
            /// <summary>
            /// 次级目录
            /// </summary>
            public String SubRootDir;
            /// <summary>
            /// 临时文件后缀名
            /// </summary>
            public string TempFileExtension = "._tmp";
            /// <summary>
            /// 产品线存储完毕后，指定文件后缀名
            /// </summary>
            public string FinishedFileExtension = ".txt";
            /// <summary>
            /// 分隔符
            /// </summary>
            public string SeparatorChar = ";";
            /// <summary>
            /// 存储行数
            /// </summary>
            public int MaxLines = 100;

            /// <summary>
            /// Passed with TableCreateSql to FileSQlite for every row; it is read only for the
            /// SqliteDB format.
            /// </summary>
            public string TableName = "T_BottleCode";
            /// <summary>
            /// Only used by the SQLite format; the column list must match the Fields values written
            /// per row.
            /// </summary>
            public string TableCreateSql = "CREATE TABLE T_BottleCode(BottleCode varchar(256),TempCode varchar(50),Day varchar(50),BatchId varchar(50),sku char(50),IsValid int)";

            public IniPara()
            {
            }
        }
        /// <summary>
        /// This class has write and close handling only for TXT and SqliteDB.
        /// </summary>
        public enum EnumFileFormat
        {
            TXT = 0,
            SqliteDB = 1,
            DB = 2,
            XML = 3
        }

        /// <summary>
        /// 获取文件名
        /// </summary>
        /// <param name="fpath"></param>
        /// <returns></returns>
        private string GetFileName(string fpath)
        {
            // Takes the text between the last separator and the extension. For example, a path
            // ending in 000003_<guid>._tmp gives 000003_<guid>, because FileInfo reports the
            // extension as ._tmp.
            int begin = fpath.LastIndexOf(Path.DirectorySeparatorChar) + 1;//要截取的字符串结束
            FileInfo fi = new FileInfo(fpath);
            return fpath.Substring(begin, fpath.LastIndexOf(fi.Extension) - begin);
        }
        void RenameAllFilesForFinished()
        {
            // Scans the current subdirectory, or the root when none is set, and renames every file
            // with the temporary extension to the finished one. For example, 000003_<guid>._tmp
            // becomes 000003_<guid>.txt. MoveTo errors are not caught and reach the caller of
            // _Open or _ManualFinished.
            DirectoryInfo di = new DirectoryInfo((_cacheSubDirName != null ? (_cacheDir + _cacheSubDirName + "\\") : _cacheDir));
            FileInfo[] fis = di.GetFiles();
            if (fis.Length == 0) { return; }
            for (int i = 0; i < fis.Length; i++)
            {
                if (fis[i].Extension == _inipara.TempFileExtension)
                {
                    fis[i].MoveTo(fis[i].DirectoryName + "\\" + GetFileName(fis[i].FullName) + _inipara.FinishedFileExtension);
                }
            }
        }
        /// <summary>
        /// 加载配置
        /// </summary>
        /// <param name="Ini"></param>
        public void _Open(IniPara Ini)
        {
            // Must run before Add or _Close, which read _inipara and _cacheDir. An empty RootDir
            // falls back to a cache folder under the application base directory.
            _inipara = Ini;
            if (!string.IsNullOrEmpty(_inipara.RootDir))
            {
                _cacheDir = _inipara.RootDir;
            }
            else
            {
                _cacheDir = AppDomain.CurrentDomain.BaseDirectory + "cache\\";
            }
            if (!Directory.Exists(_cacheDir))
            {
                Directory.CreateDirectory(_cacheDir);
            }

            _cacheSubDirName = _inipara.SubRootDir;
            if (!Directory.Exists(_cacheDir + "\\" + _cacheSubDirName))
            {
                Directory.CreateDirectory(_cacheDir + "\\" + _cacheSubDirName);
            }
            // Temporary files left in this subdirectory, such as one abandoned by _Close partway
            // through, are renamed to finished here.
            RenameAllFilesForFinished();
        }
        public void _Close()
        {

            // Drops the current file and row count without renaming the file, so it keeps the
            // temporary extension until the next _Open or _ManualFinished.
            StopCache();
            switch (_inipara.SaveFileFormat)
            {
                case EnumFileFormat.TXT:
                    if (_FileTxt != null)
                        _FileTxt.Close();
                    break;
                case EnumFileFormat.SqliteDB:
                    FileSQlite.Close();
                    break;
            }
        }

        public void _ManualFinished()
        {
            // Finishes the open file, makes the next Add start a new one, and sweeps the remaining
            // temporary files of the current subdirectory, all under a lock on this instance.
            lock (this)
            {
                Finished_A_File();
                _currentCodeFile = null;
                RenameAllFilesForFinished();
            }
        }
        /// <summary>
        /// One text writer is reused for every file. Finished_A_File closes it before renaming, and
        /// the first row of each new file is written with CreateFile true.
        /// </summary>
        FileTXT _FileTxt = new FileTXT();
        /// <summary>
        /// 需要在面板启动的状态下，添加缓存
        /// </summary>
        /// <param name="_info"></param>
        public void Add(info _info)
        {
            // A record for another subdirectory finishes the current file and restarts numbering
            // at 0. A null subDir never takes this branch. The directory checked here is the
            // current one; the new one is created below.
            if (_info.subDir != null && _info.subDir != _cacheSubDirName)
            {
                if (!Directory.Exists((_cacheDir + "\\" + _cacheSubDirName)))
                {
                    Directory.CreateDirectory(_cacheDir + "\\" + _cacheSubDirName);
                }
                _fileNumber = 0;
                Finished_A_File();
                _currentCodeFile = null;
            }

            // A new file adopts the record's subdirectory, so a record with a null subDir that
            // starts a file places it in the root.
            if (_currentCodeFile == null)
            {
                _cacheSubDirName = _info.subDir;
                if (!Directory.Exists((_cacheDir + "\\" + _cacheSubDirName)))
                {
                    Directory.CreateDirectory(_cacheDir + "\\" + _cacheSubDirName);
                }

                //新建文件名称
                string ss;

                // For example, number 7 gives 000007_ followed by a new GUID. The GUID keeps names
                // distinct after the number is reset.
                ss = _fileNumber.ToString().PadLeft(6, '0') + "_" + Guid.NewGuid().ToString();
                _fileNumber++;

                //设置专用文件句柄
                if (_cacheSubDirName != null)
                {
                    _currentCodeFile = _cacheDir + _cacheSubDirName + "\\" + ss + _inipara.TempFileExtension;
                }
                else
                {
                    _currentCodeFile = _cacheDir + ss + _inipara.TempFileExtension;
                }
                Write_A_Line(_info, true);
            }
            else
            {
                Write_A_Line(_info, false);
            }
            // Checked after the write, so with the default 100 the 100th counted row finishes the
            // file and the next Add opens a new one.
            if (_currentCodeFileLines >= _inipara.MaxLines)
            {
                Finished_A_File();
                _currentCodeFile = null;
            }
        }

        public void StopCache()
        {
            _currentCodeFile = null;
            _currentCodeFileLines = 0;
        }
        /// <summary>
        /// Formats one record for the configured format and hands it to the writer, with CreateFile
        /// set for the first row of a file. Writer error strings and exceptions go to ErrEvent, and
        /// the row count grows unless an exception was thrown.
        /// </summary>
        private void Write_A_Line(info _info, bool CreateFile)
        {
            try
            {
                string ss = "";
                switch (_inipara.SaveFileFormat)
                {

                    case EnumFileFormat.TXT:
                        //生成 每行数据
                        ss = "";
                        // Extra values are dropped and missing ones become empty fields, so every
                        // line has Fields fields.
                        if (_info.value.Length > _inipara.Fields)
                        {
                            // For example, Fields 2 with values a, b, c writes a;b.
                            ss = string.Join(_inipara.SeparatorChar, _info.value, 0, _inipara.Fields);
                        }
                        else if (_info.value.Length < _inipara.Fields)
                        {
                            ss = string.Join(_inipara.SeparatorChar, _info.value);

                            for (int i = 0; i < _inipara.Fields - _info.value.Length; i++)
                            {
                                // Adds one separator per missing value, e.g. 2 values with Fields
                                // 4 gives "a;b;;".
                                ss = ss.Insert(ss.Length, _inipara.SeparatorChar);
                            }
                        }
                        else
                        {
                            ss = string.Join(_inipara.SeparatorChar, _info.value);
                        }
                        string res = _FileTxt.Write_A_Line(_currentCodeFile, ss, CreateFile);
                        if (res != null) { if (ErrEvent != null) ErrEvent(res); }
                        break;
                    case EnumFileFormat.SqliteDB:
                        {
                            ss = "";
                            // Builds a comma-separated list of single-quoted values, with embedded
                            // quotes doubled and nulls written as empty. For example, Fields 3
                            // with values a and O'K gives 'a','O''K',''.
                            for (int i = 0; i < _inipara.Fields; i++)
                            {
                                if (i >= _info.value.Length)
                                {
                                    // Missing values are written as empty strings, so every row
                                    // has Fields columns.
                                    ss = ss + ",''";
                                }
                                else if (i == 0)
                                {
                                    ss = "'" + (_info.value[i] ?? "").Replace("'", "''") + "'";
                                }
                                else
                                {
                                    ss = ss + ",'" + (_info.value[i] ?? "").Replace("'", "''") + "'";
                                }
                            }

                            // The values must follow the column order of TableCreateSql, because
                            // they are passed positionally with the table name and create
                            // statement.
                            string res1 = FileSQlite.Write_A_Line(_currentCodeFile, ss, CreateFile, _inipara.TableName, _inipara.TableCreateSql);
                            if (res1 != null) { if (ErrEvent != null) ErrEvent(res1); }

                        }
                        break;

                }
                _currentCodeFileLines++;
            }
            catch (Exception ee)
            {
                //write err
                if (ErrEvent != null)
                    ErrEvent(ee.Message);
            }
        }
        /// <summary>
        /// 存储并问文件指定后缀
        /// </summary>
        private void Finished_A_File()
        {
            // Closes the writer, then renames the temporary file to the finished extension. If
            // that name is taken, a second extension is appended, so 000001_x.txt becomes
            // 000001_x.txt.txt. The row count is reset only when the file exists.
            try
            {
                //先关闭文件
                switch (_inipara.SaveFileFormat)
                {
                    case EnumFileFormat.TXT:
                        _FileTxt.Close();
                        break;
                    case EnumFileFormat.SqliteDB:
                        FileSQlite.Close();
                        break;
                }
                //后缀名处理
                if (File.Exists(_currentCodeFile))
                {
                    FileInfo fi = new FileInfo(_currentCodeFile);
                    string newpath = fi.DirectoryName + "\\" + fi.Name.Substring(0, fi.Name.LastIndexOf(_inipara.TempFileExtension)) + _inipara.FinishedFileExtension;
                    if (File.Exists(newpath))
                        newpath = newpath + _inipara.FinishedFileExtension;

                    fi.MoveTo(newpath);
                    _currentCodeFileLines = 0;
                }
            }
            catch (Exception ee)
            {
                if (ErrEvent != null)
                    ErrEvent(ee.Message);
            }
        }
    }
}
