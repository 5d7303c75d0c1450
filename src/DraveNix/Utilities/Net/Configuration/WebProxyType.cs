namespace DraveNix.Utilities.Net.Configuration {
	/// <summary>
	/// プロキシの種類。
	/// </summary>
	public enum WebProxyType {
		/// <summary>なし。</summary>
		None,
		/// <summary>システム設定。</summary>
		System,
		/// <summary>ユーザー設定。</summary>
		User,
	}
}
