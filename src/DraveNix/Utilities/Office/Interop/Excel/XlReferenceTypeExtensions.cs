/*
 * Applies the same Missing sentinel pattern to XlReferenceType and adds a split into row and
 * column absoluteness for Range address calls. xlAbsolute gives true for both. xlAbsRowRelColumn
 * gives true and false, and xlRelRowAbsColumn gives false and true. xlRelative and Missing give
 * false for both.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    public static class XlReferenceTypeExtensions
    {
        public const XlReferenceType Missing = (XlReferenceType)int.MinValue;

        public static bool IsMissing(this XlReferenceType type)
        {
            return type == Missing;
        }

        public static object ToArgument(this XlReferenceType type)
        {
            return type.ToArgument(Type.Missing);
        }

        public static object ToArgument(this XlReferenceType type, object missingValue)
        {
            return type.IsMissing() ? missingValue : type;
        }

        public static bool IsRowAbsolute(this XlReferenceType type)
        {
            return type == XlReferenceType.xlAbsolute || type == XlReferenceType.xlAbsRowRelColumn;
        }

        public static bool IsColumnAbsolute(this XlReferenceType type)
        {
            return type == XlReferenceType.xlAbsolute || type == XlReferenceType.xlRelRowAbsColumn;
        }
    }
}
