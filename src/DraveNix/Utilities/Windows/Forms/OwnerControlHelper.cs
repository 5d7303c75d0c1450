using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// <see cref="Control"/> を制御するクラス。
    /// <see cref="Control"/> にヘルパクラスを追加しているように使用できる。
    /// <para>
    /// <see cref="Control"/> の子孫クラスをラッピングする場合は、
    /// ラッピングするクラスの子孫クラスとして拡張すると、
    /// ラッピングするクラスの機能をそのまま引き継げる。
    /// </para>
    /// </summary>
    public class OwnerControlHelper<TControl> : Disposable where TControl : Control
    {
        #region パブリック プロパティ

        /// <summary>
        /// このヘルパが所有する<see cref="Control"/> オブジェクトかその子孫クラスのオブジェクト。
        /// </summary>
        public TControl Owner
        {
            get
            {
                return owner;
            }
            set
            {
                SetOwner(value);
            }
        }
        /// <summary>
        /// <see cref="Owner"/> の内部変数。
        /// </summary>
        private TControl owner;

        #endregion
        #region プロテクテッド メソッド

        /// <summary><see cref="Disposable"/> の破棄処理をオーバーライドする。</summary>
        protected override void ProcessDispose(bool disposing)
        {
            base.ProcessDispose(disposing);
            // Setting Owner to null runs DetachOwner, so events stop reaching a disposed helper;
            // it must run before the disposed flag blocks SetOwner.
            Owner = default(TControl);
        }

        /// <summary>
        /// <paramref name="owner"/> にイベントハンドラを登録して、プロパティ値を設定する。
        /// </summary>
        /// <param name="owner">このヘルパクラスのコントロール。</param>
        protected virtual void AttatchOwner(TControl owner)
        {
        }

        /// <summary>
        /// <paramref name="owner"/> からイベントハンドラを解除する。
        /// </summary>
        /// <param name="owner">このヘルパクラスのコントロール。</param>
        protected virtual void DetachOwner(TControl owner)
        {
        }

        #endregion
        #region プライベート メソッド

        /// <summary>
        /// <see cref="Owner"/> プロパティの設定処理の処理詳細。
        /// </summary>
        private void SetOwner(TControl owner)
        {
            // After disposal the owner is left as it is, so no handlers are attached or detached
            // any more.
            if (IsDisposed())
            {
                return;
            }
            // Detaching the old owner first means that reassigning the same control never leaves
            // handlers registered twice.
            DetachOwner(this.owner);
            this.owner = owner;
            AttatchOwner(owner);
        }

        #endregion
    }
}
