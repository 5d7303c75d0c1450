using landenex.validator.message;
using landenex.validator.landenex;
using landenex.validator.seg;
using landenex.validator.tag;
using landenex.validator.util;
using System;

namespace landenex.validator
{
	/// <summary>
	/// Form変換ユーティリティ。
	/// ユーザ定義タグ。
	///  </summary>
	public sealed class FormConverterUtil
    {
		private FormConverterUtil()
		{
		}

		/// <summary>
		/// 属性名を":"で分割する。
		/// </summary>
		/// <param name="key"> 属性名 </param>
		/// <returns> 分割結果 </returns>
		public static string[] splitKeyAtColon(string key)
		{
			int idxRight = key.IndexOf(':');
			if (idxRight != -1)
			{
				// Splits at the first colon only, so "a:b:c" gives "a" and "b:c". A key with no
				// colon returns null rather than an array.
				return new string[] { key.Substring(0,idxRight), key.Substring(idxRight + 1) };
			}
			return null;
		}

	}
}
