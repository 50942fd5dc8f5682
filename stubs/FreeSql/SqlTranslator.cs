// Stands in for FreeSql's lambda-to-SQL translation, for the predicate shapes the program writes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace FreeSql
{
    /// <summary>
    /// Turns a lambda into a SQL fragment with numbered parameters (@p0, @p1, ...). Parts that do
    /// not touch the lambda's parameters are evaluated to values. Returns null for any shape it
    /// cannot express, and the caller then filters in memory.
    /// </summary>
    internal sealed class SqlTranslator
    {
        private readonly Dictionary<ParameterExpression, (EntityTable Table, string Alias)> sources = new Dictionary<ParameterExpression, (EntityTable, string)>();
        private readonly List<object> values;

        private SqlTranslator(LambdaExpression lambda, EntityTable[] tables, List<object> values)
        {
            for (int i = 0; i < lambda.Parameters.Count; i++)
            {
                sources[lambda.Parameters[i]] = (tables[i], tables.Length > 1 ? "t" + i + "." : "");
            }
            this.values = values;
        }

        public static string Translate(LambdaExpression lambda, EntityTable[] tables, List<object> values, bool predicate) =>
            new SqlTranslator(lambda, tables, values).Visit(lambda.Body, predicate);

        private string Visit(Expression e, bool predicate)
        {
            if (!UsesSource(e))
            {
                object value = Evaluate(e);
                return predicate ? (value is true ? "1" : "0") : Parameter(value);
            }
            switch (e)
            {
                case UnaryExpression u when u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked:
                    return Visit(u.Operand, predicate);
                case UnaryExpression u when u.NodeType == ExpressionType.Not:
                    string operand = Visit(u.Operand, true);
                    return operand == null ? null : "NOT (" + operand + ")";
                case MemberExpression m:
                    string column = Column(m);
                    return column == null ? null : predicate ? column + " = 1" : column;
                case ConditionalExpression c when !UsesSource(c.Test):
                    return Visit((bool)Evaluate(c.Test) ? c.IfTrue : c.IfFalse, predicate);
                case BinaryExpression b:
                    return Binary(b);
                case MethodCallExpression call:
                    return Call(call);
            }
            // Any other node shape gives null here, whereas FreeSql itself throws an exception for
            // an expression it cannot translate.
            return null;
        }

        private string Binary(BinaryExpression b)
        {
            bool logical = b.Type == typeof(bool) && (b.NodeType == ExpressionType.AndAlso || b.NodeType == ExpressionType.OrElse
                || b.NodeType == ExpressionType.And || b.NodeType == ExpressionType.Or);
            string left = Visit(b.Left, logical);
            string right = Visit(b.Right, logical);
            if (left == null || right == null) return null;
            string op;
            switch (b.NodeType)
            {
                case ExpressionType.AndAlso: case ExpressionType.And: op = logical ? " AND " : null; break;
                case ExpressionType.OrElse: case ExpressionType.Or: op = logical ? " OR " : null; break;
                // A null on either side needs IS, which also matches null to null as C# does.
                case ExpressionType.Equal: op = left == "NULL" || right == "NULL" ? " IS " : " = "; break;
                case ExpressionType.NotEqual: op = " IS NOT "; break;
                case ExpressionType.LessThan: op = " < "; break;
                case ExpressionType.LessThanOrEqual: op = " <= "; break;
                case ExpressionType.GreaterThan: op = " > "; break;
                case ExpressionType.GreaterThanOrEqual: op = " >= "; break;
                default: op = null; break;
            }
            return op == null ? null : "(" + left + op + right + ")";
        }

        private string Call(MethodCallExpression call)
        {
            if (call.Method.Name != "Contains") return null;
            // column.Contains(text): LIKE '%text%'.
            if (call.Method.DeclaringType == typeof(string) && call.Arguments.Count == 1 && !UsesSource(call.Arguments[0]))
            {
                string column = call.Object is MemberExpression m ? Column(m) : null;
                string text = (string)Evaluate(call.Arguments[0]) ?? "";
                string pattern = "%" + text.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
                return column == null ? null : "(" + column + " LIKE " + Parameter(pattern) + " ESCAPE '\\')";
            }
            // list.Contains(column) or Enumerable.Contains(list, column): IN (...).
            Expression source = call.Object ?? call.Arguments[0];
            Expression item = call.Arguments[call.Arguments.Count - 1];
            while (source is UnaryExpression u && u.NodeType == ExpressionType.Convert || source is MethodCallExpression c && c.Method.Name == "op_Implicit")
            {
                source = source is UnaryExpression unary ? unary.Operand : ((MethodCallExpression)source).Arguments[0];
            }
            if (call.Arguments.Count > (call.Object == null ? 2 : 1) || UsesSource(source)) return null;
            string target = Visit(item, false);
            if (target == null) return null;
            List<object> list = ((IEnumerable)Evaluate(source) ?? new object[0]).Cast<object>().ToList();
            string sql = list.Any(v => v != null) ? target + " IN (" + string.Join(", ", list.Where(v => v != null).Select(Parameter)) + ")" : "0";
            return "(" + sql + (list.Contains(null) ? " OR " + target + " IS NULL" : "") + ")";
        }

        private string Column(MemberExpression m)
        {
            if (m.Expression is ParameterExpression p && sources.TryGetValue(p, out var source))
            {
                EntityColumn column = source.Table.Column(m.Member);
                return column == null ? null : source.Alias + column.Quoted;
            }
            return null;
        }

        private string Parameter(object value)
        {
            if (value == null) return "NULL";
            values.Add(value);
            return "@p" + (values.Count - 1);
        }

        private bool UsesSource(Expression e)
        {
            var finder = new SourceFinder { Sources = sources };
            finder.Visit(e);
            return finder.Found;
        }

        public static object Evaluate(Expression e)
        {
            switch (e)
            {
                case ConstantExpression c:
                    return c.Value;
                case MemberExpression m when m.Member is FieldInfo || m.Member is PropertyInfo:
                    object target = m.Expression == null ? null : Evaluate(m.Expression);
                    return m.Member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)m.Member).GetValue(target);
                default:
                    return Expression.Lambda<Func<object>>(Expression.Convert(e, typeof(object))).Compile()();
            }
        }

        private sealed class SourceFinder : ExpressionVisitor
        {
            public Dictionary<ParameterExpression, (EntityTable, string)> Sources;
            public bool Found;

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found |= Sources.ContainsKey(node);
                return node;
            }
        }
    }
}
