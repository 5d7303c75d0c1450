/*
 * Pairs a display label with a value and raises change notifications through the inherited
 * notifier. Equality and the hash code depend only on Value, so the label is ignored, and an item
 * also counts as equal to a bare T that equals its Value. ToString returns the label, so lists
 * display it.
 */
using System;
using System.Collections.Generic;

namespace DraveNix.Utilities.ComponentModel {
    public class LabelItem<T> : NotifyPropertyChanged {
        private string label;
        private T value;

        /// <summary>ラベル</summary>
        public string Label { get { return label; } set { notifier.Set(ref label, value); } }

        /// <summary>値</summary>
        public T Value { get { return value; } set { notifier.Set(ref this.value, value); } }

        public LabelItem() { }
        public LabelItem(string label, T value) {
            Label = label;
            Value = value;
        }

        /// <summary>与えられた値と等価かどうかを取得します。</summary>
        /// <param name="value">値</param>
        /// <returns>等価なら true 等価でないなら false</returns>
        public bool Equals(T value) {
            return EqualityComparer<T>.Default.Equals(Value, value);
        }

        /// <summary>与えられた項目と等価かどうかを取得します。</summary>
        /// <param name="item">項目</param>
        /// <returns>等価なら true 等価でないなら false</returns>
        public bool Equals(LabelItem<T> item) {
            if(item == null) {
                return false;
            }
            if(object.ReferenceEquals(item, this)) {
                return true;
            }
            return Equals(item.Value);
        }

        public override bool Equals(object obj) {
            // A bare T is compared with Value, so an item whose Value is 5 equals 5; objects that
            // are neither T nor LabelItem<T> fall back to the base class Equals.
            if(obj is T) {
                return Equals((T)obj);
            }
            if(obj is LabelItem<T>) {
                return Equals((LabelItem<T>)obj);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode() {
            // A null Value hashes to 0. Because Value is settable, changing it changes the hash,
            // so an item should not be mutated while it is a key in a hashed collection.
            if(Value != null) {
                return Value.GetHashCode();
            }
            return 0;
        }

        public override string ToString() {
            return Label;
        }
    }
}
