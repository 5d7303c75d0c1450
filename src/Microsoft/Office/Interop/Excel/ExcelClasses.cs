/*
 * Declares dispatch-based COM interfaces for Excel tables, table collections and range areas, plus
 * a CommandBars interface with FindControl and the button-state enum. ComImport and Guid bind each
 * interface to an existing COM type, so member calls go to the live Office object by DispId.
 * Callers get these interfaces by casting objects that the Excel object model returns, as
 * AbstractItemCommand does with Application.CommandBars before it calls FindControl and reads a
 * button's State.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

#pragma warning disable 1591
namespace Microsoft.Office.Interop.Excel {
	/// <summary>
	/// These are local COM type declarations, compiled into the Office stand-in, whose classes
	/// implement them. Each DispId and GUID equals the library's values.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport()]
	[Guid("00024470-0000-0000-C000-000000000046")]
	public interface ListObjects : IEnumerable {
		[DispId(118)]
		int Count {
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(118)]
			get;
		}
		/// <summary>
		/// The key is marshalled as a VARIANT, so the index value may be of any VARIANT-compatible
		/// type, and the table comes back as a COM interface pointer.
		/// </summary>
		[DispId(170)]
		ListObject this[[In][MarshalAs(UnmanagedType.Struct)] object Index] {
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(170)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Every parameter is optional: SourceType defaults to xlSrcRange and the header flag to
		/// xlGuess, while omitted object arguments are passed as missing values.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(181)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ListObject AddEx([Optional][DefaultParameterValue(XlListObjectSourceType.xlSrcRange)][In] XlListObjectSourceType SourceType, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Source, [Optional][In][MarshalAs(UnmanagedType.Struct)] object LinkSource, [Optional][DefaultParameterValue(XlYesNoGuess.xlGuess)][In] XlYesNoGuess XlListObjectHasHeaders, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Destination, [Optional][In][MarshalAs(UnmanagedType.Struct)] object TableStyleName);
	}

	[ComImport()]
	[Guid("00024471-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[DefaultMember("_Default")]
	public interface ListObject {
		/// <summary>
		/// DispId 0 makes this the default member, the same one DefaultMember names, so late-bound
		/// access without a member name reads this string.
		/// </summary>
		[DispId(0)]
		string _Default {
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(117)]
		void Delete();
		/// <summary>
		/// DataBodyRange covers only the data rows, while Range covers the whole table.
		/// </summary>
		[DispId(705)]
		Range DataBodyRange {
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(705)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(197)]
		Range Range {
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(197)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

	}


	[ComImport()]
	[Guid("00020860-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[DefaultMember("_Default")]
	public interface Areas : IEnumerable {
		[DispId(118)]
		int Count {
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(118)]
			get;
		}

	}
}

namespace Microsoft.Office.Core {

	[ComImport()]
	[Guid("000C0302-0000-0000-C000-000000000046")]
	[DefaultMember("Item")]
	public interface _CommandBars : _IMsoDispObj, IEnumerable {
		/// <summary>
		/// All four search criteria are optional VARIANTs, so a call that names only Id passes the
		/// other three as missing.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809352)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CommandBarControl FindControl([Optional][In][MarshalAs(UnmanagedType.Struct)] object Type, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Id, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Tag, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Visible);
	}

	public enum MsoButtonState {
		/// <summary>
		/// msoButtonUp is 0 and msoButtonDown is -1, so the values are not in order; compare
		/// against the named members.
		/// </summary>
		msoButtonUp,
		msoButtonDown = -1,
		msoButtonMixed = 2
	}
}
#pragma warning restore 1591
