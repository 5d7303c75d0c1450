using System;
using System.Linq;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public static class ApplicationExtensions
    {

        /// <summary>
        /// Each accessor returns null for a null application instead of throwing.
        /// </summary>
        public static Excel.Window GetActiveWindow(this Excel.Application application)
        {
            if (application == null)
            {
                return null;
            }
            return application.ActiveWindow;
        }

        public static Excel.ProtectedViewWindow GetActiveProtectedViewWindow(this Excel.Application application)
        {
            if (application == null)
            {
                return null;
            }
            return application.ActiveProtectedViewWindow;
        }

        public static Excel.Workbook GetActiveWorkbook(this Excel.Application application)
        {
            if (application == null)
            {
                return null;
            }
            return application.ActiveWorkbook;
        }

        public static object GetActiveSheet(this Excel.Application application)
        {
            if (application == null)
            {
                return null;
            }
            return application.ActiveSheet;
        }

        /// <summary>
        /// Unlike the other helpers this has no null check of its own and relies on GetActiveSheet
        /// returning null.
        /// </summary>
        public static Microsoft.Office.Interop.Excel.Worksheet GetActiveWorksheet(this Excel.Application application)
        {
            return WorksheetExtensions.ToWorksheet(application.GetActiveSheet());
        }

        /// <summary>
        /// Converts a reference from one reference style (<see cref="Excel.XlReferenceStyle.xlA1"/> or <see cref="Excel.XlReferenceStyle.xlR1C1"/>) to another.
        /// </summary>
        /// <param name="application">.NETでのメソッドの名刺に引数 this がついたメソッドのための参照。</param>
        /// <param name="Formula">A string representing a formula in the reference style specified by fromReferenceStyle.</param>
        /// <param name="FromReferenceStyle">The current reference style. See <see cref="Excel.XlReferenceStyle"/> for constants.</param>
        /// <param name="ToReferenceStyle">Optional. The reference style you want to convert to.</param>
        /// <param name="ToAbsolute">Optional. One of the following constants: xlAbsolute, xlAbsRowRelColumn, xlRelRowAbsColumn, or xlRelative.</param>
        /// <param name="RelativeTo">Optional. The upper-left cell of the reference to return.</param>
        /// <returns>A string representing a formula in the reference style specified by toReferenceStyle.</returns>
        public static string ConvertFormulaEx(this Excel.Application application
            , string Formula
            , Excel.XlReferenceStyle FromReferenceStyle
            , Excel.XlReferenceStyle ToReferenceStyle = XlReferenceStyleExtensions.Missing
            , Excel.XlReferenceType ToAbsolute = XlReferenceTypeExtensions.Missing
            , Excel.Range RelativeTo = null)
        {
            if (application == null)
                return null;
            // Int32.MinValue marks an omitted optional argument; ToArgument turns it into a value
            // Excel treats as missing.
            var ret = application.ConvertFormula(
                Formula, FromReferenceStyle, ToReferenceStyle.ToArgument(), ToAbsolute.ToArgument(), RelativeTo ?? Type.Missing);
            // ConvertFormula reports failure as an int error code instead of a string; it is
            // raised as an exception here so callers get only strings.
            if (ret is int)
            {
                System.Runtime.InteropServices.Marshal.ThrowExceptionForHR((int)ret);
            }
            return (string)ret;
        }

        /// <summary>
        /// Displays a dialog box that can be used to get input from the user. The dialog box contains a text box with a caption that optionally turns it into an input-style dialog box.
        /// </summary>
        /// <param name="application">.NETでのメソッドの名刺に引数 this がついたメソッドのための参照。</param>
        /// <param name="Prompt">Required. The message to be displayed in the dialog box.</param>
        /// <param name="Title">Optional. The title for the message box.</param>
        /// <param name="Default">Optional. A value that’s displayed in the edit box when the box is first displayed.</param>
        /// <param name="Left">Optional. Left; if specified, sets the left edge of the dialog box, in points, relative to the left edge of the screen.</param>
        /// <param name="Top">Optional. Tpp; if specified, sets the top edge of the dialog box, in points, relative to the top edge of the screen.</param>
        /// <param name="HelpFile">Optional. The path of the Help file for this input box.</param>
        /// <param name="HelpContextID">Optional. The ID of the Help topic.</param>
        /// <param name="Type">
        /// Optional. Determines the return type. See <see cref="XlInputType"/> for constants. If it's omitted, the input box returns text.
        /// xlNumber                              1   Number
        /// xlText                                2   Text (the default)
        /// xlLogical                             4   Logical
        /// xlReference                           8   Reference
        /// xlFormula                            16   Formula
        /// xlArray                              64   Array
        /// You can calculate the type argument by adding the values that represent the data types you want to be returned. For example, to use the input box to get cell references or text. set type equal to 8 + 2 (or use the constant defined by the sum, 10).
        /// </param>
        /// <returns>The value entered in the dialog box. The return type is specified by Type. Returns False if the user cancels the dialog box.</returns>
        public static object InputBoxEx(this Excel.Application application
            , string Prompt
            , string Title = null
            , object Default = null
            , int? Left = null
            , int? Top = null
            , object HelpFile = null
            , object HelpContextID = null
            , XlInputType? Type = null)
        {
            // Returns false, the same value InputBox gives on cancel, so a null application looks
            // like a cancelled dialog.
            if (application == null)
                return false;
            var theDefault = Default;
            // A Range default is turned into an absolute local address text when Type is given and
            // the masked bits differ from xlFormula.
            if(Type.HasValue && ((Type & XlInputType.xlRange) != XlInputType.xlFormula) && theDefault is Excel.Range)
            {
                theDefault = ((Excel.Range)theDefault).GetAddressLocal(Excel.XlReferenceType.xlAbsolute, XlReferenceStyleExtensions.Missing);
            }
            // The enum goes out as a plain int; omitted means Excel's default text input.
            var theType = Type.HasValue ? (object)(int)Type.Value : System.Type.Missing;
            return application.InputBox(
                Prompt
                , Title ?? System.Type.Missing
                , theDefault ?? System.Type.Missing
                , Left.HasValue ? (object)Left.Value : System.Type.Missing
                , Top.HasValue ? (object)Top.Value : System.Type.Missing
                , HelpFile ?? System.Type.Missing
                , HelpContextID ?? System.Type.Missing
                , theType);
        }

    }

}
