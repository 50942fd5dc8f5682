using FreeSql;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;

namespace HandyProcess
{
    /// <summary>
    /// One SQLite database file through FreeSql, with the short calls the program uses. Tables are
    /// created or extended the first time an entity is used.
    /// </summary>
    public class FreeSqlManager
    {
        public FreeSqlManager(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            Instance = new FreeSqlBuilder()
                .UseConnectionString(DataType.Sqlite, "Data Source=" + path)
                .UseAutoSyncStructure(true)
                .Build();
        }

        public IFreeSql Instance { get; }

        public List<T> Select<T>() where T : class => Instance.Select<T>().ToList();

        public List<T> Select<T>(Expression<Func<T, bool>> exp) where T : class => Instance.Select<T>().Where(exp).ToList();

        public int Insert<T>(T source) where T : class => Instance.Insert(source).ExecuteAffrows();

        public int Insert<T>(List<T> source) where T : class => Instance.Insert(source).ExecuteAffrows();

        public int Delete<T>(Expression<Func<T, bool>> exp) where T : class => Instance.Delete<T>().Where(exp).ExecuteAffrows();

        /// <summary>Deletes every row of the table when all is true.</summary>
        public int Delete<T>(bool all) where T : class => all ? Delete<T>(a => true) : 0;
    }

    /// <summary>The program's production database (Program.Manager).</summary>
    public class DBManager : FreeSqlManager
    {
        public DBManager(string path) : base(path)
        {
        }
    }
}
