/*
 * Wraps Word's Fields collection with an Add call that takes typed optional arguments, and with an
 * enumerator usable by foreach and LINQ.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraveNix.Utilities.Office.Interop.Word
{
    public static class FieldsExtensions
    {
        /// <summary>
        /// フィールドを挿入する
        /// </summary>
        /// <param name="fields">フィールドコレクションオブジェクト</param>
        /// <param name="Range">入力先の範囲</param>
        /// <param name="Type">フィールドの種類</param>
        /// <param name="Text">結果のフィールドに入力するテキスト（オプション）</param>
        /// <param name="PreserveFormatting">出力に現在の書式を保持するか（オプション）</param>
        /// <returns>追加したフィールドオブジェクト</returns>
        public static Field AddEx(this Fields fields, Range Range, WdFieldType Type = WdFieldType.wdFieldEmpty, string Text = null, bool PreserveFormatting = false)
        {
            if (fields == null)
                return null;
            // A null Text is passed as Type.Missing, so the COM call treats the text argument as
            // omitted rather than as an empty string.
            return fields.Add(Range, Type, Text ?? System.Type.Missing, PreserveFormatting);
        }

        /// <summary>
        /// フィールドをループ出来るように列挙子を返す
        /// </summary>
        /// <param name="fields">フィールドオブジェクト</param>
        /// <returns>フィールドループ列挙子</returns>
        public static IEnumerable<Field> ToEnumerable(this Fields fields)
        {
            // Cast is lazy; the COM collection is walked only when the result is iterated.
            return fields.Cast<Field>();
        }
    }
}
