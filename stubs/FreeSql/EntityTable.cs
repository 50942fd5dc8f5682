// Stands in for FreeSql's entity-to-table mapping: one table per entity class, one column per property.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FreeSql.DataAnnotations;

namespace FreeSql
{
    /// <summary>
    /// Maps each entity class, cached once per type, to a table and its columns, and converts
    /// values between .NET types and the text, integer and real forms that SQLite stores.
    /// </summary>
    internal sealed class EntityColumn
    {
        public PropertyInfo Property;
        public string Name;
        public bool IsPrimary;
        public bool IsIdentity;
        public int StringLength;

        public string Quoted => "\"" + Name + "\"";
    }

    internal sealed class EntityTable
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";
        private static readonly ConcurrentDictionary<Type, EntityTable> Tables = new ConcurrentDictionary<Type, EntityTable>();

        public Type Type;
        public string Name;
        public List<EntityColumn> Columns;

        public string Quoted => "\"" + Name + "\"";

        public static EntityTable Of(Type type) => Tables.GetOrAdd(type, t => new EntityTable
        {
            Type = t,
            Name = t.GetCustomAttribute<TableAttribute>()?.Name ?? t.Name,
            Columns = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && SqlType(p.PropertyType, 0) != null)
                .OrderBy(p => p.DeclaringType == t)
                .Select(p =>
                {
                    var attribute = p.GetCustomAttribute<ColumnAttribute>();
                    // The column name is always the property name, because this stub's
                    // ColumnAttribute has no Name; FreeSql's ColumnAttribute can rename a column.
                    return new EntityColumn
                    {
                        Property = p,
                        Name = p.Name,
                        IsPrimary = attribute != null && (attribute.IsPrimary || attribute.IsIdentity),
                        IsIdentity = attribute != null && attribute.IsIdentity,
                        StringLength = attribute?.StringLength ?? 0
                    };
                }).ToList()
        });

        public EntityColumn Column(MemberInfo member) => Columns.FirstOrDefault(c => c.Property.Name == member.Name);

        public IEnumerable<EntityColumn> Insertable => Columns.Where(c => !c.IsIdentity);

        /// <summary>
        /// A type not listed here gives null, and a property of that type gets no column at all,
        /// whereas FreeSql also maps other types, byte[] among them.
        /// </summary>
        public static string SqlType(Type type, int length)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            // A string with no StringLength becomes unlimited TEXT here, whereas FreeSql gives it
            // NVARCHAR(255).
            if (type == typeof(string)) return length > 0 ? "NVARCHAR(" + length + ")" : "TEXT";
            if (type == typeof(DateTime) || type == typeof(Guid) || type == typeof(decimal)) return "TEXT";
            if (type.IsEnum || type == typeof(bool) || type == typeof(byte) || type == typeof(short) || type == typeof(int) || type == typeof(long)) return "INTEGER";
            if (type == typeof(float) || type == typeof(double)) return "REAL";
            return null;
        }

        public string ColumnDefinition(EntityColumn c) =>
            c.Quoted + " " + (c.IsIdentity ? "INTEGER PRIMARY KEY AUTOINCREMENT" : SqlType(c.Property.PropertyType, c.StringLength));

        public object Read(IDataRecord record, int offset)
        {
            object entity = Activator.CreateInstance(Type);
            for (int i = 0; i < Columns.Count; i++)
            {
                Columns[i].Property.SetValue(entity, FromDb(record.GetValue(offset + i), Columns[i].Property.PropertyType));
            }
            return entity;
        }

        public static object ToDb(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case Enum e: return Convert.ToInt64(e, CultureInfo.InvariantCulture);
                case DateTime d: return d.ToString(DateFormat, CultureInfo.InvariantCulture);
                case Guid g: return g.ToString();
                case decimal m: return m.ToString(CultureInfo.InvariantCulture);
                default: return value;
            }
        }

        public static object FromDb(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
                return type.IsValueType && target == type ? Activator.CreateInstance(type) : null;
            if (target.IsEnum) return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (target == typeof(bool)) return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            if (target == typeof(Guid)) return Guid.Parse(value.ToString());
            if (target == typeof(DateTime) && value is string text)
            {
                return DateTime.TryParseExact(text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime exact)
                    ? exact : DateTime.Parse(text, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
