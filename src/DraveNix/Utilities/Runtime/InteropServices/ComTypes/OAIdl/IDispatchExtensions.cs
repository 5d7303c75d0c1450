/*
 * Calls late-bound members through IDispatch in two layers: the Try methods return the raw HRESULT
 * and hand back results through optional OptionalOut holders, while the other methods throw on
 * failure. Name-based overloads first turn names into DISPIDs with GetIDsOfNames, then call the
 * DISPID overloads. Every invocation ends in the TryInvoke that takes a DISPPARAMS by ref, the
 * only place here that calls IDispatch.Invoke. When no locale is given, the current thread's
 * culture LCID is used for both name lookup and invocation.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.OleIdl;
using DraveNix.Utilities.Runtime.InteropServices.Win32.Ole2;
using DISPPARAMS = System.Runtime.InteropServices.ComTypes.DISPPARAMS;
using EXCEPINFO = System.Runtime.InteropServices.ComTypes.EXCEPINFO;
using INVOKEKIND = System.Runtime.InteropServices.ComTypes.INVOKEKIND;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.OAIdl
{
    public static class IDispatchExtensions
    {
        /// <summary>
        /// HRESULT returned by Invoke when the member itself raised an error; the details then sit
        /// in the EXCEPINFO.
        /// </summary>
        private const int DISP_E_EXCEPTION = unchecked((int)0x80020009);
        /// <summary>
        /// Reserved DISPID that marks the value argument of a property put as a named argument.
        /// </summary>
        private const int DISPID_PROPERTYPUT = -3;

        public static int GetDispId(this IDispatch dispatch, string name, int? lcid = null)
        {
            // Looks up a single name, so the result array has exactly one element.
            return dispatch.GetDispIds(lcid, name)[0];
        }
        public static int[] GetDispIds(this IDispatch dispatch, int? lcid, params string[] names)
        {
            int hr = dispatch.TryGetDispIds(names, lcid, out var dispIds);
            // Failure is turned into an exception; the dispatch object is passed along so the
            // thrower can draw on it for error details.
            if(HResult.Failed(hr))
                MarshalExtensions.ThrowExceptionForHR(hr, dispatch);
            return dispIds;
        }

        public static int TryGetDispIds(this IDispatch dispatch, string[] names, int? lcid, out int[] dispIds)
        {
            // Filled by the server in the same order as names; a null names array throws here
            // before any COM call.
            dispIds = new int[names.Length];
            // GetIDsOfNames requires the reserved riid to be IID_NULL.
            var riid = IID.NULL;
            return dispatch.GetIDsOfNames(ref riid, names, names.Length, GetLCID(lcid), dispIds);
        }

        public static T GetProperty<T>(this IDispatch dispatch, string name, int? lcid = null)
        {
            // The same lcid is used for the name lookup and the property get.
            return dispatch.GetProperty<T>(dispatch.GetDispId(name, lcid), lcid);
        }

        public static T GetProperty<T>(this IDispatch dispatch, int dispIdMember, int? lcid = null)
        {
            return dispatch.Invoke<T>(dispIdMember, lcid, INVOKEKIND.INVOKE_PROPERTYGET);
        }

        public static int TryGetProperty<T>(this IDispatch dispatch, string name, int? lcid = null, OptionalOut<T> pVarResult = null, OptionalOut<EXCEPINFO> pExcepInfo = null)
        {
            // Only the invocation is a "try" here: GetDispId still throws if the name cannot be
            // resolved.
            return dispatch.TryGetProperty(dispatch.GetDispId(name, lcid), lcid, pVarResult, pExcepInfo);
        }

        public static int TryGetProperty<T>(this IDispatch dispatch, int dispIdMember, int? lcid = null, OptionalOut<T> pVarResult = null, OptionalOut<EXCEPINFO> pExcepInfo = null)
        {
            return dispatch.TryInvoke(dispIdMember, lcid, INVOKEKIND.INVOKE_PROPERTYGET, null, pVarResult:pVarResult, pExcepInfo:pExcepInfo);
        }



        public static T Invoke<T>(this IDispatch dispatch, int dispIdMember, int? lcid, INVOKEKIND dwFlags, params object[] args)
        {
            var resultOut = new OptionalOut<T>();
            var exceptionOut = new OptionalOut<EXCEPINFO>();

            int hr = dispatch.TryInvoke(dispIdMember, lcid, dwFlags, args, resultOut, exceptionOut);
            // Any success code, not just S_OK, returns the converted result.
            if (HResult.Succeeded(hr))
                return resultOut.Result;

            switch (hr)
            {
                // Turns the server's own error description and scode into a COMException instead
                // of the generic HRESULT mapping.
                case DISP_E_EXCEPTION:
                    var excep = exceptionOut.Result;
                    throw new COMException(excep.bstrDescription, excep.scode);
            }

            MarshalExtensions.ThrowExceptionForHR(hr, dispatch);

            // suppress compiler error
            return default;
        }

        public static int TryInvoke<T>(
            this IDispatch dispatch,
            int dispIdMember, int? lcid,
            INVOKEKIND dwFlags,
            object[] pDispParams,
            OptionalOut<T> pVarResult = null,
            OptionalOut<EXCEPINFO> pExcepInfo = null,
            OptionalOut<uint> puArgErr = null)
        {
            using(var dispParams = new DispParams())
            {
                // IDispatch requires a property put to pass its value as the named argument
                // DISPID_PROPERTYPUT; other flags pass positional arguments only.
                if (dwFlags == INVOKEKIND.INVOKE_PROPERTYPUT)
                    dispParams.SetArgumentDispIds(new[] { DISPID_PROPERTYPUT });
                dispParams.SetArguments(pDispParams);
                // dispParams.Value is passed by ref while the using block is still open, so any
                // memory DispParams owns is still alive during the call.
                return dispatch.TryInvoke( dispIdMember, lcid, dwFlags, ref dispParams.Value, pVarResult, pExcepInfo, puArgErr);
            }
        }

        public static int TryInvoke<T>(
            this IDispatch dispatch,
            int dispIdMember, int? lcid,
            INVOKEKIND dwFlags,
            ref DISPPARAMS pDispParams,
            OptionalOut<T> pVarResult = null,
            OptionalOut<EXCEPINFO> pExcepInfo = null,
            OptionalOut<uint> puArgErr = null)
        {
            EXCEPINFO excepInfo = default;
            var riid = IID.NULL;
            int hr = dispatch.Invoke(dispIdMember, ref riid, GetLCID(lcid), dwFlags, ref pDispParams, out object result, ref excepInfo, out uint uArgErr);
            // A null VARIANT result gives default(T); otherwise the cast must match exactly, e.g.
            // a boxed int with T = long throws InvalidCastException.
            if (pVarResult != null) pVarResult.Result = result != null ? (T)result : default;
            if (pExcepInfo != null) pExcepInfo.Result = excepInfo;
            if (puArgErr != null) puArgErr.Result = uArgErr;
            return hr;
        }
        

        private static int GetLCID(int? lcid)
        {
            // With no explicit locale, e.g. an en-US thread culture gives 1033.
            return lcid ?? Thread.CurrentThread.CurrentCulture.LCID;
        }
    }
}
