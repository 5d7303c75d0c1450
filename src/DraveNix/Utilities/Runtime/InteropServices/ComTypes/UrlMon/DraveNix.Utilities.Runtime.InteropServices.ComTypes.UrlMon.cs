/*
 * COM interface declarations for URL moniker binding: IBinding lets a caller control a bind in
 * progress, and IBindStatusCallback and IBindStatusCallbackEx receive progress, data and bind-info
 * requests. IWindowForBindingUI, IHttpSecurity, IAuthenticate and IAuthenticateEx hand back a
 * window handle, security decisions and credentials. Every interface is IUnknown-based and
 * ComImport, so the order of methods must match the native vtable. Derived interfaces redeclare
 * each base method, in base order, before their own, because COM interop does not lay out
 * inherited slots. PreserveSig methods return the raw HRESULT, while the rest throw when a failure
 * HRESULT comes back.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.Win32;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinINet;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.UrlMon
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("79eac9c0-baf9-11ce-8c82-00aa004ba90b")]
    public interface IBinding
    {
        /// <summary>
        /// Abort returns its HRESULT instead of throwing, so the caller must test the result
        /// itself.
        /// </summary>
        [PreserveSig()]
        int Abort();
        /// <summary>
        /// Suspend, Resume and SetPriority lack PreserveSig, so a failure HRESULT from the native
        /// side surfaces as a .NET exception.
        /// </summary>
        void Suspend();
        void Resume();
        void SetPriority(int nPriority);
        [PreserveSig]
        int GetPriority(out int pnPriority);
        /// <summary>
        /// Every output arrives through out parameters, and the HRESULT is returned as is;
        /// pdwReserved is passed by reference.
        /// </summary>
        [PreserveSig]
        int GetBindResult(out Guid pclsidProtocol, out int pdwResult, [MarshalAs(UnmanagedType.LPWStr)] out string pszResult, ref int pdwReserved);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("79eac9c1-baf9-11ce-8c82-00aa004ba90b")]
    public interface IBindStatusCallback
    {
        /// <summary>
        /// The IBinding received here is the object on which Abort, Suspend or Resume can later be
        /// called for this bind.
        /// </summary>
        void OnStartBinding(int dwReserved, IBinding pib);
        [PreserveSig]
        int GetPriority(out int pnPriority);

        void OnLowResource(int reserved);
        /// <summary>
        /// Progress counts are unsigned 32-bit, so a value above 4294967295 cannot be carried.
        /// </summary>
        void OnProgress(UInt32 ulProgress, UInt32 ulProgressMax, BINDSTATUS ulStatusCode, [MarshalAs(UnmanagedType.LPWStr)] string szStatusText);
        void OnStopBinding(int hresult, [MarshalAs(UnmanagedType.LPWStr)] string szError);

        /// <summary>
        /// The BINDINFO is passed by ref, so the implementer fills the caller's structure in place
        /// and signals success or failure through the returned HRESULT.
        /// </summary>
        [PreserveSig]
        int GetBindInfo(out BINDF grfBINDF, ref BINDINFO pbindinfo);

        /// <summary>
        /// FORMATETC and STGMEDIUM are the System.Runtime.InteropServices.ComTypes structures and
        /// are passed by ref.
        /// </summary>
        void OnDataAvailable(BSCF grfBSCF, int dwSize, ref FORMATETC pformatetc, ref STGMEDIUM pstgmed);
        void OnObjectAvailable(ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] object punk);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("aaa74ef9-8ee7-4659-88d9-f8c504da73cc")]
    public interface IBindStatusCallbackEx : IBindStatusCallback
    {
        /// <summary>
        /// These redeclarations use new and keep the base order so the inherited vtable slots stay
        /// at the same positions.
        /// </summary>
        new void OnStartBinding(int dwReserved, IBinding pib);
        [PreserveSig]
        new int GetPriority(out int pnPriority);

        new void OnLowResource(int reserved);
        new void OnProgress(UInt32 ulProgress, UInt32 ulProgressMax, BINDSTATUS ulStatusCode, [MarshalAs(UnmanagedType.LPWStr)] string szStatusText);
        new void OnStopBinding(int hresult, [MarshalAs(UnmanagedType.LPWStr)] string szError);

        [PreserveSig]
        new int GetBindInfo(out BINDF grfBINDF, ref BINDINFO pbindinfo);

        new void OnDataAvailable(BSCF grfBSCF, int dwSize, ref FORMATETC pformatetc, ref STGMEDIUM pstgmed);
        new void OnObjectAvailable(ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] object punk);
        /// <summary>
        /// GetBindInfoEx follows all eight inherited methods, so it occupies the ninth slot after
        /// IUnknown.
        /// </summary>
        [PreserveSig]
        int GetBindInfoEx(out BINDF grfBINDF, ref BINDINFO pbindinfo, out BINDF2 grfBINDF2, IntPtr pdwReserved);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("79eac9d5-bafa-11ce-8c82-00aa004ba90b")]
    public interface IWindowForBindingUI
    {
        /// <summary>
        /// With [In] ref, the reason GUID is passed by pointer but is not copied back to the
        /// caller.
        /// </summary>
        [PreserveSig]
        int GetWindow([In] ref Guid rguidReason, out IntPtr phwnd);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2ad1edaf-d83d-48b5-9adf-03dbe19f53bd")]
    public interface IAuthenticateEx : IAuthenticate
    {
        /// <summary>
        /// Authenticate is declared first so its slot precedes AuthenticateEx, matching the layout
        /// it shares with IAuthenticate.
        /// </summary>
        [PreserveSig()]
        int Authenticate(
            out IntPtr phwnd,
            [MarshalAs(UnmanagedType.LPWStr)]
            out string pszUsername,
            [MarshalAs(UnmanagedType.LPWStr)]
            out string pszPassword
        );

        /// <summary>
        /// The AUTHENTICATEINFO goes in by pointer as input only, and the window handle and
        /// credential strings come back through out parameters.
        /// </summary>
        [PreserveSig()]
        int AuthenticateEx(
            out IntPtr phwnd,
            [MarshalAs(UnmanagedType.LPWStr)]
            out string pszUsername,
            [MarshalAs(UnmanagedType.LPWStr)]
            out string pszPassword,
            [In] ref AUTHENTICATEINFO pauthinfo
        );
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("79eac9d0-baf9-11ce-8c82-00aa004ba90b")]
    public interface IAuthenticate
    {
        [PreserveSig()]
        int Authenticate(
            out IntPtr phwnd,
            [MarshalAs(UnmanagedType.LPWStr)]
            out string pszUsername,
            [MarshalAs(UnmanagedType.LPWStr)]
            out string pszPassword
        );
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("79eac9d7-bafa-11ce-8c82-00aa004ba90b")]
    public interface IHttpSecurity : IWindowForBindingUI
    {
        /// <summary>
        /// GetWindow is redeclared ahead of OnSecurityProblem so it keeps the first slot inherited
        /// from IWindowForBindingUI.
        /// </summary>
        [PreserveSig]
        new int GetWindow([In] ref Guid rguidReason, out IntPtr phwnd);
        /// <summary>
        /// The problem code is typed as InternetErrorCode, and the returned HRESULT tells the
        /// caller how to proceed.
        /// </summary>
        [PreserveSig]
        int OnSecurityProblem(InternetErrorCode dwProblem);
    }
}
