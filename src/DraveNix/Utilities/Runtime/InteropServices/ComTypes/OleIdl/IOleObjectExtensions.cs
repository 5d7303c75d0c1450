/*
 * Turns most of IOleObject's HRESULT-returning methods into calls that throw on failure and return
 * the out value directly. EnumVerbs, GetUserType and GetMiscStatus also treat the OLE_S_USEREG
 * success code as a request to read the answer from the registry through Ole32Methods, keyed by
 * the object's user class ID. The enumerable helpers chain an enumerator getter into
 * GetEnumerable, and SetColorScheme copies a LOGPALETTE into temporary unmanaged memory for the
 * call.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.WTypes;
using DraveNix.Utilities.Runtime.InteropServices.Win32;
using DraveNix.Utilities.Runtime.InteropServices.Win32.Ole2;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinGDI;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser;
using WinUser = DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.OleIdl
{
    public static class IOleObjectExtensions
    {
        /// <summary>
        /// A success code, so HResult.Failed does not throw on it; callers must test for it
        /// explicitly.
        /// </summary>
        private const int OLE_S_USEREG = 0x00040000;

        public static IOleClientSite GetClientSite(this IOleObject obj)
        {
            int hr = obj.GetClientSite(out var site);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            return site;
        }

        public static IMoniker GetMoniker(this IOleObject obj, OLEGETMONIKER dwAssign, OLEWHICHMK dwWhichMoniker)
        {
            int hr = obj.GetMoniker(dwAssign, dwWhichMoniker, out var moniker);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            return moniker;
        }

        public static IDataObject GetClipboardData(this IOleObject obj, int dwReserved = 0)
        {
            int hr = obj.GetClipboardData(dwReserved, out var data);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            return data;
        }
        public static int DoVerb(this IOleObject obj, int iVerb, WinUser.MSG lpmsg, IOleClientSite pActiveSite, int lindex, IntPtr hwndParent, Rectangle lprcPosRect)
        {
            // The MSG and Rectangle arrive by value, so changes the object makes through the refs
            // are not seen by the caller; the HRESULT is returned unchecked.
            return obj.DoVerb(iVerb, ref lpmsg, pActiveSite, lindex, hwndParent, ref lprcPosRect);
        }
        public static IEnumOLEVERB EnumVerbs(this IOleObject obj, bool useReg = true)
        {
            int hr = obj.EnumVerbs(out var verbs);
            if(HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            // Here the object's own enumerator is ignored and the registry verbs for its user
            // class ID are returned; GetUserClassID may throw.
            if (useReg && hr == OLE_S_USEREG)
                return Ole32Methods.OleRegEnumVerbs(obj.GetUserClassID());
            return verbs;
        }

        public static System.Collections.Generic.IEnumerable<OLEVERB> GetVerbsEnumerable(this IOleObject obj, bool useReg = true, int celt = 10)
        {
            var verbs = EnumVerbs(obj, useReg);
            // Yields null rather than an empty sequence when no enumerator came back; celt is
            // passed through to GetEnumerable.
            return verbs?.GetEnumerable(celt);
        }
        public static bool IsUpToDate_(this IOleObject obj)
        {
            int hr = obj.IsUpToDate();
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);

            // Other success codes give false, e.g. S_FALSE (1) means the object is not up to date.
            return hr == Win32Consts.S_OK; // S_OK means up to date.
        }
        public static Guid GetUserClassID(this IOleObject obj)
        {
            int hr = obj.GetUserClassID(out var uid);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            return uid;
        }
        public static string GetUserType(this IOleObject obj, USERCLASSTYPE dwFormOfType, bool useReg = true)
        {
            int hr = obj.GetUserType(dwFormOfType, out var type);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            // With useReg false, the caller receives whatever the object put in type alongside
            // OLE_S_USEREG.
            if (useReg && hr == OLE_S_USEREG)
                return Ole32Methods.OleRegGetUserType(obj.GetUserClassID(), dwFormOfType);
            return type;
        }
        public static void SetExtent(this IOleObject obj, DVASPECT dwDrawAspect, Size pSizel)
        {
            obj.SetExtent(dwDrawAspect, ref pSizel);
        }
        public static Size GetExtent(this IOleObject obj, DVASPECT2 dwDrawAspect)
        {
            // Starts at zero, so a successful call that writes nothing returns an empty size.
            Size size = default;
            int hr = obj.GetExtent(dwDrawAspect, ref size);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            return size;
        }
        public static int Advise(this IOleObject obj, IAdviseSink pAdvSink)
        {
            int hr = obj.Advise(pAdvSink, out int cookie);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            // The cookie identifies this sink when it is later passed to Unadvise.
            return cookie;
        }

        public static IEnumSTATDATA EnumAdvise(this IOleObject obj)
        {
            int hr = obj.EnumAdvise(out var ecnumAdvise);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            return ecnumAdvise;
        }

        public static System.Collections.Generic.IEnumerable<STATDATA> GetAdviseEnumerable(this IOleObject obj, int celt = 10)
        {
            var enumAdvise = obj.EnumAdvise();
            // Failures already threw inside EnumAdvise, so null here means a successful call that
            // returned no enumerator.
            return enumAdvise?.GetEnumerable(celt);
        }

        public static OLEMISC GetMiscStatus(this IOleObject obj, DVASPECT dwAspect, bool useReg = true)
        {
            int hr = obj.GetMiscStatus(dwAspect, out var misc);
            if (HResult.Failed(hr)) Marshal.ThrowExceptionForHR(hr);
            if (useReg && hr == OLE_S_USEREG)
                return Ole32Methods.OleRegGetMiscStatus(obj.GetUserClassID(), dwAspect);
            return misc;
        }
        public static void SetColorScheme(this IOleObject obj, [In] ref LOGPALETTE pLogpal)
        {
            // LOGPALETTE has a variable-length entry array, so it is written into a buffer sized
            // by GetSize; the buffer is disposed as soon as the call returns.
            using (var buffer = SafeCoTaskMemBuffer.Alloc(pLogpal.GetSize()))
            {
                pLogpal.Write(buffer.Pointer);
                obj.SetColorScheme(buffer.Pointer);
            }
        }
    }
}
