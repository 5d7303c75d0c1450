/*
 * Wraps IParseDisplayName.ParseDisplayName so a failed HRESULT throws; on success it returns the
 * parsed moniker and reports through pchEaten how many characters were consumed.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.OleIdl
{
    public static class IParseDisplayNameExtensions
    {
        public static IMoniker ParseDisplayName(this IParseDisplayName name, IBindCtx pbc, string pszDisplayName, out int pchEaten)
        {
            int hr = name.ParseDisplayName(pbc, pszDisplayName, out pchEaten, out var ppmkOut);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            return ppmkOut;
        }

    }
}
