// Stands in for FreeSql's IInsert, IInsertOrUpdate, IUpdate and IDelete on SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace FreeSql
{
    public class InsertCommand<T1> where T1 : class
    {
        private readonly SqliteProvider db;
        private readonly string verb;
        private protected readonly List<T1> Rows;

        internal InsertCommand(SqliteProvider db, string verb, List<T1> rows)
        {
            this.db = db;
            this.verb = verb;
            Rows = rows;
            db.AutoSync(typeof(T1));
        }

        /// <summary>Writes every row in one transaction and returns the number written. Identity columns are left to the database.</summary>
        public int ExecuteAffrows()
        {
            EntityTable table = EntityTable.Of(typeof(T1));
            List<EntityColumn> columns = table.Insertable.ToList();
            string sql = verb + " INTO " + table.Quoted + " (" + string.Join(", ", columns.Select(c => c.Quoted))
                + ") VALUES (" + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")";
            int affected = 0;
            db.Transaction(() =>
            {
                foreach (T1 row in Rows)
                {
                    // Each row is written by its own statement inside one transaction, whereas
                    // FreeSql batches a list of rows into multi-row statements.
                    affected += db.Execute(sql, columns.Select(c => c.Property.GetValue(row)).ToList());
                }
            });
            return affected;
        }

        /// <summary>Inserts and returns the new row's identity.</summary>
        public long ExecuteIdentity()
        {
            lock (db.Gate)
            {
                ExecuteAffrows();
                return Convert.ToInt64(db.Scalar("SELECT last_insert_rowid()", null));
            }
        }
    }

    /// <summary>Writes each source row, replacing the row with the same primary key.</summary>
    public class InsertOrUpdateCommand<T1> : InsertCommand<T1> where T1 : class
    {
        internal InsertOrUpdateCommand(SqliteProvider db) : base(db, "INSERT OR REPLACE", new List<T1>()) { }

        public InsertOrUpdateCommand<T1> SetSource(T1 source)
        {
            Rows.Add(source);
            return this;
        }

        public InsertOrUpdateCommand<T1> SetSource(IEnumerable<T1> source)
        {
            Rows.AddRange(source);
            return this;
        }
    }

    public class UpdateCommand<T1> where T1 : class
    {
        private readonly SqliteProvider db;
        private readonly EntityTable table = EntityTable.Of(typeof(T1));
        private readonly List<(EntityColumn Column, object Value)> sets = new List<(EntityColumn, object)>();
        private readonly List<Expression<Func<T1, bool>>> wheres = new List<Expression<Func<T1, bool>>>();

        internal UpdateCommand(SqliteProvider db)
        {
            this.db = db;
            db.AutoSync(typeof(T1));
        }

        public UpdateCommand<T1> Set<TMember>(Expression<Func<T1, TMember>> column, TMember value)
        {
            Expression body = column.Body is UnaryExpression u ? u.Operand : column.Body;
            sets.Add((table.Column(((MemberExpression)body).Member), value));
            return this;
        }

        /// <summary>Sets every column that has a property of the same name on the object.</summary>
        public UpdateCommand<T1> SetDto(object dto)
        {
            foreach (var property in dto.GetType().GetProperties())
            {
                EntityColumn column = table.Column(property);
                if (column != null && !column.IsIdentity) sets.Add((column, property.GetValue(dto)));
            }
            return this;
        }

        public UpdateCommand<T1> Where(Expression<Func<T1, bool>> exp)
        {
            wheres.Add(exp);
            return this;
        }

        /// <summary>The number of rows changed; without a Where nothing is changed.</summary>
        public int ExecuteAffrows()
        {
            if (sets.Count == 0 || wheres.Count == 0) return 0;
            lock (db.Gate)
            {
                List<object> values = sets.Select(s => s.Value).ToList();
                string assignments = string.Join(", ", sets.Select((s, i) => s.Column.Quoted + " = @p" + i));
                return db.Execute("UPDATE " + table.Quoted + " SET " + assignments + " WHERE " + db.Filter(table, wheres, values), values);
            }
        }
    }

    public class DeleteCommand<T1> where T1 : class
    {
        private readonly SqliteProvider db;
        private readonly List<Expression<Func<T1, bool>>> wheres = new List<Expression<Func<T1, bool>>>();

        internal DeleteCommand(SqliteProvider db)
        {
            this.db = db;
            db.AutoSync(typeof(T1));
        }

        public DeleteCommand<T1> Where(Expression<Func<T1, bool>> exp)
        {
            wheres.Add(exp);
            return this;
        }

        /// <summary>The number of rows removed; without a Where nothing is removed.</summary>
        public int ExecuteAffrows()
        {
            if (wheres.Count == 0) return 0;
            EntityTable table = EntityTable.Of(typeof(T1));
            lock (db.Gate)
            {
                var values = new List<object>();
                return db.Execute("DELETE FROM " + table.Quoted + " WHERE " + db.Filter(table, wheres, values), values);
            }
        }
    }
}
