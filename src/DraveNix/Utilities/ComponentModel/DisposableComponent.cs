using System;
using System.ComponentModel;

namespace DraveNix.Utilities.ComponentModel {
    /// <summary>
    /// IDisposable を持つコンポーネント。
    /// </summary>
    /// <typeparam name="T">コンポーネントとなる型</typeparam>
    public class DisposableComponent<T> : Component where T : IDisposable {
        /// <summary>
        /// A null wrapper converts to default(T) instead of throwing.
        /// </summary>
        public static explicit operator T(DisposableComponent<T> value) {
            return (value == null) ? default(T) : value.Value;
        }

        /// <summary>値を持っているか</summary>
        public bool HasValue { get { return Value != null; } }

        /// <summary>値</summary>
        public T Value { get; set; }

        /// <summary>
        /// 新しい DisposableComponent クラスのインスタンスを初期化します。
        /// </summary>
        public DisposableComponent() { }

        /// <summary>
        /// 新しい DisposableComponent クラスのインスタンスを初期化します。
        /// </summary>
        public DisposableComponent(T value) { Value = value; }

        /// <summary>値を初期化</summary>
        public void Clear() { Value = default(T); }

        /// <summary>
        /// コンポーネントで使用されているリソースのクリーンアップを行います。
        /// </summary>
        /// <param name="disposing">
        /// マネージ リソースとアンマネージ リソースを破棄する場合は、true で、マネージ リソースのみを破棄する場合は、false で指定します。
        /// </param>
        protected override void Dispose(bool disposing) {
            // Disposing this component disposes Value. Clear detaches a value without disposing
            // it. When T is a value type, HasValue is always true.
            if(disposing && HasValue) {
                Value.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
