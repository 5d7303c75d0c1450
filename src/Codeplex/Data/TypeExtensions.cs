/*
 * Provides reflection helpers. One looks for the generic arguments that a type supplies to an open
 * generic definition, searching the type itself, its base classes and, for interface definitions,
 * its interfaces. Another gives the boxed default value of a type.
 */
using System;
using System.Linq.Expressions;
using System.Collections;

namespace Codeplex.Data
{
    internal static class TypeExtensions
    {
        public static bool IsGenericTypeOf(this Type type, Type genericDefinition)
        {
            Type[] dummy;
            return type.TryGetGenericTypeArguments(genericDefinition, out dummy);
        }

        // Preconditions:
        // - type and genericDefinition can be null
        // - genericDefinition.IsGenericType (returns false if falsy)
        // For exmaple:
        //   new Func<int, string>.GetType().TryGetGenericTypeArguments(typeof(Func<,>), out args) -> true; new[]{ typeof(int), typeof(string) }
        //   new int[0].GetType().TryGetGenericTypeArguments(typeof(IList<>), out args) -> true; new[]{ typeof(int) }
        public static bool TryGetGenericTypeArguments(this Type type, Type genericDefinition, out Type[] genericArguments)
        {
            genericArguments = new Type[0];
            // On failure the out argument is an empty array, never null.
            if (type == null || genericDefinition == null || !genericDefinition.IsGenericType) return false;

            // Comparing generic type definitions on both sides lets genericDefinition be either
            // open or closed; only its definition matters.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == genericDefinition.GetGenericTypeDefinition())
            {
                genericArguments = type.GetGenericArguments();
                return true;
            }

            // search base class
            if (type.BaseType != null && TryGetGenericTypeArguments(type.BaseType, genericDefinition, out genericArguments))
            {
                return true;
            }
            // search interfaces
            if (genericDefinition.IsInterface)
            {
                var interfaces = type.GetInterfaces();
                foreach (var interfaze in interfaces)
                {
                    if (TryGetGenericTypeArguments(interfaze, genericDefinition, out genericArguments))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static object GetDefaultValue(this Type type)
        {
            // Non-nullable value types get a default instance, so int gives a boxed 0.
            // Nullable<int>, reference types and a null type all give null.
            return type != null && type.IsValueType && Nullable.GetUnderlyingType(type) == null
                    ? Activator.CreateInstance(type)
                    : null;
        }
    }
}
