/*
 * Disposes an initializer only when it implements IDisposable; for any other value, including
 * null, the call does nothing.
 */
using System;
using DraveNix.Utilities;

namespace SVFCloud.Init
{
    public static class IApplicationInitializerExtensions
    {
        public static void Dispose(this IApplicationInitializer initializer)
        {
            var disposable = initializer as IDisposable;
            disposable?.Dispose();
        }
    }
}
