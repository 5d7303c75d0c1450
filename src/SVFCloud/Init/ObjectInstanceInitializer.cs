/*
 * Creates one object from a factory during Initialize and, if that object implements IDisposable,
 * disposes it when the initializer itself is disposed. The non-generic Create lets the type
 * argument be inferred from the factory.
 */
using System;
using DraveNix.Utilities;

namespace SVFCloud.Init
{
    public class ObjectInstanceInitializer<T> : Disposable, IApplicationInitializer
    {
        private readonly Func<T> factory;
        private IDisposable disposable;

        public ObjectInstanceInitializer(Func<T> factory)
        {
            this.factory = factory;
        }

        public void Initialize()
        {
            T instance = factory();
            // Only the disposable view is kept; a non-disposable instance is not referenced after
            // Initialize returns.
            disposable = instance as IDisposable;
        }

        protected override void ProcessDispose(bool disposing)
        {
            base.ProcessDispose(disposing);
            if (disposable != null)
            {
                disposable.Dispose();
                disposable = null;
            }
        }
    }

    public static class ObjectInstanceInitializer
    {
        public static ObjectInstanceInitializer<T> Create<T>(Func<T> factory)
        {
            return new ObjectInstanceInitializer<T>(factory);
        }
    }
}
