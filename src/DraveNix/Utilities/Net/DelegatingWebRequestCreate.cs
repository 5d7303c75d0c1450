using System;
using System.Net;

namespace DraveNix.Utilities.Net {
	/// <summary>
	/// <see cref="IWebRequestCreate.Create(Uri)"/> メソッドの処理を他の <see cref="IWebRequestCreate"/> に委譲するための 授受クラスです。
	/// </summary>
	public class DelegatingWebRequestCreate : IWebRequestCreate {
		/// <summary>
		/// 処理を委譲する対象の情報を取得または設定します。
		/// </summary>
		public IWebRequestCreate Factory { get; set; }

		/// <summary>
		/// Factory stays null here and must be assigned before Create is called.
		/// </summary>
		public DelegatingWebRequestCreate() : this( null ) { }

		/// <summary>
		/// <see cref="DelegatingWebRequestCreate"/> クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="factory"><see cref="IWebRequestCreate.Create(Uri)"/> メソッドの処理を委譲する対象。</param>
		public DelegatingWebRequestCreate( IWebRequestCreate factory ) {
			Factory = factory;
		}

		/// <summary>
		/// 自分自身のメソッドの代わりに <see cref="Factory"/> の <see cref="IWebRequestCreate.Create(Uri)"/> を呼び出し、戻り値をそのまま返します。
		/// </summary>
		/// <param name="uri">要求されたインターネット リソースの URI。</param>
		/// <returns>URI スキームに登録されている <see cref="WebRequest"/> のインスタンス。</returns>
		/// <exception cref="NotSupportedException">URI のスキームが登録されていません。</exception>
		/// <exception cref="UriFormatException">URI が無効です。</exception>
		public virtual WebRequest Create( Uri uri ) {
			// A null Factory throws here.
			return Factory.Create( uri );
		}
	}

	/// <summary>
	/// Post-processes requests of type T through Wrap. Requests of any other type are returned
	/// untouched and Wrap is not called.
	/// </summary>
	public class DelegatingWebRequestCreate<T> : DelegatingWebRequestCreate where T : WebRequest {
		public DelegatingWebRequestCreate() : base() { }
		public DelegatingWebRequestCreate( IWebRequestCreate factory ) : base( factory ) { }

		/// <summary>
		/// Overrides may configure the request and may also return a different one.
		/// </summary>
		protected virtual WebRequest Wrap( T request ) {
			return request;
		}

		/// <summary>
		/// 自分自身のメソッドの代わりに <see cref="Factory"/> の <see cref="IWebRequestCreate.Create(Uri)"/> を呼び出し、
		/// <typeparamref name="T"/> を基底とする場合に <see cref="Wrap(T)"/> メソッドを呼び出して戻り値をオーバーライドし返します。
		/// </summary>
		/// <param name="uri">要求されたインターネット リソースの URI。</param>
		/// <returns><typeparamref name="T"/> または<see cref="Wrap(T)"/> が返す値。</returns>
		/// <exception cref="NotSupportedException">URI のスキームが登録されていません。</exception>
		/// <exception cref="UriFormatException">URI が無効です。</exception>
		public override WebRequest Create( Uri uri ) {
			var request = base.Create( uri );
			// The cast is the type filter. For example, a FileWebRequest skips Wrap when T is
			// HttpWebRequest.
			var typedRequest = request as T;
			if ( typedRequest != null ) {
				return Wrap( typedRequest );
			}
			return request;
		}
	}
}
