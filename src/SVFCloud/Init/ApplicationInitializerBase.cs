/*
 * Base for initializers that are also disposable; Initialize does nothing unless a subclass
 * overrides it.
 */
using DraveNix.Utilities;

namespace SVFCloud.Init
{
    public abstract class ApplicationInitializerBase : Disposable, IApplicationInitializer
    {
        public virtual void Initialize()
        {
        }
    }
}
