/*
 * Walks a delegate's invocation list, passing the delegate and each entry to Delegate.RemoveAll; a
 * null delegate returns at once.
 */
using System;

namespace SVFCloud
{
    public static class MulticastDelegateExtensions
    {
        public static void Clear(this MulticastDelegate method)
        {
            if (method == null)
                return;

            foreach (Delegate item in method.GetInvocationList())
            {
                Delegate.RemoveAll(method, item);
            }
        }
    }
}
