using System.Collections.Specialized;
using Codeplex.Data;
namespace SVFCloud.Web.WebAPI.OAuth2
{
	/// <summary>
	/// Holds an OAuth2 token reply read from form-encoded fields or from JSON, using the same
	/// snake_case names in both.
	/// </summary>
	public class AccessTokenResult
	{
		/// <summary>
		/// Parse always builds this base type, so a subclass's Load override is used only when Load
		/// is called on an instance of that subclass.
		/// </summary>
		public static AccessTokenResult Parse(NameValueCollection query)
		{
			var obj = new AccessTokenResult();
			obj.Load(query);
			return obj;
		}
		public static AccessTokenResult Parse(DynamicJson json)
		{
			var obj = new AccessTokenResult();
			obj.Load(json);
			return obj;
		}

		/// <summary>
		/// Access トークンを取得または設定します。
		/// </summary>
		public string AccessToken{get; set;}

		/// <summary>
		/// トークン種別を取得または設定します。
		/// </summary>
		public string TokenType{get; set;}

		/// <summary>
		/// Access トークンの有効時間 (秒) を取得または設定します。
		/// </summary>
		public int? ExpiresIn{get; set;}

		/// <summary>
		/// Refresh トークンを取得または設定します。
		/// </summary>
		public string RefreshToken{get; set;}

		/// <summary>
		/// Access トークンに付与されたスコープを取得または設定します。
		/// </summary>
		public string Scope{get; set;}

		/// <summary>
		/// クエリー文字列からの読み込みを行います。
		/// </summary>
		/// <param name="query">クエリー コレクション。</param>
		public virtual void Load(NameValueCollection query)
		{
			// A missing key gives null.
			this.AccessToken = query["access_token"];
			this.TokenType = query["token_type"];
			var exp = query["expires_in"];
			// A missing or empty value gives null, and "3600" gives 3600. A non-numeric value
			// throws FormatException.
			this.ExpiresIn = string.IsNullOrEmpty(exp) ? default(int?) : int.Parse(exp);
			this.RefreshToken = query["refresh_token"];
			this.Scope = query["scope"];
		}

		/// <summary>
		/// JSON からの読み込みを行います。
		/// </summary>
		/// <param name="json">トークン情報を格納した JSON。</param>
		public virtual void Load(DynamicJson json)
		{
			this.AccessToken = json.Get<string>("access_token");
			this.TokenType = json.Get<string>("token_type");
			this.ExpiresIn = json.Get<int?>("expires_in");
			this.RefreshToken = json.Get<string>("refresh_token");
			this.Scope = json.Get<string>("scope");
		}
	}
}
