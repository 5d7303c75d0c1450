/*
 * Blocks on a task and rethrows its failure unwrapped. A single inner exception is rethrown with
 * its original stack trace, and a single TaskCanceledException becomes an
 * OperationCanceledException wrapping the aggregate. Zero or several inner exceptions leave the
 * AggregateException as thrown.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace SVFCloud.Threading.Tasks
{
    public static class TaskExtensions
    {
        public static void WaitSync(this Task task)
        {
            try
            {
                task.Wait();
            }
            catch (AggregateException e)
            {
                // 実装に不備がある場合は AggregateException
                // になるため AggregateException 内の実例を投げます。
                UnwrapAggregate(e);
                // Reached only when UnwrapAggregate did not throw, meaning the aggregate had zero
                // or several inner exceptions.
                throw;
            }
        }

        private static void UnwrapAggregate(AggregateException e)
        {
            var innerException = e.GetSingleInnerException();
            if (innerException == null)
            {
                return;
            }

            if (innerException is TaskCanceledException)
            {
                throw new OperationCanceledException(e.Message, e);
            }
            ExceptionDispatchInfo.Capture(innerException).Throw();
        }
    }
}
