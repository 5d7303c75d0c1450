/*
 * Computes the full text range of a Word field, braces included, and uses that range to find the
 * outermost field enclosing a given field.
 */
using System;

namespace DraveNix.Utilities.Office.Interop.Word
{
    using Microsoft.Office.Interop.Word;

    public static class FieldExtensions
    {
        /// <summary>
        /// フィールドの範囲を取得
        /// </summary>
        /// <remarks>
        /// { で始まり、} で終わる範囲が返る
        /// </remarks>
        /// <param name="field">フィールドオブジェクト</param>
        /// <returns>フィールドオブジェクトの範囲</returns>
        public static Range GetOuterRange(this Field field)
        {
            if (field == null)
                return null;

            var range = field.Code;
            // The code range begins just after the opening brace, so moving Start back one
            // character takes in the '{'.
            range.Start -= 1; // '{'

            var result = field.Result;
            range.End = result.End;
            // For example, with code at 10..20 and a result at 22..25, the range becomes 9..26;
            // with a collapsed result at 22..22 it stays 9..22.
            if (!result.IsCollapse()) // 展開し終わった選択は 1 文字余分に含まれている
                range.End += 1; // '}'

            return range;
        }

        /// <summary>
        /// フィールドを取得
        /// </summary>
        /// <remarks>
        /// { で始まり、} で終わるフィールドを含むフィールドが返る
        /// </remarks>
        /// <param name="field">フィールドオブジェクト</param>
        /// <returns>フィールドオブジェクト</returns>
        public static Field GetOuterField(this Field field)
        {
            if (field == null)
                return null;

            return field.GetOuterRange().GetOuterField();
        }
    }
}
