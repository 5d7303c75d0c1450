using System.Linq;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
	/// <summary>
	/// <see cref="ErrorProvider"/>に対する拡張メソッドおよびユーティリティを提供する静的クラス。
	/// </summary>
	public static class ErrorProviderExtensions
	{
		#region メソッド

		/// <summary>
		/// エラープロバイダに対してこのコントロールに子コントロールにエラーがあるかを問い合わせる。
		/// </summary>
		/// <param name="errorProvider">問い合わせる<see cref="ErrorProvider"/>。</param>
		/// <param name="control">確認する対象の<see cref="Control"/>。</param>
		/// <returns>エラーがある場合は <see langword="true"/>; otherwise, <see langword="false"/>.</returns>
		public static bool HasError(this ErrorProvider errorProvider, Control control)
		{
			if (errorProvider == null || control == null)
			{
				return false;
			}

			// Returns true on the first descendant with a non-empty error message; a control with
			// no descendants gives false.
			return control.GetAllControls(true)
					.Select(c => errorProvider.GetError(c))
					.Any(m => !string.IsNullOrEmpty(m));
		}
		#endregion
	}
}
