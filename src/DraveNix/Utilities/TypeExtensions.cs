/*
 * Tests whether a type is, derives from or (for interface definitions) implements a given open
 * generic type, and yields the closed type arguments it finds. The search checks the type itself,
 * then walks the base classes recursively, then the interfaces.
 */
using System;
using System.Reflection;

namespace DraveNix.Utilities {
	public static class TypeExtensions {
		public static bool IsGenericTypeOf( this Type type, Type genericTypeDefinition ) {
			Type[] genericArguments;
			return type.TryGetGenericTypeArguments( genericTypeDefinition, out genericArguments );
		}

		public static bool TryGetGenericTypeArguments( this Type type, Type genericTypeDefinition, out Type[] genericArguments ) {
			genericArguments = new Type[0];
			// Null input, or a closed definition such as List<int>, returns false with an empty
			// array.
			if ( type == null || genericTypeDefinition == null || !genericTypeDefinition.IsGenericTypeDefinition ) return false;
			if ( type.IsGenericType && type.GetGenericTypeDefinition() == genericTypeDefinition ) {
				genericArguments = type.GetGenericArguments();
				return true;
			}
			if ( type.BaseType != null ) {
				// For example, with class Foo : List<string> and List<>, Foo itself fails, then
				// its base matches and gives [string].
				if ( type.BaseType.TryGetGenericTypeArguments( genericTypeDefinition, out genericArguments ) ) return true;
			}
			// Interfaces are searched only for interface definitions.
			if ( genericTypeDefinition.IsInterface ) {
				var interfaces = type.GetInterfaces();
				foreach ( var i in interfaces ) {
					if ( i.TryGetGenericTypeArguments( genericTypeDefinition, out genericArguments ) ) return true;
				}
			}
			return false;
		}
	}
}
