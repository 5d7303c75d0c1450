/*
 * Helps a property-changed source set backing fields. A value is stored and a notification is sent
 * only when it differs from the old one. The handler is fetched through a function on each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using DraveNix.Utilities.Linq.Expressions;

namespace DraveNix.Utilities.ComponentModel
{
    /// <summary>
    /// プロパティ値を設定し、値が変わったときだけ変更通知を発行します。
    /// </summary>
    public class Notifier
    {
        private readonly INotifyPropertyChanged sender;
        /// <summary>
        /// This is a function rather than a delegate so that each change reads the event's current
        /// handlers, including ones subscribed after construction.
        /// </summary>
        private readonly Func<PropertyChangedEventHandler> handler;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sender">通知の送信元。</param>
        /// <param name="handler">通知のたびに現在のイベントハンドラを返す処理。</param>
        public Notifier(INotifyPropertyChanged sender, Func<PropertyChangedEventHandler> handler)
        {
            this.sender = sender;
            this.handler = handler;
        }

        /// <summary>
        /// フィールドに値を設定し、値が変わった場合は変更を通知します。
        /// </summary>
        /// <returns>値が変わった場合は <c>true</c>。</returns>
        public bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // The default comparer uses `IEquatable<T>` or `Equals`; an equal value leaves the
            // field as it is and sends nothing.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            // The field is assigned before notifying, so listeners that read the property see the
            // new value.
            field = value;
            handler?.Invoke().Raise(sender, propertyName);
            return true;
        }

        /// <summary>
        /// フィールドに値を設定し、値が変わった場合は式の示すプロパティ名で変更を通知します。
        /// </summary>
        public bool Set<T>(ref T field, T value, Expression<Func<T>> property)
        {
            // Forwards to the other overload, so the comparison and notification rules are the
            // same.
            return Set(ref field, value, property.GetMemberName());
        }
    }
}
