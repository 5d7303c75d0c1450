using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests.WinForms
{
    /// <summary>
    /// Windows Forms tests share one collection, so that no two of them run their message loops at
    /// the same time (the X11 back end of Mono under Xvfb is shared by the whole process).
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class WinFormsCollection
    {
        public const string Name = "WinForms";
    }

    /// <summary>
    /// Runs test bodies on one STA thread, kept for the whole test run, and rethrows what a body
    /// throws there, including the exceptions that Windows Forms reports through
    /// Application.ThreadException. Mono binds its WindowsFormsSynchronizationContext to the
    /// first thread that uses Windows Forms, so awaits resume only on that thread: every Windows
    /// Forms test runs its forms through <see cref="Run"/>.
    /// </summary>
    internal static class UiThread
    {
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private static Exception error;

        static UiThread()
        {
            var thread = new Thread(() =>
            {
                Application.ThreadException += (s, e) => error = error ?? e.Exception;
                foreach (var action in queue.GetConsumingEnumerable())
                    action();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Run(Action body, int timeoutSeconds = 60)
        {
            var done = new ManualResetEventSlim();
            Exception thrown = null;
            queue.Add(() =>
            {
                error = null;
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    thrown = e;
                }
                thrown = thrown ?? error;
                done.Set();
            });
            Assert.True(done.Wait(TimeSpan.FromSeconds(timeoutSeconds)), "The UI thread did not finish.");
            if (thrown != null)
                ExceptionDispatchInfo.Capture(thrown).Throw();
        }

        /// <summary>
        /// Calls <paramref name="step"/> every 50 ms on the UI thread of <paramref name="form"/>
        /// while it is shown, until the step returns false.
        /// </summary>
        public static void Steps(Form form, Func<int, bool> step)
        {
            form.Shown += (s, e) =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                var n = 0;
                timer.Tick += (s2, e2) =>
                {
                    if (!step(n++))
                        timer.Stop();
                };
                timer.Start();
            };
        }
    }
}
