/*
 * Reads and writes fields, properties and methods of an object by name through reflection, so
 * callers can reach members the object's type does not expose. Each accessor passes a per-type
 * lookup to FindMember, which tries the object's runtime type and then each base type in turn.
 */
using System;
using System.Reflection;

namespace DraveNix.Utilities.Configuration.Internal {
    /// <summary>
    /// Reads and writes non-public instance members by name. A member that is not found, walking
    /// the base types, reads as null.
    /// </summary>
    internal static class RefrectUtils {
        private const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static object GetField(object target, string name) {
            return FindField(target, name)?.GetValue(target);
        }

        public static void SetField(object target, string name, object value) {
            var field = FindField(target, name);
            if(field == null) {
                throw new MissingFieldException(target?.GetType().FullName, name);
            }
            field.SetValue(target, value);
        }

        public static object GetProperty(object target, string name) {
            return FindMember(target, t => t.GetProperty(name, FLAGS | BindingFlags.DeclaredOnly))?.GetValue(target, null);
        }

        public static void SetProperty(object target, string name, object value) {
            FindMember(target, t => t.GetProperty(name, FLAGS | BindingFlags.DeclaredOnly)).SetValue(target, value, null);
        }

        public static object InvokeMethod(object target, string name, params object[] args) {
            return FindMember(target, t => t.GetMethod(name, FLAGS | BindingFlags.DeclaredOnly)).Invoke(target, args);
        }

        private static FieldInfo FindField(object target, string name) {
            return FindMember(target, t => t.GetField(name, FLAGS | BindingFlags.DeclaredOnly));
        }

        /// <summary>
        /// Searches with DeclaredOnly one type at a time, because a NonPublic lookup on a derived
        /// type does not return private members declared on its base types; the most derived
        /// declaration found wins. A null target gives a null type, so the loop never runs and the
        /// result is null.
        /// </summary>
        private static T FindMember<T>(object target, Func<Type, T> find) where T : MemberInfo {
            for(var type = target?.GetType(); type != null; type = type.BaseType) {
                var member = find(type);
                if(member != null) {
                    return member;
                }
            }
            return null;
        }
    }
}
