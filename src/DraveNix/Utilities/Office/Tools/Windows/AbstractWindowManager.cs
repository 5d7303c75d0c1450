/*
 * Tracks window contexts under integer numbers and raises open, activate, deactivate and close
 * events for them. Subclasses wrap a native window in a BaseWindowContext and call AssignContext,
 * which either returns the tracked context with the same number or ID, or assigns the next number,
 * stores the context, initialises it, forwards its four events to the manager's events and raises
 * Opened. EnsureContext, which Refresh and FindContext run, removes contexts whose IsClosed is
 * true and closes them. EndInit must be called for the Disposing handler, which clears the
 * dictionary, to be attached. Helpers find native window handles by caption, and
 * CloseWindowContext probes COM objects through IDispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraveNix.Utilities.Runtime.InteropServices;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.OAIdl;
using DraveNix.Utilities.Runtime.InteropServices.Win32;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinError;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser;
using static DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser.User32Methods;

namespace DraveNix.Utilities.Office.Tools.Windows
{
	/// <summary>
	/// 抽象ウィンドウ管理クラス
	/// </summary>
	public abstract class AbstractWindowManager : EventDisposable, IWindowManager
	{
		/// <summary>
		/// The counter only grows: with the default start of 1, the first context gets 1, the next
		/// 2, and so on; InitContextNumber changes the start value.
		/// </summary>
		private int contextNumber = 1;
		/// <summary>
		/// Keyed by each context's Number; entries leave only through EnsureContext or the
		/// Disposing handler.
		/// </summary>
		private IDictionary<int, BaseWindowContext> contexts = new Dictionary<int, BaseWindowContext>();
		/// <summary>
		/// EnsureContext does not reset this field, so it can still hold a context that was removed
		/// from the dictionary.
		/// </summary>
		private BaseWindowContext activeContext = null;

		//--------------------------------------------------------------------------------
		// eventイベント:

		/// <inheritdoc/>
		public event EventHandler<WindowContextEventArgs> WindowOpen;

		/// <inheritdoc/>
		public event EventHandler<WindowContextEventArgs> WindowActivate;

		/// <inheritdoc/>
		public event EventHandler<WindowContextEventArgs> WindowDeactivate;

		/// <inheritdoc/>
		public event EventHandler<WindowContextEventArgs> WindowClose;

		//--------------------------------------------------------------------------------
		// propertyプロパティ:

		/// <inheritdoc/>
		public int Count => contexts.Count;

		/// <inheritdoc/>
		public IWindowContext ActiveWindow => GetActiveContext();

		//--------------------------------------------------------------------------------
		// methodメソッド:

		#region IWindowManager
		/// <inheritdoc/>
		public abstract IWindowContext GetWindow(object window);

		/// <inheritdoc/>
		/// <summary>
		/// 番号からウィンドウコンテキストを取得します
		/// </summary>
		/// <remarks>クローズ状態のウィンドウの場合はnullを返却します</remarks>
		public virtual IWindowContext GetWindow(int number)
		{
			// 番号からウィンドウを検索し
			var context = GetContext(number);
			// Unknown numbers, and negative ones under the default IsValidNumber, give null.
			if (context == null)
			{
				return null;
			}

			// ウィンドウが閉じていないか確認
			if (context.IsClosed())
			{
				// A closed context stays in the dictionary until EnsureContext runs, but it is not
				// returned from here.
				return null;
			}

			return context;
		}

		/// <inheritdoc/>
		public virtual void Refresh()
		{
			// Refresh only prunes closed contexts; it does not look for new windows.
			EnsureContext();
		}
		#endregion

		#region オーバーライドするメソッド
		/// <summary>
		/// ウィンドウコンテキスト番号の初期値を設定します
		/// </summary>
		protected void InitContextNumber(int startNumber)
		{
			contextNumber = startNumber;
		}

		/// <summary>
		/// まだ使われていないコンテキスト番号を取得します
		/// </summary>
		protected virtual int NextContextNumber()
		{
			// Post-increment returns the current value and then advances it, so a number is not
			// handed out twice unless InitContextNumber resets the counter.
			return contextNumber++;
		}

		/// <summary>
		/// ウィンドウコンテキスト番号の有効性を調べます
		/// </summary>
		/// <param name="number">ウィンドウコンテキスト番号</param>
		/// <returns>有効なウィンドウコンテキスト番号の場合はtrue</returns>
		protected virtual bool IsValidNumber(int number) => number >= 0;

		/// <summary>
		/// ウィンドウ管理クラスにイベントをアタッチします
		/// </summary>
		protected virtual void AttachEvents()
		{
			// EndInit calls this, so an override that skips the base call leaves Disposing without
			// the handler that detaches events and clears the contexts.
			Disposing += WindowManager_Disposing;
		}

		/// <summary>
		/// ウィンドウ管理クラスからイベントをデタッチします
		/// </summary>
		protected virtual void DetachEvents()
		{
			Disposing -= WindowManager_Disposing;
		}
		#endregion

		#region ユーティリティメソッド
		/// <summary>
		/// アクティブなコンテキストを取得します
		/// </summary>
		protected BaseWindowContext GetActiveContext()
		{
			return activeContext;
		}

		/// <summary>
		/// ウィンドウコンテキストをアクティブにします
		/// </summary>
		/// <param name="context">アクティブにするウィンドウコンテキスト</param>
		/// <remarks>ウィンドウ管理クラスに存在しないウィンドウコンテキストが渡された場合は例外</remarks>
		protected virtual void SetActiveContext(BaseWindowContext context)
		{
			// 同一の場合は何もせずに終了
			if ((context != null) && activeContext == context)
			{
				// Setting the same context again does nothing; null bypasses this check, so
				// SetActiveContext(null) deactivates the current context and clears it.
				return;
			}

			// ウィンドウ管理クラスに存在チェック
			if ((context != null) && (!ContainsContext(context)))
			{
				// Membership is checked by Number, so a context that still has the -1 default is
				// rejected here.
				throw new ArgumentException("context is out of control");
			}

			// 以前のアクティブを非アクティブに設定
			if ((activeContext != null) && (!activeContext.IsClosed()))
			{
				// A previous context that has already closed gets no Deactivate, so no
				// WindowDeactivate is raised for it.
				activeContext.Deactivate();
			}

			// 次のアクティブを設定
			activeContext = context;

			// 次のアクティブをアクティブに
			activeContext?.Activate();
		}

		/// <summary>
		/// 指定コンテキストが含まれているか判定します
		/// </summary>
		protected virtual bool ContainsContext(BaseWindowContext context)
		{
			// Only the number is compared, not the object, so any context carrying a stored number
			// counts as contained.
			return context == null ? false : ContainsContext(context.Number);
		}

		/// <summary>
		/// 指定番号のコンテキストが含まれているか判定します
		/// </summary>
		protected virtual bool ContainsContext(int number)
		{
			// 無効な番号の時はfalse
			if (!IsValidNumber(number))
			{
				// The default rule rejects negatives, so the -1 sentinel never reaches the
				// dictionary lookup.
				return false;
			}

			// 指定番号のウィンドウが含まれているか判定
			return contexts.ContainsKey(number);
		}

		/// <summary>
		/// コンテキストを初期化します
		/// </summary>
		protected virtual BaseWindowContext InitContext(BaseWindowContext context)
		{
			if (context == null)
			{
				return null;
			}

			// Init runs first and creates a fresh Properties dictionary; an override that skips
			// the base call leaves Properties null.
			context.Init(this);

			// Each lambda forwards a context event to the matching manager event, passing the
			// context as sender; the context keeps a reference to the manager through these
			// handlers.
			context.Opened += (sender, e) => OnWindowOpen((IWindowContext)sender);
			context.Activated += (sender, e) => OnWindowActivate((IWindowContext)sender);
			context.Deactivated += (sender, e) => OnWindowDeactivate((IWindowContext)sender);
			context.Closed += (sender, e) => OnWindowClose((IWindowContext)sender);

			// Opened is raised only after the handlers are attached, so WindowOpen fires for this
			// context.
			context.Open();

			return context;
		}

		/// <summary>
		/// 管理コンテキストの保守をします
		/// </summary>
		protected virtual void EnsureContext()
		{
			// 最新のコンテキストに更新
			contexts.Keys.ToList().ForEach(number =>
			{
				// コンテキスト中の要素番号のチェック
				if (!contexts.ContainsKey(number))
				{
					// The keys are copied with ToList first because removing entries while
					// enumerating the dictionary itself would throw; this guard skips a key
					// already removed during the loop, for example by code reacting to
					// WindowClose.
					return;
				}

				// コンテキストのチェック
				var context = contexts[number];
				if (!context.IsClosed())
				{
					return;
				}

				// 破棄対象に設定
				contexts.Remove(number);

				// The entry is removed before Close runs, so WindowClose handlers no longer find
				// it by number; Close clears Source and raises Closed, which leads to WindowClose.
				CloseContext(context);
			});
		}

		/// <summary>
		/// 指定ウィンドウのコンテキスト番号を取得します
		/// </summary>
		protected virtual int GetContextNumber(BaseWindowContext context)
		{
			// 指定されたウィンドウのコンテキスト番号を取得する
			if (context == null || context.IsClosed())
			{
				// -1 is the "not managed" result that IsValidNumber rejects.
				return -1;
			}

			// ウィンドウコンテキストに番号が設定されているか
			if (ContainsContext(context))
			{
				// Fast path for a context that already carries a stored number.
				return context.Number;
			}

			// ウィンドウコンテキストからIDで検索する
			var ctx = contexts.Values.FirstOrDefault(c => !c.IsClosed() && c.ID == context.ID);
			// A new wrapper for a window that is already tracked still has Number -1, so it is
			// matched here by ID, which combines Type and GetUniqueId; closed entries are skipped.
			if (ctx == null)
			{
				return -1;
			}

			return ctx.Number;
		}

		/// <summary>
		/// 指定したコンテキストを取得します
		/// </summary>
		protected virtual BaseWindowContext GetContext(int number)
		{
			// 指定したウィンドウコンテキストの存在確認
			if (!ContainsContext(number))
			{
				return null;
			}
			return contexts[number];
		}

		/// <summary>
		/// ウィンドウコンテキストを検索します
		/// </summary>
		protected virtual BaseWindowContext FindContext(BaseWindowContext context)
		{
			// コンテキストのチェック
			if (context == null || context.IsClosed())
			{
				// EnsureContext runs before the lookup, so each AssignContext call prunes every
				// closed entry first.
				return null;
			}

			// 管理しているウィンドウに対して更新する
			EnsureContext();

			// 管理しているウィンドウにウィンドウが存在するか確認する
			var number = GetContextNumber(context);
			// Passing the number through IsValidNumber lets the -1 from GetContextNumber end in
			// null.
			if (IsValidNumber(number))
			{
				return GetContext(number);
			}

			return null;
		}

		/// <summary>
		/// ウィンドウコンテキストを割り当てます
		/// </summary>
		protected virtual BaseWindowContext AssignContext(BaseWindowContext context)
		{
			// ウィンドウハンドルのチェック
			if (context == null || context.IsClosed())
			{
				return null;
			}

			// ウィンドウコンテキストの検索
			var result = FindContext(context);
			if (result != null)
			{
				// The tracked context is returned and the passed wrapper is discarded without Init
				// or Open, so no second WindowOpen is raised.
				return result;
			}

			// まだ使われていない番号を選ぶ
			context.Number = NextContextNumber();
			// The context is stored before InitContext, so Opened handlers can already look it up
			// by number.
			contexts[context.Number] = context;

			// ウィンドウ生成直前の飾り付け
			return InitContext(context);
		}

		/// <summary>
		/// ウィンドウ閉じる直前のコンテキスト後処理
		/// </summary>
		protected virtual void CloseContext(BaseWindowContext context)
		{
			if (context == null)
			{
				return;
			}

			// Close clears Source before raising Closed, so Window reads null inside close
			// handlers.
			context.Close();
		}
		#endregion

		#region ISupportInitializeメソッド
		/// <inheritdoc/>
		public virtual void BeginInit()
		{
			// Do Nothing
		}

		/// <inheritdoc/>
		public virtual void EndInit()
		{
			// Within this class, events are attached only here, so a manager that never gets
			// EndInit does not clear its contexts on Disposing.
			AttachEvents();
		}
		#endregion

		#region イベント呼び出しメソッド
		/// <summary>
		/// WindowOpenイベントを呼び出します
		/// </summary>
		protected virtual void OnWindowOpen(IWindowContext context)
		{
			// Every manager event passes the manager as sender and the context in
			// WindowContextEventArgs.
			WindowOpen?.Invoke(this, new WindowContextEventArgs(context));
		}
		/// <summary>
		/// WindowActivateイベントを呼び出します
		/// </summary>
		protected virtual void OnWindowActivate(IWindowContext context)
		{
			WindowActivate?.Invoke(this, new WindowContextEventArgs(context));
		}
		/// <summary>
		/// WindowDeactivateイベントを呼び出します
		/// </summary>
		protected virtual void OnWindowDeactivate(IWindowContext context)
		{
			WindowDeactivate?.Invoke(this, new WindowContextEventArgs(context));
		}
		/// <summary>
		/// WindowCloseイベントを呼び出します
		/// </summary>
		protected virtual void OnWindowClose(IWindowContext context)
		{
			WindowClose?.Invoke(this, new WindowContextEventArgs(context));
		}
		#endregion

		#region イベントハンドラ
		/// <summary>
		/// 本オブジェクトのDisposingイベントを処理します
		/// </summary>
		private void WindowManager_Disposing(object sender, DisposingEventArgs e)
		{
			// イベントデタッチ
			DetachEvents();
			// 管理中のコンテキスト情報を削除する
			contexts.Clear();
		}
		#endregion
		
		#region ウィンドウ取得
		/// <summary>
		/// ウィンドウハンドルを取得します
		/// </summary>
		protected IntPtr GetWindowHandle(string className, Func<string, string> caption)
		{
			// 検索用ID
			var id = Guid.NewGuid().ToString();

			// 現在のタイトル
			var windowTitle = caption.Invoke(null);

			// タイトルを変更する
			caption.Invoke(id);

			// The caption function reads the title when given null and sets it when given a
			// string. The title is replaced with a fresh GUID, read back, and used as a prefix to
			// find the window; the finally block restores the saved title even if the search
			// throws.
			try
			{
				// 変更されたタイトル
				var captionTitle = caption.Invoke(null);

				// 文字数が違う時は末尾をトリミングする
				if (captionTitle.Length > id.Length)
				{
					// If the read-back caption is longer than the GUID, the saved title is
					// shortened by the same amount. For example, a GUID of 36 characters read back
					// as 46 cuts 10 characters off the end of a 20-character saved title, leaving
					// 10.
					windowTitle = windowTitle.Substring(0, windowTitle.Length - (captionTitle.Length - id.Length));
				}
				// Matching is by class name and a title that starts with the read-back caption,
				// not by an exact title.
				return FindHwnd(className, captionTitle);
			}
			finally
			{
				caption.Invoke(windowTitle);
			}
		}

		/// <summary>
		/// 指定クラス名と指定タイトルを持つウィンドウハンドルを取得します
		/// </summary>
		/// <param name="className">コントロールクラス名、nullの場合は指定しない</param>
		/// <param name="titlePrefix">タイトルプリフィックス、nullの場合は指定しない</param>
		protected IntPtr FindHwnd(string className, string titlePrefix)
		{
			IntPtr resultWnd = IntPtr.Zero;

			// EnumWindows walks the top-level windows; resultWnd is overwritten on each call, so
			// it ends holding either the first match or IntPtr.Zero.
			EnumWindows(new EnumWindowsProc((hWnd) =>
			{
				resultWnd = FindWindowCallback(hWnd, className, titlePrefix);
				// Returning false stops the enumeration at the first match; returning true moves
				// on to the next window.
				return (resultWnd == IntPtr.Zero);
			}));

			return resultWnd;
		}

		/// <summary>
		/// コールバック関数のメインルーチン
		/// 指定クラス名と指定タイトルにマッチするウィンドウを取得する
		/// </summary>
		/// <param name="hWnd">（親無し）ウィンドウハンドル</param>
		/// <param name="className">コントロールクラス名、nullの場合は指定しない</param>
		/// <param name="titlePrefix">タイトルプリフィックス、nullの場合は指定しない</param>
		/// <returns>マッチしたウィンドウ</returns>
		private IntPtr FindWindowCallback(IntPtr hWnd, string className, string titlePrefix)
		{
			// 指定クラス名と一致しない時はスルー
			if ((className != null) && (GetClassName(hWnd) != className))
			{
				// A null className or titlePrefix disables that filter, so with both null the
				// first window enumerated matches.
				return IntPtr.Zero;
			}

			// 指定タイトルと一致しない時はスルー
			if ((titlePrefix != null) && (!GetWindowText(hWnd).StartsWith(titlePrefix)))
			{
				return IntPtr.Zero;
			}

			// それ以外は、取得したウィンドウハンドルを返却する
			return hWnd;
		}
		#endregion

		#region ウィンドウコンテキストクラス
		/// <summary>
		/// 基底ウィンドウコンテキスト基底クラス
		/// </summary>
		protected abstract class BaseWindowContext : IWindowContext
		{
			#region プロパティ
			/// <summary>
			/// ウィンドウオブジェクト
			/// </summary>
			/// <remarks>
			/// 内部保持で使用しているクラスが持つ、番号、ハンドル等の指定が可能な
			/// プロパティは、全て本プロパティから生成する
			/// 戻りはオブジェクト型(本プロパティを参照するには共通部があり、
			/// プロパティ型による分離が必要と判断したため)
			/// </remarks>
			public abstract object Source { get; protected set; }
			/// <summary>
			/// ウィンドウの生死判定
			/// </summary>
			/// <remarks>
			/// <para>ウィンドウがクローズしていないかを判定する</para>
			/// <para>
			/// 例：
			/// エディタ内のシートに開放直前のシート管理要素が残っていたり、
			/// 要素が判定前にクローズしていたり、
			/// ・・・
			/// </para>
			/// </remarks>
			public abstract bool IsClosed();
			/// <inheritdoc/>
			public virtual string ID => $"{Type}:{GetUniqueId()}";
			/// <inheritdoc/>
			/// <remarks>ウィンドウ識別名を取得します</remarks>
			protected abstract string GetUniqueId();
			/// <inheritdoc/>
			public abstract WindowType Type { get; }
			/// <inheritdoc/>
			public abstract IntPtr Hwnd { get; }
			#endregion
			#region イベント
			/// <summary>
			/// ウィンドウ生成後のイベント
			/// </summary>
			public event EventHandler Opened;

			/// <summary>
			/// ウィンドウのアクティブイベント
			/// </summary>
			public event EventHandler Activated;

			/// <summary>
			/// ウィンドウの非アクティブイベント
			/// </summary>
			public event EventHandler Deactivated;

			/// <summary>
			/// ウィンドウのクローズ前イベント
			/// </summary>
			public event EventHandler Closed;
			#endregion
			#region メソッド
			#region オーバーライド
			/// <summary>
			/// コンテキストを初期化
			/// </summary>
			public virtual void Init(AbstractWindowManager manager)
			{
				// Each Init replaces Properties with a new empty dictionary, dropping any earlier
				// values.
				Properties = new Dictionary<string,object>();
			}
			#endregion
			#region ユーティリティメソッド
			/// <inheritdoc />
			public void Open() => OnOpened(EventArgs.Empty);
			/// <inheritdoc />
			public void Activate() => OnActivated(EventArgs.Empty);
			/// <inheritdoc />
			public void Deactivate() => OnDeactivated(EventArgs.Empty);
			/// <inheritdoc />
			public void Close()
			{
				// Source is cleared before Closed is raised, so handlers see Window as null.
				Source = null;
				OnClosed(EventArgs.Empty);
			}
			/// <summary>
			/// Openedイベントを呼び出す
			/// </summary>
			protected virtual void OnOpened(EventArgs e) => Opened?.Invoke(this, e);
			/// <summary>
			/// Activatedイベントを呼び出す
			/// </summary>
			protected virtual void OnActivated(EventArgs e) => Activated?.Invoke(this, e);
			/// <summary>
			/// Deactivatedイベントを呼び出す
			/// </summary>
			protected virtual void OnDeactivated(EventArgs e) => Deactivated?.Invoke(this, e);
			/// <summary>
			/// Closedイベントを呼び出す
			/// </summary>
			protected virtual void OnClosed(EventArgs e) => Closed?.Invoke(this, e);
			#endregion
			#endregion
			#region インターフェイスメソッド
			/// <inheritdoc/>
			public object Window => Source;
			#endregion

			#region フィールド
			/// <inheritdoc/>
			public IDictionary<string, object> Properties { get; protected set; }
			/// <inheritdoc/>
			/// <remarks>
			/// 無効な値は -1とし、存在意義は下記の通り
			/// ・利用している箇所から本オブジェクトを特定しやすくする
			/// など。
			/// </remarks>
			public int Number { get; set; } = -1;
			#endregion
		}
		#endregion

		#region WindowForm型ウィンドウコンテキストクラス
		/// <summary>
		/// クローズ機構を持つウィンドウコントロールを格納するウィンドウコンテキスト抽象クラス
		/// </summary>
		protected abstract class CloseWindowContext : BaseWindowContext
		{
			#region フィールド
			/// <summary>
			/// ウィンドウのクローズフラグ
			/// </summary>
			private bool closed = false;
			#endregion
			#region メソッド
			#region オーバーライド
			/// <summary>
			/// ウィンドウが閉じているかどうかを調べる
			/// </summary>
			protected abstract bool CheckClosed();

			/// <inheritdoc/>
			public override bool IsClosed()
			{
				// クローズフラグが未設定のみ確認
				if (!closed)
				{
					// The flag is sticky: after CheckClosed reports true it is never called again,
					// while a false result means CheckClosed runs again on every later IsClosed
					// call.
					closed = CheckClosed();
				}
				return closed;
			}
			#endregion

			#region ユーティリティメソッド
			/// <summary>
			/// 指定したオブジェクトの指定したプロパティが参照できなくなっているかチェック
			/// </summary>
			/// <remarks>
			/// マクロに渡されるアクティブ情報が、
			/// ・アクティブシートではなく開放直前のシートを参照している
			/// ・開放されているシートを参照している
			/// などが確認されたため、プロパティを参照して確認する
			/// 例：Microsoft.Office.Interop.Excel.sheet.CmdNameを参照する
			/// </remarks>
			/// <returns>オブジェクトが参照できない場合はtrue</returns>
			protected bool CheckDispProperty(object source, string name)
			{
				// The name is resolved to a DISPID through IDispatch on every call.
				return CheckDispProperty(source, GetDispId(source, name));
			}

			/// <summary>
			/// 指定したオブジェクトの指定したプロパティが参照できなくなっているかチェック
			/// </summary>
			/// <remarks>
			/// マクロに渡されるアクティブ情報が、
			/// ・アクティブシートではなく、開放直前のシート管理要素を参照している
			/// ・開放されているシートを参照している
			/// などが確認されたため、プロパティを参照して確認する
			/// 例：Microsoft.Office.Interop.Excel.sheet.CmdNameを参照する
			/// </remarks>
			/// <returns>オブジェクトが参照できない場合はtrue</returns>
			protected bool CheckDispProperty(object source, int dispId)
			{
				// The cast throws InvalidCastException if source does not implement IDispatch.
				var disp = (IDispatch)source;
				OptionalOut<System.Runtime.InteropServices.ComTypes.EXCEPINFO> exception = new OptionalOut<System.Runtime.InteropServices.ComTypes.EXCEPINFO>();

				// The property is read through IDispatch, which returns an HRESULT instead of
				// throwing; any exception details are captured in the OptionalOut.
				var hr = disp.TryGetProperty<object>(dispId, default(int?), null, exception);

				if (hr == Win32Consts.S_OK)
				{
					// A successful read means the object still answers, so it is reported as open.
					return false;
				}
				else if (hr == unchecked((int)0x800A01A8))
				{
					// オブジェクトが存在しないので、閉じている判定
					return true;
				}
				else if ((hr == ErrorCodes.DISP_E_EXCEPTION) && (exception.Result.scode == unchecked((int)0x800A16C1)))
				{
					// 例外情報のエラーコードからも、閉じている判定
					return true;
				}
				else
				{
					// ここに来たら知らない => 例外
					MarshalExtensions.ThrowExceptionForHR(hr, exception.Result, disp);
					// Any HRESULT not handled above goes to the throw helper; if that helper
					// returns, the object is reported as closed.
					return true;
				}
			}

			/// <summary>
			/// 指定した名前のディスパッチIDを取得する
			/// </summary>
			private int GetDispId(object source, string name)
			{
				return ((IDispatch)source).GetDispId(name);
			}

			#endregion
			#endregion
		}
		#endregion
	}
}
