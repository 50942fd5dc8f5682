// Stands in for FreeSql's entity attributes (FreeSql.DataAnnotations).
using System;

namespace FreeSql.DataAnnotations
{
    /// <summary>Names the table of an entity class; without it the class name is used.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public bool IsPrimary { get; set; }

        /// <summary>An auto-increment key; it is left out of inserts.</summary>
        public bool IsIdentity { get; set; }

        /// <summary>Text length; -1 or 0 means unlimited.</summary>
        public int StringLength { get; set; }
    }

    /// <summary>An index over comma-separated field names, created with the table.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IndexAttribute : Attribute
    {
        public IndexAttribute(string name, string fields, bool isUnique = false)
        {
            Name = name;
            Fields = fields;
            IsUnique = isUnique;
        }

        public string Name { get; }
        public string Fields { get; }
        public bool IsUnique { get; }
    }
}
