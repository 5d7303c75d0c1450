/*
 * Declares the OLE embedding interfaces from oleidl.h through which a container hosts an object,
 * together with the OLEVERB structure and the enums their methods take. IOleObject hands out an
 * IEnumOLEVERB through EnumVerbs, whose OLEVERB entries give the verb numbers DoVerb accepts, and
 * IOleClientSite is the container side the object is given through SetClientSite. Every method
 * returns its HRESULT as an int because of PreserveSig.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.WTypes;
using MSG = DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser.MSG;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.OleIdl
{
    // The interfaces below mirror oleidl.h. Their methods are listed in native vtable order, so
    // none may be reordered or left out before the last one used.

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000112-0000-0000-C000-000000000046")]
    public interface IOleObject
    {
        [PreserveSig] int SetClientSite(IOleClientSite pClientSite);
        [PreserveSig] int GetClientSite(out IOleClientSite ppClientSite);
        [PreserveSig] int SetHostNames([MarshalAs(UnmanagedType.LPWStr)] string szContainerApp, [MarshalAs(UnmanagedType.LPWStr)] string szContainerObj);
        [PreserveSig] int Close(int dwSaveOption);
        [PreserveSig] int SetMoniker(OLEWHICHMK dwWhichMoniker, IMoniker pmk);
        [PreserveSig] int GetMoniker(OLEGETMONIKER dwAssign, OLEWHICHMK dwWhichMoniker, out IMoniker ppmk);
        [PreserveSig] int InitFromData(IDataObject pDataObject, [MarshalAs(UnmanagedType.Bool)] bool fCreation, int dwReserved);
        [PreserveSig] int GetClipboardData(int dwReserved, out IDataObject ppDataObject);
        /// <summary>
        /// lpmsg and lprcPosRect are passed by reference, so the native side receives pointers to
        /// the caller's MSG and rectangle.
        /// </summary>
        [PreserveSig] int DoVerb(int iVerb, ref MSG lpmsg, IOleClientSite pActiveSite, int lindex, IntPtr hwndParent, ref Rectangle lprcPosRect);
        [PreserveSig] int EnumVerbs(out IEnumOLEVERB ppEnumOleVerb);
        [PreserveSig] int Update();
        [PreserveSig] int IsUpToDate();
        [PreserveSig] int GetUserClassID(out Guid pClsid);
        /// <summary>
        /// The marshaler converts the LPWStr out string to a managed string and then frees the
        /// native copy with CoTaskMemFree.
        /// </summary>
        [PreserveSig] int GetUserType(USERCLASSTYPE dwFormOfType, [MarshalAs(UnmanagedType.LPWStr)] out string pszUserType);
        [PreserveSig] int SetExtent(DVASPECT dwDrawAspect, ref Size psizel);
        [PreserveSig] int GetExtent(DVASPECT2 dwDrawAspect, ref Size psizel);
        /// <summary>
        /// The connection number returned here is the key Unadvise later needs to drop the sink.
        /// </summary>
        [PreserveSig] int Advise(IAdviseSink pAdvSink, out int pdwConnection);
        [PreserveSig] int Unadvise(int dwConnection);
        [PreserveSig] int EnumAdvise(out IEnumSTATDATA ppenumAdvise);
        /// <summary>
        /// The result may combine several OLEMISC flags, so test bits with a mask rather than by
        /// equality.
        /// </summary>
        [PreserveSig] int GetMiscStatus(DVASPECT dwAspect, out OLEMISC pdwStatus);
        [PreserveSig] int SetColorScheme(IntPtr pLogpal);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000118-0000-0000-C000-000000000046")]
    public interface IOleClientSite
    {
        [PreserveSig] int SaveObject();
        [PreserveSig] int GetMoniker(OLEGETMONIKER dwAssign, OLEWHICHMK dwWhichMoniker, out IMoniker ppmk);
        /// <summary>
        /// Returned as IUnknown in an object so the caller can cast it to whichever container
        /// interface it needs.
        /// </summary>
        [PreserveSig] int GetContainer([MarshalAs(UnmanagedType.IUnknown)] out object ppContainer);
        [PreserveSig] int ShowObject();
        [PreserveSig] int OnShowWindow([MarshalAs(UnmanagedType.Bool)] bool fShow);
        [PreserveSig] int RequestNewObjectLayout();
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000114-0000-0000-C000-000000000046")]
    public interface IOleWindow
    {
        [PreserveSig] int GetWindow(out IntPtr phwnd);
        [PreserveSig] int ContextSensitiveHelp([MarshalAs(UnmanagedType.Bool)] bool fEnterMode);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000011A-0000-0000-C000-000000000046")]
    public interface IParseDisplayName
    {
        /// <summary>
        /// pchEaten receives how many characters of the display name were consumed.
        /// </summary>
        [PreserveSig] int ParseDisplayName(IBindCtx pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, out int pchEaten, out IMoniker ppmkOut);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000104-0000-0000-C000-000000000046")]
    public interface IEnumOLEVERB
    {
        /// <summary>
        /// SizeParamIndex = 0 makes the marshaler size rgelt from celt; pceltFetched is a
        /// one-element array, so the count comes back through it as [Out].
        /// </summary>
        [PreserveSig] int Next(int celt, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] OLEVERB[] rgelt, [Out] int[] pceltFetched);
        [PreserveSig] int Skip(int celt);
        [PreserveSig] int Reset();
        [PreserveSig] int Clone(out IEnumOLEVERB ppenum);
    }

    /// <summary>
    /// オブジェクトが提供する動詞 (OLEVERB) です。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct OLEVERB
    {
        /// <summary>
        /// lVerb is the number passed to DoVerb's iVerb; lpszVerbName is marshaled as a UTF-16
        /// string pointer.
        /// </summary>
        public int lVerb;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpszVerbName;
        public uint fuFlags;
        public uint grfAttribs;
    }

    [Flags]
    public enum OLEMISC : uint
    {
        /// <summary>
        /// Flag bits, so values combine with bitwise OR, e.g. OLEMISC_STATIC | OLEMISC_INSIDEOUT is
        /// 0x88.
        /// </summary>
        OLEMISC_RECOMPOSEONRESIZE = 0x00000001,
        OLEMISC_ONLYICONIC = 0x00000002,
        OLEMISC_INSERTNOTREPLACE = 0x00000004,
        OLEMISC_STATIC = 0x00000008,
        OLEMISC_CANTLINKINSIDE = 0x00000010,
        OLEMISC_CANLINKBYOLE1 = 0x00000020,
        OLEMISC_ISLINKOBJECT = 0x00000040,
        OLEMISC_INSIDEOUT = 0x00000080,
        OLEMISC_ACTIVATEWHENVISIBLE = 0x00000100,
        OLEMISC_RENDERINGISDEVICEINDEPENDENT = 0x00000200,
        OLEMISC_INVISIBLEATRUNTIME = 0x00000400,
        OLEMISC_ALWAYSRUN = 0x00000800,
        OLEMISC_ACTSLIKEBUTTON = 0x00001000,
        OLEMISC_ACTSLIKELABEL = 0x00002000,
        OLEMISC_NOUIACTIVATE = 0x00004000,
        OLEMISC_ALIGNABLE = 0x00008000,
        OLEMISC_SIMPLEFRAME = 0x00010000,
        OLEMISC_SETCLIENTSITEFIRST = 0x00020000,
        OLEMISC_IMEMODE = 0x00040000,
        OLEMISC_IGNOREACTIVATEWHENVISIBLE = 0x00080000,
        OLEMISC_WANTSTOMENUMERGE = 0x00100000,
        OLEMISC_SUPPORTSMULTILEVELUNDO = 0x00200000,
    }

    public enum OLEGETMONIKER : int
    {
        /// <summary>
        /// These start at 1, matching the native values; 0 is not a member.
        /// </summary>
        OLEGETMONIKER_ONLYIFTHERE = 1,
        OLEGETMONIKER_FORCEASSIGN = 2,
        OLEGETMONIKER_UNASSIGN = 3,
        OLEGETMONIKER_TEMPFORUSER = 4,
    }

    public enum OLEWHICHMK : int
    {
        OLEWHICHMK_CONTAINER = 1,
        OLEWHICHMK_OBJREL = 2,
        OLEWHICHMK_OBJFULL = 3,
    }

    public enum USERCLASSTYPE : int
    {
        USERCLASSTYPE_FULL = 1,
        USERCLASSTYPE_SHORT = 2,
        USERCLASSTYPE_APPNAME = 3,
    }
}
