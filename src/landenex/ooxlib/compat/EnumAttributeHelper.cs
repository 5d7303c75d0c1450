/*
 * Fetches an attribute from an enum member: the member's name locates its reflected field, and the
 * first attribute of the requested type on that field is returned, or null when there is none.
 */
using System;

namespace landenex.ooxlib.compat
{
    public static class EnumAttributeHelper
    {
        public static TAttribute GetAttribute<TEnum, TAttribute>(this TEnum value)
                    where TEnum : struct
                    where TAttribute : Attribute
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            // Inherited attributes are not searched.
            System.Object[] attributes = type.GetField(name).GetCustomAttributes(typeof(TAttribute), false);

            if (attributes != null && attributes.Length > 0)
            {
                return (TAttribute)attributes[0];
            }
            return default(TAttribute);
        }
    }
}
