using landenex.validator.message;

namespace landenex.validator
{
	/// <summary>
	/// 帳票テンプレートへの変換を指定するパラメータ。
	///  </summary>
	public abstract class FormConvertParam
    {
		/// <returns> 帳票テンプレートのロケーション。
		///  </returns>
		public abstract string getLocation();

	}
}
