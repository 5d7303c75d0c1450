/*
 * Converts between JsonType values and the lowercase strings used in the XML type attribute, and
 * classifies CLR values into a JsonType according to their TypeCode.
 */
using System;
using System.Collections;

namespace Codeplex.Data
{
    internal static class JsonTypeExtensions
    {
        public static JsonType ParseValue(string name)
        {
            if (name == null) throw new ArgumentNullException("name");

            // Matching is case-insensitive, so "Object" and "OBJECT" both give JsonType.Object. A
            // null name throws ArgumentNullException and an unrecognized one throws
            // ArgumentException.
            switch (name.ToLowerInvariant())
            {
                case "string": return JsonType.String;
                case "number": return JsonType.Number;
                case "boolean": return JsonType.Boolean;
                case "object": return JsonType.Object;
                case "array": return JsonType.Array;
                case "null": return JsonType.Null;
                default: throw new ArgumentException(string.Format("Unknown Enum: {0}", name), "name");
            }
        }

        public static string ToValue(this JsonType jsonType)
        {
            // Produces the lowercase member name, such as "boolean", which ParseValue maps back to
            // the same value.
            return jsonType.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// 値から JSON 型を判定します。
        /// </summary>
        /// <param name="value">値。</param>
        /// <returns>JSON 型。</returns>
        public static JsonType GetJsonType(object value)
        {
            if (value == null) return JsonType.Null; // is null -> null

            // String is tested by TypeCode before IEnumerable, so "abc" classifies as String
            // rather than Array. List<int> and dictionaries both fall into TypeCode.Object and are
            // IEnumerable, so they classify as Array. Char and DateTime classify as String.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Object:
                    if (value is IEnumerable) return JsonType.Array;   // is IEnumerable<T> -> array
                    return JsonType.Object; // otherwise -> object
                case TypeCode.Empty: return JsonType.Null;
                case TypeCode.Boolean: return JsonType.Boolean;
                case TypeCode.Char:
                case TypeCode.String:
                case TypeCode.DateTime: return JsonType.String;
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal: return JsonType.Number;
            }
            // TypeCodes not listed above, such as DBNull, end up here and are treated as Null.
            return JsonType.Null;
        }
    }
}
