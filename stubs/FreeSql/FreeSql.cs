// Stands in for FreeSql's IFreeSql, FreeSqlBuilder, CodeFirst and Ado, over one SQLite connection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using FreeSql;
using FreeSql.DataAnnotations;

/// <summary>
/// Only SQLite is supported: every IFreeSql built here is one open SQLite connection, and its
/// commands, queries and schema sync all take the same lock.
/// </summary>
public interface IFreeSql : IDisposable
{
    SelectQuery<T1> Select<T1>() where T1 : class;
    SelectQuery<T1, T2> Select<T1, T2>() where T1 : class where T2 : class;
    InsertCommand<T1> Insert<T1>(T1 source) where T1 : class;
    InsertCommand<T1> Insert<T1>(List<T1> source) where T1 : class;
    InsertOrUpdateCommand<T1> InsertOrUpdate<T1>() where T1 : class;
    UpdateCommand<T1> Update<T1>() where T1 : class;
    DeleteCommand<T1> Delete<T1>() where T1 : class;

    /// <summary>Runs the handler in one transaction: committed when it returns, rolled back when it throws.</summary>
    void Transaction(Action handler);

    CodeFirst CodeFirst { get; }
    Ado Ado { get; }
}

namespace FreeSql
{
    public enum DataType
    {
        Sqlite
    }

    public class FreeSqlBuilder
    {
        private string connectionString;
        private bool autoSyncStructure;

        /// <summary>
        /// The data type is ignored, so every builder makes a SQLite provider; FreeSqlBuilder picks
        /// its provider from this argument.
        /// </summary>
        public FreeSqlBuilder UseConnectionString(DataType dataType, string connectionString)
        {
            this.connectionString = connectionString;
            return this;
        }

        /// <summary>Creates or extends an entity's table the first time the entity is used.</summary>
        public FreeSqlBuilder UseAutoSyncStructure(bool value)
        {
            autoSyncStructure = value;
            return this;
        }

        public IFreeSql Build() => new SqliteProvider(connectionString, autoSyncStructure);
    }

    public class CodeFirst
    {
        private readonly SqliteProvider db;

        internal CodeFirst(SqliteProvider db) => this.db = db;

        public void SyncStructure<TEntity>() => SyncStructure(typeof(TEntity));

        /// <summary>Creates each entity's table, or adds the columns an existing table lacks, and its indexes.</summary>
        public void SyncStructure(params Type[] entityTypes)
        {
            foreach (Type type in entityTypes)
            {
                EntityTable table = EntityTable.Of(type);
                List<string> existing = db.Query("PRAGMA table_info(" + table.Quoted + ")", null, r => r.GetString(1));
                if (existing.Count == 0)
                {
                    List<string> definitions = table.Columns.Select(table.ColumnDefinition).ToList();
                    List<EntityColumn> keys = table.Columns.Where(c => c.IsPrimary).ToList();
                    if (keys.Count > 0 && !keys.Any(c => c.IsIdentity))
                    {
                        definitions.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(c => c.Quoted)) + ")");
                    }
                    db.Execute("CREATE TABLE " + table.Quoted + " (" + string.Join(", ", definitions) + ")", null);
                }
                // Columns a table already has are never altered or dropped, and only missing ones
                // are added; FreeSql's own sync can also change an existing column's type.
                foreach (EntityColumn column in table.Columns.Where(c => existing.Count > 0 && !existing.Contains(c.Name, StringComparer.OrdinalIgnoreCase)))
                {
                    db.Execute("ALTER TABLE " + table.Quoted + " ADD COLUMN " + table.ColumnDefinition(column), null);
                }
                foreach (IndexAttribute index in type.GetCustomAttributes<IndexAttribute>())
                {
                    db.Execute("CREATE " + (index.IsUnique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS \"" + index.Name + "\" ON " + table.Quoted + " (" + index.Fields + ")", null);
                }
            }
        }
    }

    public class Ado
    {
        private readonly SqliteProvider db;

        internal Ado(SqliteProvider db) => this.db = db;

        /// <summary>
        /// This Ado offers only DataType, which is always Sqlite, and ExecuteNonQuery on raw SQL
        /// without parameters; FreeSql's Ado also has query, scalar and parameterised methods.
        /// </summary>
        public DataType DataType => DataType.Sqlite;

        /// <summary>Runs the given SQL as is, inside the current transaction if one is open.</summary>
        public int ExecuteNonQuery(string cmdText) => db.Execute(cmdText, null);
    }

    /// <summary>
    /// One open connection; every command holds the gate, and a transaction holds it until it ends,
    /// so other threads wait while the handler's own calls join the transaction.
    /// </summary>
    internal sealed class SqliteProvider : IFreeSql
    {
        internal readonly object Gate = new object();
        private readonly SQLiteConnection connection;
        private readonly bool autoSyncStructure;
        private readonly HashSet<Type> synced = new HashSet<Type>();
        private SQLiteTransaction transaction;

        public SqliteProvider(string connectionString, bool autoSyncStructure)
        {
            this.autoSyncStructure = autoSyncStructure;
            connection = new SQLiteConnection(connectionString);
            connection.Open();
            CodeFirst = new CodeFirst(this);
            Ado = new Ado(this);
        }

        public CodeFirst CodeFirst { get; }
        public Ado Ado { get; }

        public SelectQuery<T1> Select<T1>() where T1 : class => new SelectQuery<T1>(this);
        public SelectQuery<T1, T2> Select<T1, T2>() where T1 : class where T2 : class => new SelectQuery<T1, T2>(this);
        public InsertCommand<T1> Insert<T1>(T1 source) where T1 : class => new InsertCommand<T1>(this, "INSERT", new List<T1> { source });
        public InsertCommand<T1> Insert<T1>(List<T1> source) where T1 : class => new InsertCommand<T1>(this, "INSERT", source);
        public InsertOrUpdateCommand<T1> InsertOrUpdate<T1>() where T1 : class => new InsertOrUpdateCommand<T1>(this);
        public UpdateCommand<T1> Update<T1>() where T1 : class => new UpdateCommand<T1>(this);
        public DeleteCommand<T1> Delete<T1>() where T1 : class => new DeleteCommand<T1>(this);

        public void Transaction(Action handler)
        {
            lock (Gate)
            {
                if (transaction != null)
                {
                    handler();
                    return;
                }
                transaction = connection.BeginTransaction();
                try
                {
                    handler();
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    // Tables created inside the transaction are gone again.
                    synced.Clear();
                    throw;
                }
                finally
                {
                    transaction.Dispose();
                    transaction = null;
                }
            }
        }

        internal void AutoSync(Type type)
        {
            lock (Gate)
            {
                if (autoSyncStructure && synced.Add(type)) CodeFirst.SyncStructure(type);
            }
        }

        internal int Execute(string sql, List<object> values)
        {
            lock (Gate)
            {
                using (SQLiteCommand command = Command(sql, values))
                    return command.ExecuteNonQuery();
            }
        }

        internal object Scalar(string sql, List<object> values)
        {
            lock (Gate)
            {
                using (SQLiteCommand command = Command(sql, values))
                    return command.ExecuteScalar();
            }
        }

        internal List<TRow> Query<TRow>(string sql, List<object> values, Func<IDataRecord, TRow> read)
        {
            var rows = new List<TRow>();
            lock (Gate)
            {
                using (SQLiteCommand command = Command(sql, values))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) rows.Add(read(reader));
                }
            }
            return rows;
        }

        internal string ColumnList(EntityTable table, string alias = "") => string.Join(", ", table.Columns.Select(c => alias + c.Quoted));

        /// <summary>
        /// The WHERE text for update and delete. A predicate with no SQL form is run in memory on
        /// every row, and the matching rows are then addressed by rowid.
        /// </summary>
        internal string Filter<T1>(EntityTable table, List<Expression<Func<T1, bool>>> wheres, List<object> values)
        {
            var trial = new List<object>(values);
            List<string> sql = wheres.Select(w => SqlTranslator.Translate(w, new[] { table }, trial, true)).ToList();
            if (!sql.Contains(null))
            {
                values.AddRange(trial.Skip(values.Count));
                return string.Join(" AND ", sql);
            }
            List<Func<T1, bool>> tests = wheres.Select(w => w.Compile()).ToList();
            List<long> rowids = Query("SELECT rowid, " + ColumnList(table) + " FROM " + table.Quoted, null, r => (Id: r.GetInt64(0), Row: (T1)table.Read(r, 1)))
                .Where(x => tests.All(t => t(x.Row))).Select(x => x.Id).ToList();
            if (rowids.Count == 0) return "0";
            values.AddRange(rowids.Cast<object>());
            return "rowid IN (" + string.Join(", ", rowids.Select((_, i) => "@p" + (values.Count - rowids.Count + i))) + ")";
        }

        private SQLiteCommand Command(string sql, List<object> values)
        {
            var command = new SQLiteCommand(sql, connection, transaction);
            for (int i = 0; i < (values?.Count ?? 0); i++)
            {
                command.Parameters.AddWithValue("@p" + i, EntityTable.ToDb(values[i]));
            }
            return command;
        }

        public void Dispose() => connection.Dispose();
    }
}
