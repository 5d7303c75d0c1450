using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
  /// <summary>Provides methods for adding, locating, and managing a collection of DocumentProperty objects.</summary>
  [ComImport]
  [Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")]
  public interface DocumentProperties: IEnumerable
  {
    /// <summary>
    /// PreserveSig is set only on this getter, so its failure result is not turned into an
    /// exception the way the other members' results are.
    /// </summary>
    [DispId(1)]
    object Parent {
      [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }
    /// <summary>
    /// This indexer is the default member (DispId 0), and the index is marshalled as a VARIANT, so
    /// it may be a number or a property name.
    /// </summary>
    [DispId(0)]
    DocumentProperty this[[In, MarshalAs(UnmanagedType.Struct)] object Index] {
      // LCIDConversion(1) places a locale ID at argument position 1, right after the index.
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [LCIDConversion(1)]
      get;
    }
    [DispId(4)]
    int Count {
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }
    /// <summary>Adds a name and value to the custom document properties of the document.</summary>
    /// <param name="Name">
    /// Required String. Specifies the name of the property.You cannot use a built-in property
    /// name in the Name parameter.If you do, a runtime error occurs.
    /// </param>
    /// <param name="LinkToContent">
    /// Required Boolean. True to have the name and value of the property automatically updated
    /// when the source is updated.The property must be linked to Microsoft Word content (LinkSource
    /// specifies the bookmark name).
    /// </param>
    /// <param name="Type">
    /// Optional Variant. Specifies the property type. On of MsoDocProperties. The default value
    /// is msoPropertyTypeString.
    /// </param>
    /// <param name="Value">Optional Variant. Specifies the value of the property.</param>
    /// <param name="LinkSource">
    /// Optional  Variant. Specifies the source of the content for the property as a named bookmark.
    /// If this property is specified, LinkToContent is ignored.
    /// </param>
    /// <returns>
    /// Returns a DocumentProperty object that represents a property in a Microsoft Word document.
    /// </returns>
    [return: MarshalAs(UnmanagedType.Interface)]
    [LCIDConversion(5)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    DocumentProperty Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] bool LinkToContent, [In, MarshalAs(UnmanagedType.Struct)] [Optional] object Type, [In, MarshalAs(UnmanagedType.Struct)] [Optional] object Value, [In, MarshalAs(UnmanagedType.Struct)] [Optional] object LinkSource);
    /// <summary>
    /// COM enumeration goes through this marshaler, which wraps the IEnumVARIANT the object
    /// returns, so foreach works over the collection.
    /// </summary>
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IEnumerator GetEnumerator();
    /// <summary>Returns an Application object that represents the host application.</summary>
    [DispId(1610743813)]
    object Application {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }
    /// <summary>Returns a 32-bit integer that indicates the application in which the object was created. Read-only Long.</summary>
    [DispId(1610743814)]
    int Creator {
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }
  }
}
