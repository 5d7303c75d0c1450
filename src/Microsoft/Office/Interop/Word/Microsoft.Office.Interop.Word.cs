/*
 * Declares a subset of Word's COM interfaces so managed code can call Word through COM interop.
 * Each interface is ComImport with a Guid, so the runtime binds it to the matching COM interface
 * and sends every call through the runtime-callable wrapper. MarshalAs fixes the wire form:
 * strings travel as BSTR, loosely typed arguments as VARIANT, and object references as interface
 * pointers. Selection leads to Range and Application, and Range leads on to Fields and Find.
 * StoryRanges can be walked with foreach, and UndoRecord brackets edits.
 */
namespace Microsoft.Office.Interop.Word
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM type declarations, compiled into the Office stand-in, whose classes implement them. Each
    /// GUID and DispId matches the Word type library.
    /// </summary>
    [Guid("0002092F-0000-0000-C000-000000000046"), DefaultMember("Code")]
    [ComImport]
    public partial interface Field
    {
        /// <summary>
        /// DispId 0 is the COM default member, matching DefaultMember("Code"), and returns the
        /// field's code as a Range.
        /// </summary>
        [DispId(0)]
        Range Code { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    /// <summary>
    /// Only the hit-highlight members of Find are declared, so only these can be called through
    /// this interface.
    /// </summary>
    [Guid("000209B0-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Find
    {
        /// <summary>
        /// Every argument is a VARIANT passed by reference, and only FindText is required. Because
        /// this is a ComImport interface, C# lets callers drop the ref keyword and leave out any
        /// Optional argument, which is then sent as missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1bd)]
        bool HitHighlight([In, MarshalAs(UnmanagedType.Struct)] ref object FindText, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object HighlightColor, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object TextColor, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchCase, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchWholeWord, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchPrefix, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchSuffix, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchPhrase, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchWildcards, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchSoundsLike, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchAllWordForms, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchByte, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchFuzzy, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchKashida, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchDiacritics, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchAlefHamza, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object MatchControl, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object IgnoreSpace, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object IgnorePunct, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object HanjaPhoneticHangul);
        /// <summary>
        /// Clears the highlighting that HitHighlight applied and reports success as a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1be)]
        bool ClearHitHighlight();
    }

    [Guid("0002095E-0000-0000-C000-000000000046"), DefaultMember("Text")]
    [ComImport]
    public partial interface Range
    {
        /// <summary>
        /// The default member: the range's text, converted between BSTR and string.
        /// </summary>
        [DispId(0)]
        string Text { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The fields that lie inside this range.
        /// </summary>
        [DispId(0x40)]
        Microsoft.Office.Interop.Word.Fields Fields { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// A Find object scoped to this range.
        /// </summary>
        [DispId(0x106)]
        Microsoft.Office.Interop.Word.Find Find { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Returns true when this range lies within the range passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x7e)]
        bool InRange([In, MarshalAs(UnmanagedType.Interface)] Microsoft.Office.Interop.Word.Range Range);
    }

    [Guid("00020975-0000-0000-C000-000000000046"), DefaultMember("Text")]
    [ComImport]
    public partial interface Selection
    {
        /// <summary>
        /// The default member: the selected text as a BSTR-marshalled string.
        /// </summary>
        [DispId(0)]
        string Text { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The selection's extent as a Range, which gives access to its fields and Find.
        /// </summary>
        [DispId(400)]
        Microsoft.Office.Interop.Word.Range Range { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The owning Word Application object.
        /// </summary>
        [DispId(0x3e8)]
        Microsoft.Office.Interop.Word.Application Application { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Inserts the given string at the selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1fb)]
        void TypeText([In, MarshalAs(UnmanagedType.BStr)] string Text);
    }

    [Guid("0002098C-0000-0000-C000-000000000046")]
    [ComImport]
    public partial interface StoryRanges : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM new-enum member. The custom marshaler wraps the returned
        /// IEnumVARIANT as a .NET IEnumerator, and new hides IEnumerable.GetEnumerator so foreach
        /// uses this COM-backed version.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Groups a series of edits into a single custom undo entry.
    /// </summary>
    [Guid("E598E358-2852-42D4-8775-160BD91B7244")]
    [ComImport]
    public interface UndoRecord
    {
        /// <summary>
        /// Opens the custom undo record labelled Name; edits made until EndCustomRecord form one
        /// undo step.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void StartCustomRecord([In, MarshalAs(UnmanagedType.BStr)] string Name = "");
        /// <summary>
        /// Closes the record opened by StartCustomRecord, so it must be called after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void EndCustomRecord();
    }
}
