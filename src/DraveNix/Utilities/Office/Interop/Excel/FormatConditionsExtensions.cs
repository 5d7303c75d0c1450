using System;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public static class FormatConditionsExtensions
    {

        /// <summary>
        /// 指定された条件付き書式を追加します。
        /// </summary>
        /// <param name="Type">
        /// 条件のタイプ。
        /// <see cref="Excel.XlFormatConditionType"/>
        /// </param>
        /// <param name="Operator">
        /// 式の前半の部分。
        /// <see cref="Excel.XlFormatConditionOperator"/>
        /// </param>
        /// <param name="Formula1">
        /// 演算子に対する式または値。
        /// </param>
        /// <param name="Formula2">
        /// 演算子に対する式または値。
        /// </param>
        /// <param name="String">
        /// テキストまたは日付のある条件の場合は文字列が使用されます。テキスト演算子を見て下さい。
        /// </param>
        /// <param name="TextOperator">
        /// テキストまたは日付条件のオペレータ。
        /// <see cref="Excel.XlTextOperator"/>
        /// </param>
        /// <param name="DateOperator">
        /// 日付条件のオペレータ。
        /// </param>
        /// <param name="ScopeType">
        /// スコープ内のセルの条件付き書式。
        /// <see cref="Excel.XlFormatConditionScopeType"/>
        /// </param>
        public static Excel.FormatCondition AddEx(this Excel.FormatConditions formatConditions
            , Excel.XlFormatConditionType Type
            , object Operator = null
            , object Formula1 = null
            , object Formula2 = null
            , object String = null
            , object TextOperator = null
            , object DateOperator = null
            , object ScopeType = null)
        {
            if (formatConditions == null)
                return null;
            // Each null optional argument goes out as Type.Missing so Excel applies its own
            // default.
            return (Excel.FormatCondition)formatConditions.Add(Type
                , Operator ?? System.Type.Missing
                , Formula1 ?? System.Type.Missing
                , Formula2 ?? System.Type.Missing
                , String ?? System.Type.Missing
                , TextOperator ?? System.Type.Missing
                , DateOperator ?? System.Type.Missing
                , ScopeType ?? System.Type.Missing);
        }

    }

}
