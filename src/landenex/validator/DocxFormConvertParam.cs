using landenex.validator.message;

namespace landenex.validator
{
	/// <summary>
	/// Ｗｏｒｄ帳票テンプレートへの変換を指定するパラメータ。
	///  </summary>
	public sealed class DocxFormConvertParam : FormConvertParam
    {
		/// <summary>
		/// Bits 1 and 4 are unused here, and the bit values must stay apart so the is* checks can
		/// test each one separately.
		/// </summary>
		private static readonly uint FLAG_WORDTEMPLATE = 1u << 0; // = 1
		private static readonly uint FLAG_THROW_IF_NO_TAG = 1u << 2; // = 4
		private static readonly uint FLAG_NO_FONT = 1u << 3; // = 8
		private static readonly uint FLAG_STRICT_MODE = 1u << 5; // = 32
		private static readonly uint FLAG_DEVELOPER_MODE = 1u << 31; // = 2,147,483,648

		/// <summary>
		/// Ｗｏｒｄ用Excel定義体ドライバで利用可能なフラグ種別の組み合わせ。
		/// </summary>
		public static readonly uint FLAGS_FOR_WORD_DRIVER = FLAG_WORDTEMPLATE | FLAG_STRICT_MODE;//33u

		/// <summary>
		/// テスト用に利用可能なフラグ種別の組み合わせ。
		/// </summary>
		public static readonly uint FLAGS_FOR_TEST = FLAG_WORDTEMPLATE;

		/// <summary>
		/// Developer用Excel定義体ドライバで利用可能なフラグ種別の組み合わせ。
		/// </summary>
		public static readonly uint FLAGS_FOR_DEVELOPER = FLAG_WORDTEMPLATE | FLAG_DEVELOPER_MODE;

		/// <summary>
		/// Excel定義体解析機能で利用可能なフラグ種別の組み合わせ。
		/// </summary>
		public static readonly uint FLAGS_FOR_DOCXFORMANALYZER = FLAG_WORDTEMPLATE | FLAG_STRICT_MODE | FLAG_NO_FONT;

		/// <summary>
		/// Ｗｏｒｄ帳票テンプレートのロケーション。</summary>
		private string location;

		/// <summary>
		/// Ｗｏｒｄ帳票テンプレートの変換に利用するオプションを表すフラグ。</summary>
		private uint flags;

		/// <summary>
		/// インスタンスを構築する。</summary>
		/// <param name="location"> ＷｏｒｄテンプレートのURI文字列。 </param>
		/// <param name="flags"> Ｗｏｒｄテンプレートの変換に利用するオプションを表すフラグのビット配列。 </param>
		private DocxFormConvertParam(string location, uint flags)
		{
			this.location = location;
			this.flags = flags;
		}

		/// <summary>
		/// ＷｏｒｄＦＣパラメータのインスタンスを構築する。
		/// </summary>
		/// <param name="location"> Ｗｏｒｄ帳票テンプレートのロケーション。 </param>
		/// <param name="flags"> Ｗｏｒｄテンプレートの変換に利用するオプションを表すフラグのビット配列。 </param>
		/// <returns> ＷｏｒｄＦＣパラメータのインスタンス。
		///  
		///  </returns>
		public static DocxFormConvertParam createInstance(string location, uint flags)
		{
			return new DocxFormConvertParam(location, flags);
		}

		/// <summary>
		/// フレームワーク検証機能用に、ＷｏｒｄＦＣパラメータのインスタンスを構築する。
		///  
		/// @since Excel定義体ドライバ Ver0.22
		/// </summary>
		/// <param name="flags"> Ｗｏｒｄテンプレートの変換に利用するオプションを表すフラグのビット配列。 </param>
		/// <returns> ＷｏｒｄＦＣパラメータのインスタンス。
		///  
		///  </returns>
		public static DocxFormConvertParam createInstance(uint flags)
		{
			// getLocation returns null for an instance built through this overload.
			return new DocxFormConvertParam(null, flags);
		}


		public override string getLocation()
		{
			return this.location;
		}

		/// <summary>
		/// Ｗｏｒｄテンプレートの変換に利用する変換機能の有効化を表すフラグのビット配列を取得する。
		///  
		/// @since Excel定義体ドライバ Ver0.22
		/// </summary>
		/// <returns> Ｗｏｒｄテンプレートの変換に利用する変換機能の有効化を表すフラグのビット配列。
		///  
		///  </returns>
		public uint getFlags()
		{
			return this.flags;
		}

		/// <summary>
		/// SVFタグがない場合に検証エラーにするか。
		///  
		/// @since Excel定義体ドライバ Ver0.22
		///  </summary>
		/// <returns> true: 検証エラーにする false: 検証エラーにしない </returns>
		public bool isThrowIfNoTag()
		{
			return (this.flags & FLAG_THROW_IF_NO_TAG) != 0;
		}

		/// <summary>
		/// フォント装飾情報必要としない場合、 NoFont変換機能を有効にするフラグを制御する。
		///  
		/// @since Excel定義体ドライバ Ver0.22
		///  </summary>
		/// <returns> true: NoFont変換機能の有効化 false: 通常の変換機能を利用する </returns>
		public bool isNoFont()
		{
			return (this.flags & FLAG_NO_FONT) != 0;
		}

		/// <summary>
		/// Developerモードかどうか。
		/// @since Excel定義体ドライバ Ver0.22
		///  </summary>
		/// <returns> true: Developerモードの有効化 false: 通常モード </returns>
		public bool isDeveloperMode()
		{
			return (this.flags & FLAG_DEVELOPER_MODE) != 0;
		}

		/// <summary>
		/// Wordモードの厳密チェック処理を行うかどうか。
		/// @since Excel定義体ドライバ Ver0.22
		///  </summary>
		/// <returns> true: Wordモードの厳密チェック処理の有効化、false: 厳密チェック処理を行わない。 </returns>
		public bool isStrictMode()
		{
			return (this.flags & FLAG_STRICT_MODE) != 0;
		}

		/// <summary>
		/// 常に行分割をスキップする。
		///  
		/// @since Excel定義体ドライバ Ver0.27
		///  </summary>
		/// <returns> true: 行分割をスキップ。 </returns>
		public bool isSkipBuildLines()
		{
			// Returns true whatever the flags hold.
			return true;
		}
	}
}
