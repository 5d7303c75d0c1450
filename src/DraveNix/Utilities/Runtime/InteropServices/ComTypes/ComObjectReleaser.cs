/*
 * Wraps an object so that disposing the wrapper calls Marshal.ReleaseComObject on it, but only if
 * it is a COM object. Create returns null for null or non-COM input unless forceCreate is set, in
 * which case the wrapper it returns releases nothing.
 */
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes
{
    public class ComObjectReleaser : EventDisposable
    {
        public static ComObjectReleaser Create(object com, bool forceCreate = false)
        {
            if (forceCreate == false && (com == null || Marshal.IsComObject(com) == false))
            {
                return null;
            }

            return new ComObjectReleaser(com);
        }

        public ComObjectReleaser(object com)
        {
            if (com != null && Marshal.IsComObject(com) == true)
            {
                this.Disposing += (sender, e) =>
                {
                    Marshal.ReleaseComObject(com);
                    com = null;
                };
            }
        }
    }
}
