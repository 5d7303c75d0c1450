/*
 * Provides helpers for raising PropertyChanged in several ways: from a member lambda such as () =>
 * this.Name, from the caller's member name, from a prepared arguments object, or from a factory.
 * All of the overloads do nothing when the handler is null.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using DraveNix.Utilities.Linq.Expressions;

namespace DraveNix.Utilities.ComponentModel {
    public static class PropertyChangedEventHandlerExtensions {
        public static void Raise<TResult>(this PropertyChangedEventHandler handler, Expression<Func<TResult>> propertyName, INotifyPropertyChanged sender = null) {
            if(handler == null) {
                return;
            }
            // The member's name becomes the property name, so () => obj.Title raises "Title".
            var expression = propertyName.GetMemberExpression();
            // An explicit sender wins; otherwise the sender is the object the member is read from,
            // which must implement INotifyPropertyChanged or an ArgumentException follows.
            var invokeTarget = sender ?? GetSender(expression);
            if(invokeTarget == null) {
                throw new ArgumentException("Required: INotifyPropertyChanged");
            }
            if(handler != null) {
                handler.Raise(invokeTarget, expression.Member.Name);
            }
        }

        public static void Raise(this PropertyChangedEventHandler handler, INotifyPropertyChanged sender, [CallerMemberName] string propertyName = null) {
            // The arguments are only built when a handler exists, because the factory runs inside
            // the final overload after its null check.
            handler?.Raise(sender, () => new PropertyChangedEventArgs(propertyName));
        }

        public static void Raise(this PropertyChangedEventHandler handler, INotifyPropertyChanged sender, PropertyChangedEventArgs e) {
            handler?.Raise(sender, () => e);
        }

        public static void Raise(this PropertyChangedEventHandler handler, INotifyPropertyChanged sender, Func<PropertyChangedEventArgs> factory) {
            handler?.Invoke(sender, factory());
        }

        private static INotifyPropertyChanged GetSender(MemberExpression memberExpression) {
            var constant = memberExpression.Expression as ConstantExpression;
            if(constant == null) {
                throw new ArgumentException("Required: ConstantExpression");
            }
            // Evaluates the constant by compiling and invoking it; only member access on a
            // constant qualifies, and any other form throws.
            return Expression.Lambda(constant).Compile().DynamicInvoke() as INotifyPropertyChanged;
        }
    }
}
