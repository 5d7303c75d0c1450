using landenex.validator.util;
using landenex.validator.landenex;
using System;
using landenex.ooxlib.compat;

namespace landenex.validator
{
	/// <summary>
	/// 定数
	///  </summary>
	public static class Def
    {
		/// <summary>
		/// 列挙型の文字列化について、大文字・小文字を区別しない方式にするか。
		///  true: 大文字・小文字を区別しない。（TRUE/true）
		///  false: 大文字・小文字を区別する。（true OK, trueACB NG）
		///  
		///  </summary>
		public static readonly bool SUPPORT_ENUM_CASE_INSENSITIVE = true;

		/// <summary>
		/// Distinct from SUPPORT_ENUM_CASE_INSENSITIVE, which is readonly and so read at run time
		/// rather than folded in.
		/// </summary>
		public const bool SUPPORT_ATTIBUTE_VALIDATION = true;

		/// <summary>
		/// nex:light属性を有効にする。
		/// </summary>
		public const bool SUPPORT_LIGHT_ITEM = true;

		/// <summary>
		/// 複数レコード対応。
		/// - treatAsMulti
		/// - multipage
		///  
		/// </summary>
		public const bool SUPPORT_MULTI_RECORD = false;

        /// <summary>
        /// ネストしたフィールドタグ対応
        /// </summary>
    public const bool SUPPORT_NEST_FIELD = false;

		//名前、"\x3A-\x40"等は、:;<=>?@ 等
		public static readonly string REGEX_NAME = string.Format("[^0-9_{0}][^{0}]*", "\\x00-\\x2F" + "\\x3A-\\x40" + "\\x5B-\\x5E" + "\\x3A-\\x40" + "\\x60" + "\\x7B-\\x7F");

		/// <summary>
		/// 属性名の接頭語。
		/// 
		/// dev:
		///  </summary>
		public const string PREFIX_DEV = "dev";

		//
		//定数
		//

		/// <summary>
		/// 属性名。名前。
		///  </summary>
		public const string ATTR_NAME = "_HIDDEN_name";
		/// <summary>
		/// 属性名。値。
		///  </summary>
		public const string ATTR_VALUE = "value";
		/// <summary>
		/// 属性名。フォーマット。
		///  </summary>
		public const string ATTR_FORMAT = "format";
		/// <summary>
		/// 属性名。ロケール。
		///  </summary>
		public const string ATTR_LOCALE = "locale";
		/// <summary>
		/// 属性名。千単位セパレータ。未指定：国際設定
		///  </summary>
		public const string ATTR_THOUSANDSEPARATOR = "thousandsSeparator";

		/// <summary>
		/// 属性名。小数点マーク。未指定：国際設定
		///  </summary>
		public const string ATTR_DECIMALSEPARATOR = "decimalSeparator";

		/// <summary>
		/// 画像リンクのデフォルト解像度。
		/// </summary>
		public const int DEFAULT_IMAGE_RESOLUTION = 96;


		/// <summary>
		/// 最小幅・高さ。
		/// </summary>
		public const long LOWER_WIDTH_HEIGHT = 0L;

		/// <summary>
		/// 最大幅・高さ。
		/// </summary>
		public static readonly long UPPER_WIDTH_HEIGHT = UnitUtil.fromMM(1000.0);

		/// <summary>
		/// バーコード要素の最小サイズ。
		/// </summary>
		public static readonly long LOWER_BARCODE_ELEMENT_SIZE = UnitUtil.fromMM(0.1);

		/// <summary>
		/// バーコード要素の最大サイズ。
		/// </summary>
		public static readonly long UPPER_BARCODE_ELEMENT_SIZE = UnitUtil.fromMM(10.0);

		/// <summary>
		/// ブラウザ印刷の概念。
		/// </summary>
		public const string SVF_MARKER = "SVF";

		/// <summary>
		/// デフォルトレコード名。
		///  </summary>
		public const string DEFAULT_RECORD_NAME = "SVFCloud_Record_1";

		/// <summary>
		/// 大文字・小文字を区別しない方式であれば、大文字にする。
		/// </summary>
		/// <param name="str"> 文字列 </param>
		/// <returns> 変換後の文字列 </returns>
		public static string upperIf(string str)
		{
			// Controls whether getAsEnum1 uppercases a value before parsing it.
			if (SUPPORT_ENUM_CASE_INSENSITIVE)
			{
				return Std.upper(str);
			}
			return str;
		}

		/// <summary>
		/// Enum定義。千単位セパレータ書式。
		///  </summary>
		public enum NumberFormatSymbol
		{
			/// <summary>
			/// Order sets the underlying int values, starting at 0 for DEPEND_ON_ENVIRONMENT;
			/// reordering changes any stored numbers.
			/// </summary>
			DEPEND_ON_ENVIRONMENT,//Attribute 未指定：国際設定
			COMMA,//`,'
			PERIOD,//`.'
			SPACE,
			NO_BREAK_SPACE,
			APOSTROPHE//`''
		}

		/// <summary>
		/// Enum定義。sfe:stretch。
		///  </summary>
		public enum Stretch
		{
			[Stretches.ImageFitAttribute(ImageFit.VARIABLE_ASPECT_RATIO_FIT)]
			FILL,
			[Stretches.ImageFitAttribute(ImageFit.FIXED_ASPECT_RATIO_FIT)]
			UNIFORM,
			[Stretches.ImageFitAttribute(ImageFit.SPECIFY_RESOLUTION)]
			NONE
		}

		/// <summary>
		/// Enum定義。sfe:imageFit。
		///  </summary>
		public enum ImageFit
		{
			VARIABLE_ASPECT_RATIO_FIT,
			FIXED_ASPECT_RATIO_FIT,
			SPECIFY_RESOLUTION
		}

		/// <summary>
		/// Enum定義。sfe:horizontalAlign。
		///  </summary>
		private enum HorizontalAlign
		{
			/// <summary>
			/// 文字列、左揃え。
			///  </summary>
			LEFT,
			/// <summary>
			/// 文字列、中央揃え。
			///  </summary>
			CENTER,
			/// <summary>
			/// 文字列、右揃え。
			///  </summary>
			RIGHT
		}

		/// <summary>
		/// Enum定義。sfe:virticalAlign。
		///  </summary>
		private enum VirticalAlign
		{
			/// <summary>
			/// 上揃え。
			///  </summary>
			TOP,
			/// <summary>
			/// 中央揃え。
			///  </summary>
			MIDDLE,
			/// <summary>
			/// 下揃え。
			///  </summary>
			BOTTOM
		}
	}
}
