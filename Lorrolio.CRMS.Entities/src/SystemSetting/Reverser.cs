/*
 * Compares two objects by the value of one named property, looked up once by reflection, so that a
 * List can be sorted by that property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 按实体的某一属性排序的比较器 (List.Sort)
    /// </summary>
    public class Reverser<T> : IComparer<T>
    {
        private readonly PropertyInfo property;
        private readonly ReverserInfo.Direction direction;

        public Reverser(Type type, string name, ReverserInfo.Direction direction)
        {
            // GetProperty returns null when the type has no public property of that name, and
            // Compare then fails on every call.
            this.property = type.GetProperty(name);
            this.direction = direction;
        }

        public int Compare(T x, T y)
        {
            // Comparer<object>.Default puts null before any value and needs the values to
            // implement IComparable; for example, two strings or two dates compare in their
            // natural order.
            return Comparer<object>.Default.Compare(property.GetValue(x, null), property.GetValue(y, null));
        }
    }
}
