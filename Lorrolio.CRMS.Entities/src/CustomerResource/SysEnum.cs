/*
 * Turns an enum value into its DescriptionAttribute text, falling back to the value's name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 枚举的说明 (DescriptionAttribute)
    /// </summary>
    public static class SysEnum
    {
        public static string GetDescription(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            // A combined or undefined value prints as text such as "3" or "A, B", finds no
            // matching field, and so that text is returned.
            DescriptionAttribute attr = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attr == null ? value.ToString() : attr.Description;
        }
    }
}
