using System;
using System.ComponentModel;
using System.Reflection;

namespace HandyProcess
{
    public static class EnumExtensions
    {
        /// <summary>The value's [Description] text, or its name when it has none.</summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }
    }
}
