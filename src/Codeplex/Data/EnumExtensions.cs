/*
 * Compiles delegates that turn a string into an enum value by switching on the string form of each
 * defined value, and throw ArgumentException("Unknown value", "value") when nothing matches. The
 * generic overload returns the enum type directly, while the Type overload boxes the result to
 * object so one delegate shape can be cached per enum type, as TypeSerializer does.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Codeplex.Data
{
    internal static class EnumExtensions
    {
        /// <summary>
        /// Creates a delegate serializing string to enum.
        /// </summary>
        /// <remarks>
        /// An exception will be thrown by expression compiling invokes
        /// if T is not Enum and if the Enum definition has illegal definiton.
        /// </remarks>
        /// <typeparam name="TEnum">Enum type</typeparam>
        /// <returns>Function defined by type TEnum with the string.</returns>
        public static Func<string, TEnum> CreateParseEnum<TEnum>()
        {
            var enumType = typeof(TEnum);
            // The check runs before any expression is built, so a non-enum TEnum fails with a
            // clear message instead of failing inside expression construction.
            if (!enumType.IsEnum) throw new ArgumentException(string.Format("Type isn't enum: {0}", enumType), "TEnum");

            var valueParameter = Expression.Parameter(typeof(string), "value");
            return Expression.Lambda<Func<string, TEnum>>(
                Expression.Block(
                    enumType,
                    SwitchEnum(enumType, valueParameter)),
                valueParameter)
                .Compile();
        }

        public static Func<string, object> CreateParseEnum(Type enumType)
        {
            if (!enumType.IsEnum) throw new ArgumentException(string.Format("Type isn't enum: {0}", enumType), "enumType");

            var valueParameter = Expression.Parameter(typeof(string), "value");
            // Expression.Convert to object boxes the enum value, because the switch itself is
            // typed as the enum.
            var returnType = typeof(object);
            return Expression.Lambda<Func<string, object>>(
                Expression.Block(
                    returnType,
                    Expression.Convert(SwitchEnum(enumType, valueParameter), returnType)),
                valueParameter)
                .Compile();
        }

        /// <summary>
        /// Each case compares the input against v.ToString(), the member name, using string
        /// equality, which is case-sensitive and matches names only. For enum Color { Red, Green },
        /// "Green" yields Color.Green, while "green" and "1" reach the default block and throw. The
        /// Default(enumType) after the Throw only gives that block the enum type the switch
        /// requires.
        /// </summary>
        private static SwitchExpression SwitchEnum(Type enumType, Expression valueParameter)
        {
            return Expression.Switch(
                enumType,
                valueParameter,
                Expression.Block(
                    enumType,
                    Expression.Throw(Expression.New(typeof(ArgumentException).GetConstructor(new[] { typeof(string), typeof(string) }),
                        Expression.Constant("Unknown value"),
                        Expression.Constant("value"))),
                        Expression.Default(enumType)),
                null,
                Enum.GetValues(enumType)
                    .Cast<object>()
                    .Select(v => Expression.SwitchCase(
                        Expression.Constant(v),
                        Expression.Constant(v.ToString()))));
        }
    }
}
