namespace SVFCloud.Windows.Forms
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>Defines the extended methods of <see cref="System.Threading.Tasks.Task{TResult}"/> class for Windows Forms.</summary>
    public static class WinFormsTaskExtensions
    {
        #region Methods (Task<T>)

        /// <summary>Waits for completion of the task in synchronous operation and continues event messaging loop.</summary>
        /// <typeparam name="T">The result type of asynchronous operation.</typeparam>
        /// <param name="task">The task to wait for completion in synchronous operation.</param>
        /// <returns>The result of asynchronous operation.</returns>
        /// <exception cref="System.AggregateException">
        /// The <paramref name="task"/> was canceled -or- 
        /// an exception was thrown during the execution of the <paramref name="task"/>.
        /// </exception>
        /// <remarks>
        /// <para>
        ///   This is an alternative method of <see cref="System.Threading.Tasks.Task{TResult}.Result"/> property.
        /// </para>
        /// </remarks>
        public static T WaitLoop<T>(this Task<T> task)
        {
            // A 100 ms interval pumps messages about ten times a second while the task runs.
            return task.WaitLoop(TimeSpan.FromMilliseconds(100));
        }

        /// <summary>Waits for completion of the task until a specified time interval elapses.</summary>
        /// <typeparam name="T">The result type of asynchronous operation.</typeparam>
        /// <param name="task">The task to wait for completion.</param>
        /// <param name="interval">The time interval to wait for the task to complete.</param>
        /// <returns>The result of asynchronous operation.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// The <paramref name="interval"/> (in milliseconds) is zero or less than zero, and is not <see cref="System.Threading.Timeout.Infinite"/> (-1).
        /// </exception>
        /// <exception cref="System.AggregateException">
        /// The <paramref name="task"/> was canceled -or- 
        /// an exception was thrown during the execution of the <paramref name="task"/>.
        /// </exception>
        /// <remarks>
        /// <para>
        ///   This is an alternative method of <see cref="System.Threading.Tasks.Task{TResult}.Result"/> property.
        /// </para>
        /// </remarks>
        public static T WaitLoop<T>(this Task<T> task, TimeSpan interval)
        {
            ((Task)task).WaitLoop(interval);

            // The task has completed by now, so Result does not block; it rethrows a fault or
            // cancellation wrapped in AggregateException.
            return task.Result;
        }

        #endregion
        #region Methods (Task)

        /// <summary>Waits for completion of the task in synchronous operation and continues event messaging loop.</summary>
        /// <param name="task">The task to wait for completion in synchronous operation.</param>
        /// <exception cref="System.AggregateException">
        /// The <paramref name="task"/> was canceled -or- 
        /// an exception was thrown during the execution of the <paramref name="task"/>.
        /// </exception>
        /// <exception cref="System.NullReferenceException"><paramref name="task"/> is <c>null</c>.</exception>
        public static void WaitLoop(this Task task)
        {
            // Same 100 ms polling interval as the generic overload, so both forms behave alike.
            task.WaitLoop(TimeSpan.FromMilliseconds(100));
        }

        /// <summary>Waits for completion of the task until a specified time interval elapses.</summary>
        /// <param name="task">The task to wait for completion.</param>
        /// <param name="interval">The time interval to wait for the task to complete.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// The <paramref name="interval"/> (in milliseconds) is zero or less than zero, and is not <see cref="System.Threading.Timeout.Infinite"/> (-1).
        /// </exception>
        /// <exception cref="System.AggregateException">
        /// The <paramref name="task"/> was canceled -or- 
        /// an exception was thrown during the execution of the <paramref name="task"/>.
        /// </exception>
        /// <exception cref="System.NullReferenceException"><paramref name="task"/> is <c>null</c>.</exception>
        public static void WaitLoop(this Task task, TimeSpan interval)
        {
            // Each wait blocks the UI thread for at most one interval before pumping messages, so
            // the interval bounds how long the window stays unresponsive. Task.Wait throws
            // ArgumentOutOfRangeException for a negative interval other than -1; an infinite
            // interval never returns false, so no messages are pumped at all.
            while (!task.Wait(interval))
            {
                // DoEvents runs queued messages, including input, so handlers (even one that calls
                // WaitLoop again) can run re-entrantly while the task is still pending.
                System.Windows.Forms.Application.DoEvents();
            }
        }

        #endregion
    }
}
