/*
 * Declares the IDispatch, ISupportErrorInfo and IErrorInfo COM interfaces and a DispParams class
 * that builds the DISPPARAMS block IDispatch.Invoke reads. DispParams allocates COM task memory
 * for the argument VARIANTs and the named-argument DISPIDs, frees the previous block each time a
 * setter is called, and frees both again on disposal. A caller fills it, passes its Value by
 * reference to Invoke, then disposes it.
 */
using System;
using System.Runtime.InteropServices;
using DISPPARAMS = System.Runtime.InteropServices.ComTypes.DISPPARAMS;
using EXCEPINFO = System.Runtime.InteropServices.ComTypes.EXCEPINFO;
using INVOKEKIND = System.Runtime.InteropServices.ComTypes.INVOKEKIND;
using ITypeInfo = System.Runtime.InteropServices.ComTypes.ITypeInfo;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.OAIdl
{
    /// <summary>
    /// oaidl.h の IDispatch です。メソッドの順序はネイティブの vtable と一致させています。
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00020400-0000-0000-C000-000000000046")]
    public interface IDispatch
    {
        /// <summary>
        /// PreserveSig returns each HRESULT as an int instead of throwing, so callers check it
        /// themselves.
        /// </summary>
        [PreserveSig]
        int GetTypeInfoCount(out uint pctinfo);

        [PreserveSig]
        int GetTypeInfo(uint iTInfo, int lcid, out ITypeInfo ppTInfo);

        /// <summary>
        /// The caller allocates rgDispId with at least cNames elements; the callee writes one
        /// DISPID per name into it.
        /// </summary>
        [PreserveSig]
        int GetIDsOfNames(
            ref Guid riid,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] rgszNames,
            int cNames,
            int lcid,
            [Out, MarshalAs(UnmanagedType.LPArray)] int[] rgDispId);

        [PreserveSig]
        int Invoke(
            int dispIdMember,
            ref Guid riid,
            int lcid,
            INVOKEKIND wFlags,
            ref DISPPARAMS pDispParams,
            out object pVarResult,
            ref EXCEPINFO pExcepInfo,
            out uint puArgErr);
    }

    /// <summary>
    /// oaidl.h の ISupportErrorInfo です。
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DF0B3D60-548F-101B-8E65-08002B2BD119")]
    public interface ISupportErrorInfo
    {
        [PreserveSig]
        int InterfaceSupportsErrorInfo(ref Guid riid);
    }

    /// <summary>
    /// oaidl.h の IErrorInfo です。インターフェイス ID としてのみ使用するため、メソッドは宣言していません。
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1CF2B120-547D-101B-8E65-08002B2BD119")]
    public interface IErrorInfo
    {
    }

    /// <summary>
    /// <see cref="DISPPARAMS"/> とその引数のネイティブメモリを所有し、破棄時に解放します。
    /// </summary>
    public class DispParams : Disposable
    {
        /// <summary>
        /// A public field so callers can pass it by ref to Invoke; it is a struct, so a copy taken
        /// out of it does not follow later setter calls.
        /// </summary>
        public DISPPARAMS Value;

        /// <summary>
        /// 名前付き引数の DISPID を設定します。
        /// </summary>
        public void SetArgumentDispIds(int[] dispIds)
        {
            FreeArgumentDispIds();
            if (dispIds == null || dispIds.Length == 0)
                return;

            Value.rgdispidNamedArgs = Marshal.AllocCoTaskMem(sizeof(int) * dispIds.Length);
            Marshal.Copy(dispIds, 0, Value.rgdispidNamedArgs, dispIds.Length);
            Value.cNamedArgs = dispIds.Length;
        }

        /// <summary>
        /// 引数を設定します。IDispatch.Invoke の規約どおり、VARIANT は逆順に並べます。
        /// </summary>
        public void SetArguments(object[] args)
        {
            FreeArguments();
            if (args == null || args.Length == 0)
                return;

            Value.rgvarg = Marshal.AllocCoTaskMem(MarshalExtensions.VARIANT_SIZE * args.Length);
            for (int i = 0; i < args.Length; ++i)
            {
                // Fills slots in reverse, e.g. args {a, b, c} gives rgvarg[0] = c, [1] = b, [2] =
                // a. cArgs grows with each converted VARIANT, so if a conversion throws,
                // FreeArguments clears only the slots already written.
                Marshal.GetNativeVariantForObject(args[args.Length - 1 - i], Value.rgvarg + MarshalExtensions.VARIANT_SIZE * i);
                Value.cArgs = i + 1;
            }
        }

        protected override void ProcessDispose(bool disposing)
        {
            // Frees the native memory whether or not disposing is true, since no managed object
            // owns it.
            base.ProcessDispose(disposing);

            FreeArguments();
            FreeArgumentDispIds();
        }

        private void FreeArguments()
        {
            if (Value.rgvarg == IntPtr.Zero)
                return;

            for (int i = 0; i < Value.cArgs; ++i)
                NativeMethods.VariantClear(Value.rgvarg + MarshalExtensions.VARIANT_SIZE * i);
            Marshal.FreeCoTaskMem(Value.rgvarg);
            Value.rgvarg = IntPtr.Zero;
            Value.cArgs = 0;
        }

        private void FreeArgumentDispIds()
        {
            if (Value.rgdispidNamedArgs == IntPtr.Zero)
                return;

            Marshal.FreeCoTaskMem(Value.rgdispidNamedArgs);
            Value.rgdispidNamedArgs = IntPtr.Zero;
            Value.cNamedArgs = 0;
        }

        private static class NativeMethods
        {
            [DllImport("oleaut32.dll")]
            public static extern int VariantClear(IntPtr pvarg);
        }
    }
}
