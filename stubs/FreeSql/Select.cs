// Stands in for FreeSql's ISelect<T1> and ISelect<T1, T2>: queries built from lambdas, run on SQLite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace FreeSql
{
    /// <summary>
    /// Where, join and order lambdas become SQL when they all translate; otherwise the tables are
    /// read whole and the compiled lambdas run in memory. Rows come back as one entity per table.
    /// </summary>
    public abstract class SelectBase
    {
        /// <summary>
        /// Queries run as plain SELECT statements on the provider's SQLite connection, with t0 and
        /// t1 as table aliases when two tables are joined, and on the in-memory path this comparer
        /// orders strings ordinally.
        /// </summary>
        private static readonly IComparer<object> KeyComparer = Comparer<object>.Create((x, y) =>
            x is string a && y is string b ? string.CompareOrdinal(a, b) : Comparer.Default.Compare(x, y));

        internal readonly SqliteProvider Db;
        internal readonly EntityTable[] Tables;
        internal readonly List<LambdaExpression> Wheres = new List<LambdaExpression>();
        internal readonly List<(LambdaExpression Key, bool Descending)> Orders = new List<(LambdaExpression, bool)>();
        internal string JoinKind = "INNER JOIN";
        internal LambdaExpression On;
        internal int? Take;

        internal SelectBase(SqliteProvider db, params Type[] types)
        {
            Db = db;
            Tables = types.Select(EntityTable.Of).ToArray();
            foreach (Type type in types) db.AutoSync(type);
        }

        internal List<object[]> Rows()
        {
            var values = new List<object>();
            string tail = SqlTail(values, true);
            if (tail == null) return InMemory();
            string columns = string.Join(", ", Tables.Select((t, i) => Db.ColumnList(t, Tables.Length > 1 ? "t" + i + "." : "")));
            return Db.Query("SELECT " + columns + " " + tail, values, Read);
        }

        internal long CountRows()
        {
            var values = new List<object>();
            string tail = SqlTail(values, false);
            return tail == null ? InMemory().Count : Convert.ToInt64(Db.Scalar("SELECT COUNT(*) " + tail, values));
        }

        private string SqlTail(List<object> values, bool ordered)
        {
            string Translate(LambdaExpression lambda, bool predicate) => SqlTranslator.Translate(lambda, Tables, values, predicate);
            var parts = new List<string> { "FROM " + Tables[0].Quoted + (Tables.Length > 1 ? " t0" : "") };
            if (Tables.Length > 1)
            {
                string on = On == null ? "1" : Translate(On, true);
                if (on == null) return null;
                parts.Add(JoinKind + " " + Tables[1].Quoted + " t1 ON " + on);
            }
            List<string> wheres = Wheres.Select(w => Translate(w, true)).ToList();
            if (wheres.Contains(null)) return null;
            if (wheres.Count > 0) parts.Add("WHERE " + string.Join(" AND ", wheres));
            if (ordered)
            {
                List<string> orders = Orders.Select(o => Translate(o.Key, false)).ToList();
                if (orders.Contains(null)) return null;
                if (orders.Count > 0) parts.Add("ORDER BY " + string.Join(", ", orders.Select((o, i) => o + (Orders[i].Descending ? " DESC" : ""))));
                if (Take != null) parts.Add("LIMIT " + Take.Value);
            }
            return string.Join(" ", parts);
        }

        private object[] Read(IDataRecord record)
        {
            var row = new object[Tables.Length];
            for (int i = 0, offset = 0; i < Tables.Length; offset += Tables[i].Columns.Count, i++)
            {
                row[i] = Tables[i].Read(record, offset);
            }
            return row;
        }

        private List<object[]> InMemory()
        {
            List<object> ReadAll(EntityTable table) => Db.Query("SELECT " + Db.ColumnList(table) + " FROM " + table.Quoted, null, r => table.Read(r, 0));
            IEnumerable<object[]> rows = ReadAll(Tables[0]).Select(a => new[] { a });
            if (Tables.Length > 1)
            {
                List<object> right = ReadAll(Tables[1]);
                Delegate on = On?.Compile();
                rows = rows.SelectMany(a =>
                {
                    var matched = right.Where(b => on == null || (bool)on.DynamicInvoke(a[0], b)).Select(b => new[] { a[0], b }).ToList();
                    if (matched.Count == 0 && JoinKind == "LEFT JOIN") matched.Add(new[] { a[0], Activator.CreateInstance(Tables[1].Type) });
                    return matched;
                });
            }
            foreach (LambdaExpression where in Wheres)
            {
                Delegate test = where.Compile();
                rows = rows.Where(r => (bool)test.DynamicInvoke(r));
            }
            IOrderedEnumerable<object[]> sorted = null;
            foreach (var (key, descending) in Orders)
            {
                Delegate compiled = key.Compile();
                Func<object[], object> f = r => compiled.DynamicInvoke(r);
                sorted = sorted == null
                    ? (descending ? rows.OrderByDescending(f, KeyComparer) : rows.OrderBy(f, KeyComparer))
                    : (descending ? sorted.ThenByDescending(f, KeyComparer) : sorted.ThenBy(f, KeyComparer));
            }
            rows = sorted ?? rows;
            return (Take == null ? rows : rows.Take(Take.Value)).ToList();
        }
    }

    public class SelectQuery<T1> : SelectBase where T1 : class
    {
        internal SelectQuery(SqliteProvider db) : base(db, typeof(T1)) { }

        public SelectQuery<T1> Where(Expression<Func<T1, bool>> exp)
        {
            Wheres.Add(exp);
            return this;
        }

        public SelectQuery<T1> OrderBy<TMember>(Expression<Func<T1, TMember>> column)
        {
            Orders.Add((column, false));
            return this;
        }

        public SelectQuery<T1> OrderByDescending<TMember>(Expression<Func<T1, TMember>> column)
        {
            Orders.Add((column, true));
            return this;
        }

        public SelectQuery<T1> Limit(int limit)
        {
            Take = limit;
            return this;
        }

        public long Count() => CountRows();

        public bool Any() => CountRows() > 0;

        /// <summary>The first row, or null when none matches.</summary>
        public T1 First() => Limit(1).ToList().FirstOrDefault();

        public T1 ToOne() => First();

        public List<T1> ToList() => Rows().Select(r => (T1)r[0]).ToList();

        /// <summary>
        /// The projection runs in memory on whole entities instead of narrowing the selected
        /// columns, whereas FreeSql translates it into the SQL column list.
        /// </summary>
        public List<TReturn> ToList<TReturn>(Expression<Func<T1, TReturn>> select) => ToList().Select(select.Compile()).ToList();

        /// <summary>The largest value, or the type's default (0) when no row matches.</summary>
        public TMember Max<TMember>(Expression<Func<T1, TMember>> column)
        {
            List<T1> rows = ToList();
            // The maximum is taken in memory over every matching row, whereas FreeSql issues an
            // SQL MAX.
            return rows.Count == 0 ? default : rows.Max(column.Compile());
        }
    }

    public class SelectQuery<T1, T2> : SelectBase where T1 : class where T2 : class
    {
        internal SelectQuery(SqliteProvider db) : base(db, typeof(T1), typeof(T2)) { }

        public SelectQuery<T1, T2> LeftJoin(Expression<Func<T1, T2, bool>> exp) => Join("LEFT JOIN", exp);

        public SelectQuery<T1, T2> InnerJoin(Expression<Func<T1, T2, bool>> exp) => Join("INNER JOIN", exp);

        private SelectQuery<T1, T2> Join(string kind, LambdaExpression exp)
        {
            JoinKind = kind;
            On = exp;
            return this;
        }

        public SelectQuery<T1, T2> Where(Expression<Func<T1, T2, bool>> exp)
        {
            Wheres.Add(exp);
            return this;
        }

        public SelectQuery<T1, T2> OrderBy<TMember>(Expression<Func<T1, T2, TMember>> column)
        {
            Orders.Add((column, false));
            return this;
        }

        public SelectQuery<T1, T2> OrderByDescending<TMember>(Expression<Func<T1, T2, TMember>> column)
        {
            Orders.Add((column, true));
            return this;
        }

        public SelectQuery<T1, T2> Limit(int limit)
        {
            Take = limit;
            return this;
        }

        public List<TReturn> ToList<TReturn>(Expression<Func<T1, T2, TReturn>> select)
        {
            Func<T1, T2, TReturn> compiled = select.Compile();
            return Rows().Select(r => compiled((T1)r[0], (T2)r[1])).ToList();
        }
    }
}
