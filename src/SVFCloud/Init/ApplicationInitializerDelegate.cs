/*
 * Adapts two actions to the initializer lifecycle: the first runs on Initialize, the second after
 * the base disposal step, and either may be null, in which case it is skipped.
 */
using System;
using NLog;

namespace SVFCloud.Init
{
    public class ApplicationInitializerDelegate : ApplicationInitializerBase
    {
        private Action initialize;
        private Action dispose;

        public ApplicationInitializerDelegate(Action initialize, Action dispose = null)
        {
            this.initialize = initialize;
            this.dispose = dispose;
        }

        public override void Initialize()
        {
            initialize?.Invoke();
            base.Initialize();
        }

        protected override void ProcessDispose(bool disposing)
        {
            base.ProcessDispose(disposing);

            dispose?.Invoke();
        }
    }
}
