/*
 * int.MinValue cast to XlReferenceStyle serves as Missing, a value no real style has, so
 * enum-typed optional parameters can mean "not given". ToArgument turns Missing into Type.Missing
 * or a chosen value and passes any other style through boxed.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    public static class XlReferenceStyleExtensions
    {
        public const XlReferenceStyle Missing = (XlReferenceStyle)int.MinValue;

        public static bool IsMissing(this XlReferenceStyle style)
        {
            return style == Missing;
        }

        public static object ToArgument(this XlReferenceStyle style)
        {
            return style.ToArgument(Type.Missing);
        }

        public static object ToArgument(this XlReferenceStyle style, object missingValue)
        {
            return style.IsMissing() ? missingValue : style;
        }
    }
}
