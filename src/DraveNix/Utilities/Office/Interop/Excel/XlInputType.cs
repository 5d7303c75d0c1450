using System;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    /// <summary>
    /// The Type argument of Application.InputBox: the kinds of input accepted, added together
    /// (e.g. xlRange | xlText).
    /// </summary>
    [Flags]
    public enum XlInputType
    {
        xlFormula = 0,
        xlNumber = 1,
        xlText = 2,
        xlBoolean = 4,
        xlRange = 8,
        xlError = 16,
        xlArray = 64
    }
}
