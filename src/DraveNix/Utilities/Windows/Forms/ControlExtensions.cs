/*
 * Adds helpers for Windows Forms controls: screen geometry, walks over the ancestor and child
 * tree, and calls marshalled onto the thread that owns the control. The Invoke_ and
 * InvokeIfRequired overloads catch exceptions inside the marshalled call and rethrow them on the
 * caller with ExceptionDispatchInfo, so the original exception and stack trace reach the caller.
 * InvokeAsync queues work through BeginInvoke_ and turns the IAsyncResult into a Task that carries
 * the delegate's result or exception. Raw window messages go out through a private Control
 * subclass that exposes the protected ReflectMessage. ControlLayoutLock suspends layout on
 * construction and resumes it when disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using DraveNix.Utilities.Linq;

namespace DraveNix.Utilities.Windows.Forms
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Bounds are in the parent's client coordinates, so they are mapped through the parent;
        /// with no parent they are returned as they are. Example: parent client origin at screen
        /// (100,200) and Bounds (10,20,50,30) give (110,220,50,30).
        /// </summary>
        public static System.Drawing.Rectangle GetScreenBounds(this Control control)
        {
            var rectangle = control.Bounds;
            var parent = control.Parent;
            if (parent == null) return rectangle;

            return parent.RectangleToScreen(rectangle);
        }
        /// <summary>
        /// Measures the border and caption around the client area by comparing both rectangles in
        /// screen coordinates. Example: bounds (100,100,300,200) and client area at screen
        /// (108,131,284,161) give Left 8, Top 31, Right 400-392=8, Bottom 300-292=8.
        /// </summary>
        public static Padding GetClientPadding(this Control control)
        {
            var clientScreenBounds = control.RectangleToScreen(control.ClientRectangle);
            var screenBounds = control.GetScreenBounds();
            return new Padding
            {
                Left = clientScreenBounds.X - screenBounds.X,
                Top = clientScreenBounds.Y - screenBounds.Y,
                Right = screenBounds.Right - clientScreenBounds.Right,
                Bottom = screenBounds.Bottom - clientScreenBounds.Bottom,
            };
        }

        /// <summary>
        /// The last ancestor is the topmost control, which is the control itself when it has no
        /// parent; a null control gives null.
        /// </summary>
        public static Control GetRoot(this Control control)
            => control.GetAncestors().LastOrDefault();
        /// <summary>
        /// The sequence starts with the control itself and then climbs Parent links until it
        /// reaches null; it is empty for a null control.
        /// </summary>
        public static IEnumerable<Control> GetAncestors(this Control control)
        {
            if (control == null) yield break;

            var p = control;
            while (p != null)
            {
                yield return p;
                p = p.Parent;
            }
        }

        /// <summary>
        /// Direct children only; returns nothing for a null control or one whose HasChildren is
        /// false.
        /// </summary>
        public static IEnumerable<Control> GetChildren(this Control control)
        {
            if (control == null) yield break;
            if (!control.HasChildren)
                yield break;

            foreach (Control child in control.Controls)
                yield return child;
        }
        /// <summary>
        /// Drops the first item GetAllControls yields in its default parent-first order.
        /// </summary>
        public static IEnumerable<Control> GetAllChildren(this Control control)
            => control.GetAllControls().Skip(1);
        /// <summary>
        /// Seeds the walk with a one-element array holding the control and passes GetChildren as
        /// the child selector, with parentFirst forwarded unchanged.
        /// </summary>
        public static IEnumerable<Control> GetAllControls(this Control control, bool parentFirst = true)
            => Linq.EnumerableExtensions.Create(new[] { control }).Recursive(GetChildren, parentFirst);

        /// <summary>
        /// Runs on the control's owning thread. A Form is activated and returned early without
        /// Focus; any other control activates its root when that root is a Form and then takes
        /// focus.
        /// </summary>
        public static void SetActivate(this Control control)
        {
            control.InvokeIfRequired(() =>
            {
                if (control is Form form)
                {
                    form.Activate();
                    return;
                }

                if (control.GetRoot() is Form f)
                    f.Activate();

                control.Focus();
            });
        }
        #region control.Invoke

        /// <summary>
        /// Exceptions are caught inside the marshalled call and stored in cause so they are
        /// rethrown here with their original stack. DynamicInvoke wraps the delegate's own
        /// exception in TargetInvocationException, so the inner exception is unwrapped; the wrapper
        /// itself is kept only when it has no inner exception.
        /// </summary>
        public static object Invoke_(this Control control, Delegate method)
        {
            object result = null;
            Exception cause = null;
            control.Invoke((MethodInvoker)(() =>
            {
                try { result = method.DynamicInvoke(); }
                catch (System.Reflection.TargetInvocationException ex) { cause = ex.InnerException ?? ex; }
                catch (Exception ex) { cause = ex; }
            }));
            if (cause != null) ExceptionDispatchInfo.Capture(cause).Throw();
            return result;
        }
        /// <summary>
        /// Same flow as the overload above, with args handed to DynamicInvoke.
        /// </summary>
        public static object Invoke_(this Control control, Delegate method, params object[] args)
        {
            object result = null;
            Exception cause = null;
            control.Invoke((MethodInvoker)(() =>
            {
                try { result = method.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException ex) { cause = ex.InnerException ?? ex; }
                catch (Exception ex) { cause = ex; }
            }));
            if (cause != null) ExceptionDispatchInfo.Capture(cause).Throw();
            return result;
        }
        /// <summary>
        /// The Action is called directly rather than through reflection, so no
        /// TargetInvocationException unwrapping is needed.
        /// </summary>
        public static void Invoke_(this Control control, Action method)
        {
            Exception cause = null;
            control.Invoke((MethodInvoker)(() =>
            {
                try { method(); }
                catch (Exception ex) { cause = ex; }
            }));
            if (cause != null) ExceptionDispatchInfo.Capture(cause).Throw();
        }
        /// <summary>
        /// result stays default(T) when method throws; in that case the stored exception is
        /// rethrown and the value is never returned.
        /// </summary>
        public static T Invoke_<T>(this Control control, Func<T> method)
        {
            var result = default(T);
            Exception cause = null;
            control.Invoke((MethodInvoker)(() =>
            {
                try { result = method(); }
                catch (Exception ex) { cause = ex; }
            }));
            if (cause != null) ExceptionDispatchInfo.Capture(cause).Throw();
            return result;
        }

        /// <summary>
        /// On the owning thread the delegate is called directly, and DynamicInvoke's
        /// TargetInvocationException is unwrapped so that both paths throw the same exception.
        /// </summary>
        public static object InvokeIfRequired(this Control control, Delegate method)
        {
            if (control.InvokeRequired)
            {
                return control.Invoke_(method);
            }
            else
            {
                try { return method.DynamicInvoke(); }
                catch (System.Reflection.TargetInvocationException e)
                {
                    if (e.InnerException != null) ExceptionDispatchInfo.Capture(e.InnerException).Throw(); // re-throws
                    // Reached only when there is no inner exception, so the wrapper itself
                    // propagates.
                    throw;
                }
            }
        }
        public static object InvokeIfRequired(this Control control, Delegate method, params object[] args)
        {
            if (control.InvokeRequired)
            {
                return control.Invoke_(method, args);
            }
            else
            {
                try { return method.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException e)
                {
                    if (e.InnerException != null) ExceptionDispatchInfo.Capture(e.InnerException).Throw(); // re-throws
                    throw;
                }
            }
        }
        /// <summary>
        /// Exceptions thrown on the direct path propagate as they are; the marshalled path rethrows
        /// them through Invoke_.
        /// </summary>
        public static void InvokeIfRequired(this Control control, Action method)
        {
            if (control.InvokeRequired)
            {
                control.Invoke_(method);
            }
            else
            {
                method();
            }
        }
        public static T InvokeIfRequired<T>(this Control control, Func<T> method)
        {
            if (control.InvokeRequired)
            {
                return control.Invoke_(method);
            }
            else
            {
                return method();
            }
        }

        #endregion

        #region control.BeginInvoke

        /// <summary>
        /// Queues the call and returns at once; exceptions thrown by method are not captured here.
        /// </summary>
        public static IAsyncResult BeginInvoke_(this Control control, Action method) { 
            return control.BeginInvoke(method);
        }

        public static IAsyncResult BeginInvoke_<T>(this Control control, Func<T> method)
        {
            return control.BeginInvoke(method);
        }

        #endregion

        #region control.Invoke Async
        /// <summary>
        /// The delegate stores its exception in cause on the UI thread; the end method given to
        /// FromAsync runs after ar completes and rethrows it, so the Task faults with the original
        /// exception. When scheduler is null in the middle branch, options must already hold a
        /// value, because both being null takes the first branch, so options.Value cannot fail
        /// there. The last branch falls back to the factory's CreationOptions when only a scheduler
        /// is given.
        /// </summary>
        public static Task InvokeAsync(this Control control, Action method, TaskCreationOptions? options = default, TaskScheduler scheduler = default)
        {
            Exception cause = null;
            var ar = control.BeginInvoke_(() =>
            {
                try { method(); }
                catch (Exception ex) { cause = ex; }
            });

            var factory = Task.Factory;
            if (options == default && scheduler == default)
                return factory.FromAsync(ar, _ =>
                {
                    if (cause != null) ExceptionDispatchInfo.Capture(cause).Throw();
                });
            else
                return scheduler == null ?
                    factory.FromAsync(ar, _ =>
                    {
                        if (cause != null) ExceptionDispatchInfo.Capture(cause).Throw();
                    }, options.Value) :
                    factory.FromAsync(ar, _ =>
                    {
                        if (cause != null) ExceptionDispatchInfo.Capture(cause).Throw();
                    }, options ?? factory.CreationOptions, scheduler);

        }

        /// <summary>
        /// Same branching as the non-generic overload; result is written on the UI thread and read
        /// by the end method only after ar completes.
        /// </summary>
        public static Task<T> InvokeAsync<T>(this Control control, Func<T> method, TaskCreationOptions? options = default, TaskScheduler scheduler = default)
        {
            var result = default(T);
            Exception cause = null;
            var ar = control.BeginInvoke_(() =>
            {
                try { result = method(); }
                catch (Exception ex) { cause = ex; }
            });

            var factory = Task.Factory;
            if (options == default && scheduler == default)
                return factory.FromAsync(ar, _ =>
                {
                    if (cause != null) ExceptionDispatchInfo.Capture(cause).Throw();
                    return result;
                });
            else
                return scheduler == null ?
                factory.FromAsync(ar, _ =>
                {
                    if (cause != null) ExceptionDispatchInfo.Capture(cause).Throw();
                    return result;
                }, options.Value) :
                factory.FromAsync(ar, _ =>
                {
                    if (cause != null) ExceptionDispatchInfo.Capture(cause).Throw();
                    return result;
                }, options ?? factory.CreationOptions, scheduler);
        }
        #endregion

        /// <summary>
        /// The Dispose call is queued through BeginInvoke_ and runs later on the owning thread; a
        /// null control is ignored.
        /// </summary>
        public static void AsyncDispose(this Control control)
        {
            if (control == null) return;

            control.BeginInvoke_(control.Dispose);
        }

        #region Ignore AcceptButton
        /// <summary>
        /// The handler is a single static method, so removing it with -= undoes an earlier +=;
        /// enabling twice subscribes it twice.
        /// </summary>
        public static void IgnoreFormAccept(this Control control, bool enable)
        {
            if (control == null) return;

            if (enable)
                control.PreviewKeyDown += Control_IgnoreFormAccept;
            else
                control.PreviewKeyDown -= Control_IgnoreFormAccept;
        }
        /// <summary>
        /// KeyData includes modifier keys, so only a plain Enter matches; marking it as an input
        /// key lets the control receive it as an ordinary keystroke instead of it being processed
        /// as a dialog key.
        /// </summary>
        static void Control_IgnoreFormAccept(object sender, PreviewKeyDownEventArgs e)
        {
            var control = (Control)sender;
            if (e.KeyData == Keys.Enter)
                e.IsInputKey = true;
        }
        #endregion

        /// <summary>
        /// Supplies SuspendLayout as the before action and ResumeLayout as the after action of
        /// Lock.
        /// </summary>
        public static IDisposable LayoutLock(this Control control)
            => Lock(control.SuspendLayout, control.ResumeLayout);

        public static IDisposable Lock(Action before, Action after)
            => ComponentModel.EventLocker.Create(before, after).Lock();

        /// <see href="https://social.msdn.microsoft.com/Forums/ja-JP/8a7e8b2b-afaf-4a93-b4b2-31b46fb4922e/redrawtrue?forum=fxjajpwinform"/>
        public static void SetRedraw(this Control control, bool redraw)
        {
            // In WM_SETREDRAW a wParam of 1 turns redrawing on and 0 turns it off; lParam is not
            // used.
            control.SendMessage(ControlExtensions.ControlMethods.WM_SETREDRAW, new IntPtr(redraw ? 1 : 0), IntPtr.Zero);
        }

        /// <summary>
        /// Reading Handle creates the window handle when it does not exist yet; the reply is
        /// returned from the message's Result.
        /// </summary>
        public static IntPtr SendMessage(this Control control, int msg, IntPtr wParam, IntPtr lParam)
        {
            var m = Message.Create(control.Handle, msg, wParam, lParam);
            control.SendMessage(ref m);
            return m.Result;
        }
        public static bool SendMessage(this Control control, ref Message msg)
            => ControlMethods.SendMessage(control, ref msg);

        /// <summary>
        /// Derives from Control only to reach the protected static Control.ReflectMessage.
        /// </summary>
        private class ControlMethods : Control
        {
            public const int WM_SETREDRAW = 0x000b;
            private const int WM_REFLECT = 0x2000;

            public static bool SendMessage(Control control, ref Message msg)
            {
                // WM_REFLECT is subtracted in advance so that ReflectMessage, which adds that
                // offset when it forwards, delivers the original message number.
                var reflect_msg = Message.Create(control.Handle, msg.Msg - WM_REFLECT, msg.WParam, msg.LParam);
                // Returns false when no control is bound to the handle; Result is copied back
                // either way.
                var result = Control.ReflectMessage(reflect_msg.HWnd, ref reflect_msg);
                msg.Result = reflect_msg.Result;
                return result;
            }
        }
    }

    /// <summary>
    /// Suspends layout when constructed and resumes it on disposal, on the control alone or on its
    /// whole subtree.
    /// </summary>
    public class ControlLayoutLock : Disposable
    {
        Control control;
        bool recursive;
        /// <summary>
        /// Null means the parameterless ResumeLayout; a value is passed to ResumeLayout(bool).
        /// </summary>
        bool? performLayout;
        public ControlLayoutLock(Control control, bool recursive = false, bool? performLayout = default)
        {
            this.control = control;
            this.recursive = recursive;
            this.performLayout = performLayout;

            if (control != null)
            {
                if (recursive)
                {
                    // Walks the tree in the default parent-first order.
                    foreach (var c in control.GetAllControls())
                        SuspendLayout(c);
                }
                else
                {
                    SuspendLayout(control);
                }
            }
        }


        protected override void ProcessDispose(bool disposing)
        {
            if (disposing)
            {
                if (control != null)
                {
                    if (recursive)
                    {
                        // Resumes in the order GetAllControls yields with parentFirst false, the
                        // opposite choice to the suspend walk.
                        foreach (var c in control.GetAllControls(false))
                            ResumeLayout(c);
                    }
                    else
                    {
                        ResumeLayout(control);
                    }
                }
            }
        }

        void SuspendLayout(Control control)
        {
            control.SuspendLayout();
        }
        void ResumeLayout(Control control)
        {
            // The parameterless ResumeLayout performs any pending layout; passing false resumes
            // without an immediate layout pass.
            if (!performLayout.HasValue)
                control.ResumeLayout();
            else
                control.ResumeLayout(performLayout.Value);
        }
    }
}
