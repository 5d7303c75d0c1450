/*
 * Tracks the windows of one Excel application as window contexts kept by AbstractWindowManager:
 * one context per ordinary window, one per protected view window, and one for the application
 * itself. Create only stores the application, so EndInit must run next. EndInit builds the
 * application context, registers it, finishes the base initialisation, then attaches every open
 * window before choosing the active one. The Activate handlers attach the window and make its
 * context active. Deactivation, resize and workbook activation only call EnsureContext. Whenever
 * no window context can be chosen, the application context serves as the active one.
 */
using System;
using WindowsTool = DraveNix.Utilities.Office.Interop.Excel;
using DraveNix.Utilities.Office.Tools.Windows;
using DraveNix.Utilities.Office.Interop.Excel;

namespace DraveNix.Utilities.Office.Tools.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Excel用ウィンドウマネージャ
    /// </summary>
    public class WindowManager : AbstractWindowManager
    {
        #region Fields

        /// <summary>
        /// Context for the application itself, built in EndInit with Number 0. It answers
        /// ContainsContext and GetContext for that number and replaces a null context in
        /// SetActiveContext, so it stays null until EndInit has run.
        /// </summary>
        private ApplicationWindowContext applicationContext;

        #endregion

        #region Methods

        /// <summary>
        /// ウィンドウマネージャを生成する
        /// </summary>
        /// <param name="application">Excelオブジェクト</param>
        /// <returns>Excel用のウィンドウマネージャ。</returns>
        public static IWindowManager Create(Excel.Application application)
        {
            // Only the application is set here and no context exists yet. EndInit must be called
            // before ContainsContext or GetContext, because both read applicationContext.Number.
            return new WindowManager()
            {
                Application = application,
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// <see cref="Application"/>を取得します。
        /// </summary>
        public Excel.Application Application { get; protected set; }

        #endregion override

        #region Methods override

        /// <summary>
        /// Dispatches on the runtime type of the interop object. An Excel.Window or
        /// ProtectedViewWindow is wrapped in a new context and looked up with FindContext. Null or
        /// any other object, the Application included, yields null.
        /// </summary>
        public override IWindowContext GetWindow(object window)
        {
            if (window == null)
            {
                return null;
            }
            if (window is Excel.Window)
            {
                return this.GetWindow((Excel.Window)window);
            }
            else if (window is Excel.ProtectedViewWindow)
            {
                return this.GetWindow((Excel.ProtectedViewWindow)window);
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Methods private

        /// <summary>
        /// ウィンドウを取得する。
        /// </summary>
        /// <param name="window">ウィンドウ。</param>
        /// <returns>指定された<see cref="Excel.Window"/>のサブウィンドウ。</returns>
        private IWindowContext GetWindow(Excel.Window window)
        {
            // Builds a new context from the window and hands it to FindContext, unlike
            // AttachWindow, which passes it to AssignContext instead.
            return this.FindContext(this.CreateContext(window));
        }

        /// <summary>
        /// ウィンドウを取得する。
        /// </summary>
        /// <param name="window">ウィンドウ。</param>
        /// <returns>指定された<see cref="Excel.ProtectedViewWindow"/>のサブウィンドウ。</returns>
        private IWindowContext GetWindow(Excel.ProtectedViewWindow window)
        {
            return this.FindContext(this.CreateContext(window));
        }

        #endregion

        #region Methods private

        /// <summary>
        /// アプリケーションのイベントを取得します。
        /// </summary>
        /// <returns>Excelのアプリケーションイベント。</returns>
        private Excel.AppEvents_Event GetAppicationEvents()
        {
            // The interop Application also implements AppEvents_Event, so it is returned as its
            // event interface by a plain implicit conversion.
            return this.Application;
        }

        #endregion

        #region Methods overrides

        /// <summary>
        /// ウィンドウに対するコンテキストを生成します。
        /// </summary>
        private void AttachWindows()
        {
            // Ordinary windows are attached first and protected view windows second, and the
            // active context is picked only after both loops.
            var application = this.Application;
            foreach (var window in application.Windows.ToEnumerable())
            {
                this.AttachWindow(window);
            }
            foreach (var window in application.ProtectedViewWindows.ToEnumerable())
            {
                this.AttachWindow(window);
            }

            // GetApplicationActiveContext attaches the active window once more through
            // AssignContext and returns that result. If it returns null, the SetActiveContext
            // override substitutes the application context.
            var context = this.GetApplicationActiveContext();
            this.SetActiveContext(context);
        }

        /// <summary>
        /// アクティブのコンテキストを変更する。
        /// </summary>
        /// <param name="context">コンテキスト。</param>
        protected override void SetActiveContext(AbstractWindowManager.BaseWindowContext context)
        {
            // A null context means Excel reports no active window of either kind. It is replaced
            // by applicationContext, so once EndInit has run the base receives a context here
            // rather than null.
            base.SetActiveContext(context ?? this.applicationContext);
        }

        /// <summary>
        /// アプリケーションのアクティブコンテキストを取得する。
        /// </summary>
        /// <returns>コンテキスト。</returns>
        private BaseWindowContext GetApplicationActiveContext()
        {
            var application = this.Application;

            // The active ordinary window is preferred over the active protected view window. The
            // extension getters give null for a null application, and the method returns null only
            // when both lookups give null.
            var window = application.GetActiveWindow();
            if (window != null)
            {
                return this.AttachWindow(window);
            }

            var viewWindow = application.GetActiveProtectedViewWindow();
            if (viewWindow != null)
            {
                return this.AttachWindow(viewWindow);
            }

            return null;
        }

        /// <summary>
        /// ウィンドウにコンテキストを割り当てる。
        /// </summary>
        /// <param name="window">ウィンドウ。</param>
        /// <returns>割り当てたコンテキスト。</returns>
        private BaseWindowContext AttachWindow(Excel.Window window)
        {
            // The new context goes to AssignContext, and whatever AssignContext returns is what
            // Activate and GetApplicationActiveContext go on to make active.
            return this.AssignContext(this.CreateContext(window));
        }

        /// <summary>
        /// ウィンドウにコンテキストを割り当てる。
        /// </summary>
        /// <param name="window">ウィンドウ。</param>
        /// <returns>割り当てたコンテキスト。</returns>
        private BaseWindowContext AttachWindow(Excel.ProtectedViewWindow window)
        {
            return this.AssignContext(this.CreateContext(window));
        }

        /// <summary>
        /// Number 0 belongs to applicationContext, which is kept in its own field, so that number
        /// is matched here before the base lookup handles every other number. applicationContext
        /// must already be set by EndInit.
        /// </summary>
        protected override bool ContainsContext(int number)
        {
            if (number == this.applicationContext.Number)
                return true;
            return base.ContainsContext(number);
        }

        /// <summary>
        /// Same split as ContainsContext: the application context's number returns the field, and
        /// any other number goes to the base.
        /// </summary>
        protected override BaseWindowContext GetContext(int number)
        {
            if (number == this.applicationContext.Number)
                return this.applicationContext;
            return base.GetContext(number);
        }

        /// <summary>
        /// A null context is ignored.
        /// </summary>
        protected override void CloseContext(BaseWindowContext context)
        {
            if (context == null)
                return;

            if (this.GetActiveContext() == context)
            {
                // A replacement is chosen before the base closes the active context. With Count
                // above zero, Excel's current active window is re-attached; otherwise null is
                // passed, which SetActiveContext turns into the application context.
                var newContext = base.Count > 0 ? this.GetApplicationActiveContext() : null;
                this.SetActiveContext(newContext);
            }

            base.CloseContext(context);
        }

        /// <summary>
        /// ウィンドウからウィンドウコンテキストを生成する。
        /// </summary>
        /// <param name="window">ウィンドウ</param>
        /// <returns>コンテキスト。</returns>
        private BaseWindowContext CreateContext(Excel.Window window)
        {
            return WindowContext.Create(window);
        }

        /// <summary>
        /// ウィンドウからウィンドウコンテキストを生成する。
        /// </summary>
        /// <param name="window">ウィンドウ</param>
        /// <returns>コンテキスト。</returns>
        private BaseWindowContext CreateContext(Excel.ProtectedViewWindow window)
        {
            return ProtectedViewWindowContext.Create(window);
        }

        /// <summary>
        /// ウィンドウアクティベート時のイベント。
        /// </summary>
        private void Activate(Excel.Window window)
        {
            // The window is attached again on every activation, not just the first time, and the
            // context AssignContext returns becomes the active one.
            var context = this.AttachWindow(window);
            this.SetActiveContext(context);
        }

        /// <summary>
        /// ウィンドウデアクティベート時のイベント。
        /// </summary>
        /// <param name="window">ウィンドウ。</param>
        private void Deactivate(Excel.Window window)
        {
            // Deactivation sets no active context itself; only EnsureContext runs.
            this.EnsureContext();
        }

        /// <summary>
        /// プロテクトドビューオープン時のイベント。
        /// </summary>
        private void Open(Excel.ProtectedViewWindow window)
        {
            // Opening a protected view window attaches it but leaves the active context unchanged.
            this.AttachWindow(window);
        }

        /// <summary>
        /// プロテクトドビューウィンドウアクティベート時のイベント。
        /// </summary>
        private void Activate(Excel.ProtectedViewWindow window)
        {
            var context = this.AttachWindow(window);
            this.SetActiveContext(context);
        }

        /// <summary>
        /// プロテクトドビューウィンドウデアクティベート時のイベント。
        /// </summary>
        /// <param name="window">ウィンドウ。</param>
        private void Deactivate(Excel.ProtectedViewWindow window)
        {
            this.EnsureContext();
        }

        #endregion

        #region Event handlers override

        /// <summary>
        /// Order matters. The application context must exist before base.EndInit and AttachWindows,
        /// because SetActiveContext and CloseContext fall back to it and ContainsContext and
        /// GetContext read its Number.
        /// </summary>
        public override void EndInit()
        {
            // ウィンドウハンドルからウィンドウコンテキストを取得できないので、アプリケーション用クラスを別途生成する。
            this.applicationContext = ApplicationWindowContext.Create(this.Application);
            this.InitContext(this.applicationContext);

            // 基底クラスの処理を終了する。
            base.EndInit();

            // 各ウィンドウにコンテキストを割り当てる。
            this.AttachWindows();
        }

        #endregion

        #region Event handlers private

        /// <summary>
        /// Excelアプリケーションウィンドウアクティベート時のイベント。
        /// </summary>
        private void Application_WindowActivate(Excel.Workbook Wb, Excel.Window Wn)
        {
            // The workbook argument is ignored; only the window decides which context is attached
            // and activated.
            this.Activate(Wn);
        }

        /// <summary>
        /// Excelアプリケーションウィンドウデアクティベート時のイベント。
        /// </summary>
        private void Application_WindowDeactivate(Excel.Workbook Wb, Excel.Window Wn)
        {
            this.Deactivate(Wn);
        }

        /// <summary>
        /// Excelアプリケーションウィンドウリサイズ時のイベント。
        /// </summary>
        private void Application_WindowResize(Excel.Workbook Wb, Excel.Window Wn)
        {
            // A resize changes no context directly; EnsureContext is all that runs.
            this.EnsureContext();
        }

        /// <summary>
        /// Excelアプリケーションプロテクトドビューオープン時のイベント。
        /// </summary>
        private void Application_ProtectedViewWindowOpen(Excel.ProtectedViewWindow PvWindow)
        {
            this.Open(PvWindow);
        }

        /// <summary>
        /// Excelアプリケーションプロテクトドビューウィンドウアクティベート時のイベント。
        /// </summary>
        private void Application_ProtectedViewWindowActivate(Excel.ProtectedViewWindow PvWindow)
        {
            this.Activate(PvWindow);
        }

        /// <summary>
        /// Excelアプリケーションプロテクトドビューウィンドウデアクティベート時のイベント。
        /// </summary>
        private void Application_ProtectedViewWindowDeactivate(Excel.ProtectedViewWindow PvWindow)
        {
            this.Deactivate(PvWindow);
        }

        /// <summary>
        /// Excelアプリケーションプロテクトドビューウィンドウリサイズ時のイベント。
        /// </summary>
        private void Application_ProtectedViewWindowResize(Excel.ProtectedViewWindow PvWindow)
        {
            this.EnsureContext();
        }

        /// <summary>
        /// Workbook activation is handled like a resize, with EnsureContext only.
        /// </summary>
        private void Application_WorkbookActivate(Excel.Workbook Wb)
        {
            EnsureContext();
        }

        private void Application_Quit()
        {
            // Quitting Excel disposes the whole manager, not just one context.
            Dispose();
        }

        #endregion

        #region Methods protected

        /// <summary>
        /// キャプションからウィンドウハンドルを取得する。
        /// </summary>
        /// <param name="caption">キャプションの設定と取得を行う関数。</param>
        /// <returns>ウィンドウハンドル。</returns>
        protected IntPtr GetWindowHandle(Func<string, string> caption)
        {
            // Fixes the window class name to XLMAIN and passes the caption delegate on to the base
            // handle lookup.
            return base.GetWindowHandle("XLMAIN", caption);
        }

        #endregion

        #region Protected classes

        /// <summary>
        /// アプリケーション用のウィンドウコンテキスト。
        /// </summary>
        protected class ApplicationWindowContext
            : BaseWindowContext
        {
            #region Methods

            /// <summary>
            /// A null application gives null here, which would leave applicationContext null after
            /// EndInit.
            /// </summary>
            public static ApplicationWindowContext Create(Excel.Application application)
            {
                if (application == null)
                {
                    return null;
                }
                // Number is fixed to 0, the value ContainsContext and GetContext compare against.
                return new ApplicationWindowContext()
                {
                    Number = 0,
                    Application = application,
                };
            }

            #endregion

            #region Properties

            /// <summary>
            /// <see cref="Application"/>を取得します。
            /// </summary>
            public Excel.Application Application { get; protected set; }

            #endregion

            #region Properties override

            public override WindowType Type { get { return WindowType.Application; } }

            public override object Source
            {
                get { return this.Application; }
                // The setter discards its value, so Source always gives Application and cannot be
                // cleared, unlike the window contexts, whose setters drop the window.
                protected set { }
            }

            /// <summary>
            /// Reads Application.Hwnd on every call and converts Excel's int handle to IntPtr,
            /// instead of caching it the way the window contexts do.
            /// </summary>
            public override IntPtr Hwnd { get { return (IntPtr)this.Application.Hwnd; } }

            #endregion

            #region Methods override

            /// <summary>
            /// The application context is never reported closed.
            /// </summary>
            public override bool IsClosed()
            {
                return false;
            }

            #endregion override

            #region Methods overrides protected

            protected override string GetUniqueId()
            {
                // Window contexts use their Index, which Excel counts from 1, and protected view
                // ids always contain a backslash, so the fixed id "0" never equals either.
                return "0";
            }

            #endregion

        }

        /// <summary>
        /// プロテクトビューウィンドウ用のウィンドウコンテキスト。
        /// </summary>
        protected class ProtectedViewWindowContext
            : CloseWindowContext
        {

            #region Fields

            /// <summary>
            /// Handle found by caption search in Init. Hwnd returns this cached value, which is
            /// IntPtr.Zero until Init runs.
            /// </summary>
            private IntPtr hwnd;

            #endregion

            #region Methods

            public static ProtectedViewWindowContext Create(Excel.ProtectedViewWindow window)
            {
                if (window == null)
                {
                    return null;
                }
                return new ProtectedViewWindowContext()
                {
                    Window = window,
                };
            }

            #endregion

            #region Properties

            /// <summary>
            /// <see cref="Window"/>を取得します。
            /// </summary>
            public Excel.ProtectedViewWindow Window { get; protected set; }

            #endregion

            #region Properties override

            public override WindowType Type { get { return WindowType.ProtectedViewWindow; } }

            public override IntPtr Hwnd { get { return this.hwnd; } }

            public override object Source
            {
                get { return Window; }
                // Assigning Source, whatever the value, drops the window reference.
                protected set { Window = null; }
            }

            #endregion

            #region Methods override
            public override void Init(AbstractWindowManager manager)
            {
                base.Init(manager);
                // Init expects its manager to be a WindowManager; any other AbstractWindowManager
                // makes this cast throw InvalidCastException.
                var theManager = (WindowManager)manager;
                // The window is copied to a local, so the lambda keeps its reference even after
                // the Source setter sets Window to null.
                var theWindow = this.Window;
                // The lambda sets the caption when it is given a non-null string and always
                // returns the current caption, so GetWindowHandle can both rename the window and
                // read the caption back.
                this.hwnd = theManager.GetWindowHandle(c => { if (c != null) theWindow.Caption = c; return theWindow.Caption; });
            }

            protected override string GetUniqueId()
            {
                // Joins SourcePath and SourceName with a backslash; path Docs and name a.xlsx give
                // Docs\a.xlsx, so two protected views of the same file get the same id.
                return string.Format("{0}\\{1}", this.Window.SourcePath, this.Window.SourceName);
            }

            protected override bool CheckClosed()
            {
                // Closure is decided by CheckDispProperty on the interop window, not by any state
                // kept in this context.
                return this.CheckDispProperty(Window, 139);
            }

            #endregion

        }

        /// <summary>
        /// ウィンドウ用のウィンドウコンテキスト。
        /// </summary>
        protected class WindowContext
            : CloseWindowContext
        {
            #region Fields

            /// <summary>
            /// Taken from Window.GetHwnd in Init, or found by caption search when that call returns
            /// IntPtr.Zero.
            /// </summary>
            private IntPtr hwnd;

            #endregion

            #region Methods

            public static WindowContext Create(Excel.Window window)
            {
                if (window == null)
                {
                    return null;
                }
                return new WindowContext()
                {
                    Window = window,
                };
            }

            #endregion

            #region Properties

            /// <summary>
            /// <see cref="Window"/>を取得します。
            /// </summary>
            public Excel.Window Window { get; protected set; }

            #endregion

            #region Properties override

            public override WindowType Type { get { return WindowType.Window; } }

            public override object Source
            {
                get { return Window; }
                protected set { Window = null; }
            }

            public override IntPtr Hwnd { get { return this.hwnd; } }

            #endregion


            #region Methods override
            public override void Init(AbstractWindowManager manager)
            {
                base.Init(manager);
                var theManager = (WindowManager)manager;
                // The direct handle is tried first; only a zero handle falls back to the caption
                // search through the manager.
                this.hwnd = this.Window.GetHwnd();
                if (this.hwnd == IntPtr.Zero)
                {
                    var theWindow = this.Window;
                    this.hwnd = theManager.GetWindowHandle(c => { if (c != null) theWindow.Caption = c; return theWindow.Caption; });
                }
            }

            protected override string GetUniqueId()
            {
                // The id is the window's Index, so two contexts built from the same window agree
                // only while that Index stays unchanged.
                return Window.Index.ToString();
            }

            protected override bool CheckClosed()
            {
                return this.CheckDispProperty(Window, 486);
            }

            #endregion
        }

        #endregion

    }

}
