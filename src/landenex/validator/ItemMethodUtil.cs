/*
 * Gives access to ItemMethodCache and turns one attribute into a boxed value of a requested type.
 * getMethodParameter picks the Attrs getter for the target type, using the bounded overload when
 * an upper limit is given, and throws AssertionError for any type it has no branch for.
 */
using System;
using System.Reflection;
using landenex.ooxlib.compat;
using landenex.validator.landenex;
using NLog;

namespace landenex.validator
{
    /// <summary>
    /// <c>ItemMethodCache</c> を扱う sub-knowledge クラス。
    /// </summary>
    sealed class ItemMethodUtil
    {

        private readonly static Logger log = LogManager.GetCurrentClassLogger();



        private ItemMethodUtil()
        {
        }



        public static MethodInfo getMethod(Type itemClass, string methodName)
        {
            return ItemMethodCache.getMethod(itemClass, methodName);
        }



        public static Object getMethodParameter(Attrs attrs, string key, Type clazz)
        {
            // Passing no bounds makes the numeric branches use their unbounded getters.
            return getMethodParameter(attrs, key, clazz, null, null);
        }

        /// <summary>
        /// 属性値の型が呼び出し先のメソッドごとに異なるため、
        /// <c>(Object)</c> 型を返すインターフェースにしている。
        /// </summary>
        public static Object getMethodParameter(Attrs attrs, string key, Type clazz, long? lower, long? upper)
        {
            if (clazz == typeof(string))
            {
                return attrs.getAsString(key);
            }
            else if (clazz == typeof(int))
            {
                // Only upper is tested; when it is set, lower is cast with (int), so a null lower
                // would throw InvalidOperationException.
                if (upper == null)
                    return attrs.getAsInteger(key);

                return attrs.getAsInteger(key, (int)lower, (int)upper);
            }
            else if (clazz == typeof(long))
            {
                if (upper == null)
                    return attrs.getAsEmu(key);

                return attrs.getAsEmu(key, lower, upper);
            }
            else if (clazz == typeof(double))
            {
                if (upper == null)
                    return attrs.getAsDouble(key);

                return attrs.getAsDouble(key, lower, upper);
            }
            else if (clazz == typeof(bool))
            {
                return attrs.getAsBoolean(key);
            }
            else if (clazz == typeof(NexColor))
            {
                return attrs.getAsNexColor(key);
            }
            else if (clazz.IsEnum)
            {
                Object @enum = attrs.getAsEnum2(key, clazz);
                if (@enum != null)
                {
                    // Convert.ChangeType yields a value of clazz, so the reflective setter call
                    // receives the enum type it declares.
                    return Convert.ChangeType(@enum, clazz);
                }
                return null;
            }
            else
            {
                // Not reached for setters found by ItemMethodCache, whose accepted parameter types
                // are exactly the branches above.
                throw new AssertionError(clazz.Name);
            }
        }
    }
}
