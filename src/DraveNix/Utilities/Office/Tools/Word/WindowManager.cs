/*
 * Tracks Word's document windows and protected view windows for AbstractWindowManager, wrapping
 * each one in a context that supplies its native handle, unique id and closed check. A fixed
 * application context numbered 0 stands for Word itself and replaces any null active context.
 * EndInit creates that context, runs the base initialisation, then attaches every open window and
 * activates the one Word reports as active. The Application_* handlers turn Word window events
 * into attaching, activating or EnsureContext calls, and Quit disposes the manager. Handles are
 * looked up through GetWindowHandle with a callback that sets the caption when given a non-null
 * string and always returns the current caption.
 */
using System;
using Microsoft.Office.Interop.Word;
using DraveNix.Utilities.Office.Interop.Word;
using DraveNix.Utilities.Office.Tools.Windows;

namespace DraveNix.Utilities.Office.Tools.Word
{
    /// <summary>
    /// <see cref="ApplicationEvents4"/> を使用してウィンドウを制御
    /// </summary>
    public class WindowManager : AbstractWindowManager
    {
        /// <summary>
        /// Context for the Word application itself: number 0, id "0", never reported closed, and
        /// Source always returns Application while its setter does nothing.
        /// </summary>
        protected class ApplicationWindowContext : BaseWindowContext
        {
            public static ApplicationWindowContext Create(Microsoft.Office.Interop.Word.Application application)
            {
                // Number 0 is what ContainsContext and GetContext compare against to route lookups
                // to this context.
                return application != null ? new ApplicationWindowContext() { Number = 0, Application = application } : null;
            }

            /// <summary>
            /// Starts as the handle found by caption, then takes the handle of whichever other
            /// context is about to be activated.
            /// </summary>
            private IntPtr hwnd;

            public Microsoft.Office.Interop.Word.Application Application { get; protected set; }
            public override WindowType Type => WindowType.Application;
            public override string ID => nameof(WindowType.Application);
            public override object Source { get => Application; protected set { } }
            public override IntPtr Hwnd => hwnd;

            public override bool IsClosed() => false;

            public override void Init(AbstractWindowManager manager)
            {
                base.Init(manager);

                var instance = (WindowManager)manager;
                var app = Application;
                // The callback sets the application caption only for a non-null argument and
                // always returns the caption as it now stands.
                hwnd = instance.GetWindowHandle(caption =>
                {
                    if (caption != null)
                        app.Caption = caption;
                    return app.Caption;
                });

                // Subscribing to the manager's pre-activation event keeps hwnd in step with the
                // window being activated.
                instance.WindowActivateBefore += WindowManager_WindowActivateBefore;
            }

            protected override string GetUniqueId() => "0";

            private void WindowManager_WindowActivateBefore(object sender, WindowContextEventArgs e)
            {
                var window = e.Context;
                // Activating this context itself leaves hwnd alone, so falling back to the
                // application context keeps the handle of the last window activated.
                if (window != this)
                    hwnd = window.Hwnd;
            }
        }

        /// <summary>
        /// Context for a Word document window, identified by its Index and checked for closing
        /// through CheckDispProperty with dispatch ID 28.
        /// </summary>
        protected class WindowContext : CloseWindowContext
        {
            public static WindowContext Create(Microsoft.Office.Interop.Word.Window window)
            {
                return window != null ? new WindowContext() { Window = window } : null;
            }

            private IntPtr hwnd;

            public Microsoft.Office.Interop.Word.Window Window { get; protected set; }
            public override WindowType Type => WindowType.Window;
            /// <summary>
            /// The setter ignores the value and clears Window, dropping this context's reference to
            /// the COM window.
            /// </summary>
            public override object Source { get => Window; protected set => Window = null; }
            public override IntPtr Hwnd => hwnd;

            public override void Init(AbstractWindowManager manager)
            {
                base.Init(manager);

                var instance = (WindowManager)manager;
                // The handle is read directly first; only a zero result, including the
                // protected-view HRESULT case of GetHwnd, falls back to a caption search.
                hwnd = Window.GetHwnd();
                if (hwnd == IntPtr.Zero)
                {
                    var window = Window;
                    hwnd = instance.GetWindowHandle(caption =>
                    {
                        if (caption != null)
                            window.Caption = caption;
                        return window.Caption;
                    });
                }
            }

            protected override string GetUniqueId()
            {
                // The unique id is the window's Index as a string, for example "2" for the second
                // window.
                return Window.Index.ToString();
            }

            protected override bool CheckClosed() => CheckDispProperty(Window, 28);
        }

        /// <summary>
        /// Context for a protected view window; unlike WindowContext it reads no handle property
        /// and always finds the handle by caption, and its closed check uses dispatch ID 8.
        /// </summary>
        protected class ProtectedViewWindowContext : CloseWindowContext
        {
            public static ProtectedViewWindowContext Create(ProtectedViewWindow window)
            {
                return window != null ? new ProtectedViewWindowContext() { Window = window } : null;
            }

            private IntPtr hwnd;

            public ProtectedViewWindow Window { get; protected set; }
            public override WindowType Type => WindowType.ProtectedViewWindow;
            public override object Source { get => Window; protected set => Window = null; }
            public override IntPtr Hwnd => hwnd;

            public override void Init(AbstractWindowManager manager)
            {
                base.Init(manager);

                var instance = (WindowManager)manager;
                var window = Window;
                hwnd = instance.GetWindowHandle(caption =>
                {
                    // Document に割り当てる方法が無いため、Window.Caption を書き換える
                    if (caption != null)
                        window.Caption = caption;
                    return window.Caption;
                });
            }

            protected override string GetUniqueId()
            {
                return Window.Index.ToString();
            }

            protected override bool CheckClosed() => CheckDispProperty(Window, 8);
        }

        /// <summary>
        /// Null until EndInit creates it; ContainsContext, GetContext and the SetActiveContext
        /// fallback read it, so they depend on EndInit having run.
        /// </summary>
        private ApplicationWindowContext applicationContext;

        /// <summary>
        /// Only stores the application; no contexts exist until EndInit runs.
        /// </summary>
        public static IWindowManager Create(Microsoft.Office.Interop.Word.Application application)
        {
            return new WindowManager()
            {
                Application = application,
            };
        }

        public Microsoft.Office.Interop.Word.Application Application { get; protected set; }

        /// <summary>
        /// Maps a Word Window or ProtectedViewWindow to its registered context, and returns null
        /// for null or any other object type.
        /// </summary>
        public override IWindowContext GetWindow(object window)
        {
            if (window == null)
                return null;

            if (window is Microsoft.Office.Interop.Word.Window)
                return GetWindow((Microsoft.Office.Interop.Word.Window)window);
            if (window is ProtectedViewWindow)
                return GetWindow((ProtectedViewWindow)window);
            return null;
        }

        private IWindowContext GetWindow(Microsoft.Office.Interop.Word.Window window)
        {
            // A fresh context is built and handed to FindContext for the lookup; it is not
            // registered here.
            return FindContext(CreateContext(window));
        }

        private IWindowContext GetWindow(ProtectedViewWindow window)
        {
            return FindContext(CreateContext(window));
        }

        /// <summary>
        /// Raised by OnWindowActivate before the base activation event, so ApplicationWindowContext
        /// can copy the new window's handle first.
        /// </summary>
        protected event EventHandler<WindowContextEventArgs> WindowActivateBefore;

        /// <summary>
        /// Application converts implicitly to its event interface, so this only changes the static
        /// type.
        /// </summary>
        private ApplicationEvents4_Event GetAppicationEvents()
        {
            return Application;
        }

        /// <summary>
        /// Word に開かれているウィンドウを監視対象に組み込む
        /// </summary>
        private void AttachWindows()
        {
            var application = Application;

            // The current active context is the default, so it stays active if no Word window
            // reports Active.
            BaseWindowContext context = GetActiveContext();

            foreach (var window in application.Windows.ToEnumerable())
            {
                var ctx = AttachWindow(window);

                if (window.Active)
                    context = ctx;
            }

            // Protected view windows are scanned after document windows, so an active protected
            // view window wins if both report Active.
            foreach (var window in application.ProtectedViewWindows.ToEnumerable())
            {
                var ctx = AttachWindow(window);

                if (window.Active)
                    context = ctx;
            }

            SetActiveContext(context);
        }

        /// <summary>
        /// 必ずどこかのコンテキストをセット
        /// </summary>
        /// <remarks>
        /// コンテキストを開くメッセージを受け取るまで、現在アクティブなウィンドウが分からないため、
        /// 初期値をセット
        /// </remarks>
        /// <param name="context"></param>
        protected override void SetActiveContext(BaseWindowContext context)
        {
            // A null context, as when no window is active, is replaced by the application context.
            base.SetActiveContext(context ?? applicationContext);
        }

        private BaseWindowContext GetApplicationActiveContext()
        {
            // Document windows are checked before protected view windows; each getter returns null
            // when no document is open, so control moves on to the next check.
            var window = Application.GetActiveWindow();
            if (window != null)
                return AttachWindow(window);
            var pvwindow = Application.GetActiveProtectedViewWindow();
            if (pvwindow != null)
                return AttachWindow(pvwindow);
            return null;
        }

        private void Activate(Microsoft.Office.Interop.Word.Window window)
        {
            // The window is registered through AssignContext before it becomes the active context.
            var context = AttachWindow(window);
            SetActiveContext(context);
        }

        private void Deactivate(Microsoft.Office.Interop.Word.Window window)
        {
            // The window argument is not used; only EnsureContext runs.
            EnsureContext();
        }

        private BaseWindowContext AttachWindow(Microsoft.Office.Interop.Word.Window window)
        {
            return AssignContext(CreateContext(window));
        }

        private void Open(ProtectedViewWindow window)
        {
            // Opening registers the window without changing the active context.
            AttachWindow(window);
        }

        private void Activate(ProtectedViewWindow window)
        {
            var context = AttachWindow(window);
            SetActiveContext(context);
        }

        private void Deactivate(ProtectedViewWindow window)
        {
            EnsureContext();
        }

        private BaseWindowContext AttachWindow(ProtectedViewWindow window)
        {
            return AssignContext(CreateContext(window));
        }

        protected override bool ContainsContext(int number)
        {
            // Lookups of the application context's number are answered here before the base
            // collection is consulted.
            if (number == applicationContext.Number)
                return true;

            return base.ContainsContext(number);
        }

        protected override BaseWindowContext GetContext(int number)
        {
            if (number == applicationContext.Number)
                return applicationContext;

            return base.GetContext(number);
        }

        protected override void CloseContext(BaseWindowContext context)
        {
            if (context == null)
                return;

            // Closing the active context first picks a replacement: Word's active window while any
            // contexts remain, otherwise null, which SetActiveContext turns into the application
            // context.
            if (GetActiveContext() == context) // アクティブウィンドウを閉じた場合は他のウィンドウをアクティブにする
            {
                var active = Count > 0 ? GetApplicationActiveContext() : null;
                SetActiveContext(active);
            }
            base.CloseContext(context);
        }

        private BaseWindowContext CreateContext(Microsoft.Office.Interop.Word.Window window)
        {
            return WindowContext.Create(window);
        }

        private BaseWindowContext CreateContext(ProtectedViewWindow window)
        {
            return ProtectedViewWindowContext.Create(window);
        }

        /// <summary>
        /// <see cref="ApplicationEvents4.WindowActivateEventHandler"/>
        /// アクティブになると呼ばれる
        /// このタイミングでウィンドウを処理。
        /// ドキュメントをすべて閉じた場合は、Document == null で呼ばれる
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="Wn"></param>
        private void Application_WindowActivate(Document Doc, Microsoft.Office.Interop.Word.Window Wn)
        {
            Activate(Wn);
        }

        /// <summary>
        /// <see cref="ApplicationEvents4.WindowDeactivateEventHandler"/>
        /// 非アクティブになると呼ばれる
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="Wn"></param>
        private void Application_WindowDeactivate(Document Doc, Microsoft.Office.Interop.Word.Window Wn)
        {
            Deactivate(Wn);
        }

        /// <summary>
        /// <see cref="ApplicationEvents4.WindowSizeEventHandler"/>
        /// ウィンドウサイズが変わると呼ばれる
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="Wn"></param>
        void Application_WindowSize(Document Doc, Microsoft.Office.Interop.Word.Window Wn)
        {
            // A resize only triggers EnsureContext; the new size is not read.
            EnsureContext();
        }

        /// <summary>
        /// <see cref="ApplicationEvents4.ProtectedViewWindowOpenEventHandler"/>
        /// </summary>
        /// <param name="PvWindow"></param>
        private void Application_ProtectedViewWindowOpen(ProtectedViewWindow PvWindow)
        {
            Open(PvWindow);
        }

        /// <summary>
        /// <see cref="ApplicationEvents4.ProtectedViewWindowActivateEventHandler"/>
        /// </summary>
        /// <param name="PvWindow"></param>
        private void Application_ProtectedViewWindowActivate(ProtectedViewWindow PvWindow)
        {
            Activate(PvWindow);
        }

        /// <summary>
        /// <see cref="ApplicationEvents4.ProtectedViewWindowDeactivateEventHandler"/>
        /// </summary>
        /// <param name="PvWindow"></param>
        private void Application_ProtectedViewWindowDeactivate(ProtectedViewWindow PvWindow)
        {
            Deactivate(PvWindow);            
        }

        /// <summary>
        /// <see cref="ApplicationEvents4.ProtectedViewWindowSizeEventHandler"/>
        /// </summary>
        /// <param name="PvWindow"></param>
        private void Application_ProtectedViewWindowSize(ProtectedViewWindow PvWindow)
        {
            EnsureContext();
        }

        /// <summary>
        /// <see cref="ApplicationEvents4.DocumentChangeEventHandler"/>
        /// コンテキストが開かれると呼ばれる
        /// </summary>
        void Application_DocumentChange()
        {
            EnsureContext();
        }

        /// <summary>
        /// <see cref="ApplicationEvents4.QuitEventHandler"/>
        /// Word が閉じられると呼ばれる
        /// </summary>
        void Application_Quit()
        {
            Dispose();
        }


        /// <summary>
        /// Word のウィンドウハンドルを取得する
        /// </summary>
        /// <param name="caption"></param>
        /// <returns></returns>
        protected IntPtr GetWindowHandle(Func<string, string> caption)
        {
            // The fixed string "OpusApp" is passed with the caption callback to the base overload
            // for all three context types.
            return GetWindowHandle("OpusApp", caption);
        }

        public override void EndInit()
        {
            // Order matters: the application context must exist and be initialised before
            // base.EndInit and AttachWindows, because SetActiveContext falls back to it and the
            // context lookups read its number.
            applicationContext = ApplicationWindowContext.Create(Application);
            InitContext(applicationContext);
            base.EndInit();
            AttachWindows();
        }

        protected override void OnWindowActivate(IWindowContext context)
        {
            // Listeners run before base.OnWindowActivate raises the public event, so the
            // application context's hwnd is already updated by then.
            WindowActivateBefore?.Invoke(this, new WindowContextEventArgs(context));
            base.OnWindowActivate(context); // 基底クラスでイベントが呼ばれる
        }
    }
}
