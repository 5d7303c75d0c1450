/*
 * Maps Namespace enum members to their URI and prefix through attributes on each member, and maps
 * strings back to members. getValue and getPrefix read ValueAttribute and PrefixAttribute through
 * EnumAttributeHelper. parse and parseReverse scan the members in declared-value order and return
 * the first whose URI or prefix equals the string, or UNKNOWN when none does.
 */
using System;
using landenex.ooxlib.compat;

namespace landenex.ooxlib.jaxb
{
    public static class NamespaceExtension
    {
        public static String getValue(this Namespace ns)
        {
            // A member without the attribute makes GetAttribute return null, so reading Value
            // throws; every member a search reaches needs both attributes.
            return EnumAttributeHelper.GetAttribute<Namespace, Namespaces.ValueAttribute>(ns).Value;
        }

        public static String getPrefix(this Namespace ns)
        {
            return EnumAttributeHelper.GetAttribute<Namespace, Namespaces.PrefixAttribute>(ns).Value;
        }
    }

    public class Namespaces
    {
        public class ValueAttribute : Attribute, EnumAttribute<string>
        {
            public string Value { get; private set; }

            public ValueAttribute(string value)
            {
                Value = value;
            }
            public ValueAttribute(){}
        }

        public class PrefixAttribute : Attribute, EnumAttribute<string>
        {
            public string Value { get; private set; }

            public PrefixAttribute(string value)
            {
                Value = value;
            }
            public PrefixAttribute(){}
        }

        public static Namespace parse(String value)
        {
            foreach (var n in Enum.GetValues(typeof(Namespace)))
            {
                // This is a case-sensitive ordinal match; a null input matches nothing and yields
                // UNKNOWN.
                if (((Namespace) n).getValue().Equals(value))
                {
                    return (Namespace) n;
                }
            }
            return Namespace.UNKNOWN;
        }

        /*
	     * Finds the namespace by its prefix.
	     */
        public static Namespace parseReverse(String value)
        {
            foreach (var n in Enum.GetValues(typeof (Namespace)))
            {
                if (((Namespace) n).getPrefix().Equals(value))
                {
                    return (Namespace) n;
                }
            }
            return Namespace.UNKNOWN;
        }
    }
}
