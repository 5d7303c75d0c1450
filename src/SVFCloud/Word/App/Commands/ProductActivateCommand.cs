using SVFCloud.Word.Update;
using SVFCloud.Word.WebAPI;
using System;
using System.Windows.Forms;

namespace SVFCloud.Word.App.Commands
{
    /// <summary>
    /// アプリケーションアップデートコマンド
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <exception cref="T:System.OperationCanceledException"/>
    public class ProductActivateCommand<T> : AbstractOwnerCommand<T>, IProductActivationServiceCommand, IApplicationUpdaterCommand
	{
        #region プロパティ

        /// <summary>
        /// プロダクトアクティベーション
        /// </summary>
        public ProductActivationService ProductActivator { get; set; }
        /// <summary>
        /// アップデータ
        /// </summary>
        public ApplicationUpdater Updater { get; set; }
        #endregion

        #region 拡張メソッド

        /// <summary>
        /// プロダクトアクティベートチェック
        /// </summary>
        /// <returns></returns>
        protected bool IsProductActivated()
		{
			return ProductActivator.ProductActivated;
		}
		/// <summary>
		/// プロダクトアクティベーション試行(確認なし)
		/// </summary>
		/// <returns></returns>
		protected virtual bool CheckProductActivated()
		{
			// The no-argument form never forces activation; subclasses may override it to change
			// that.
			return CheckProductActivated(false);
		}
		/// <summary>
		/// プロダクトアクティベーション試行
		/// </summary>
		/// <param name="force"></param>
		/// <returns></returns>
		protected bool CheckProductActivated(bool force)
		{
			// A missing owner window is passed as a zero handle, so activation can still run with
			// no parent window.
			return ProductActivator.ProductActivation(Owner?.Handle ?? IntPtr.Zero, force);
		}
		/// <summary>
		/// アプリケーションアップデートチェック
		/// </summary>
		/// <returns></returns>
		protected bool IsApplicationUpdated()
		{
			return Updater.Updated;
		}

		/// <summary>
		/// アプリケーションアップデート試行
		/// </summary>
		/// <returns></returns>
		protected bool ApplicationUpdate()
		{
			return Updater.TryUpdate(Owner);
		}
		#endregion

		#region AbstractCommand<T> 実装
		/// <summary>
		/// コマンド実行
		/// </summary>
		/// <param name="param"></param>
		/// <exception cref="T:System.OperationCanceledException"/>
		protected override void DoExecute(T param)
		{
			// A successful update cancels the command rather than continuing, so the rest of the
			// work never runs on the old code.
			if (ApplicationUpdate()) throw new OperationCanceledException(nameof(Updater));
			// The update check comes first; activation is only tried when no update was applied.
			if (!CheckProductActivated()) throw new OperationCanceledException("ProductActivation");
		}
		#endregion

	}
	
}
