/*
 * Sorts objects by their label member and then by name, reading both through dynamic binding, so
 * any object whose label and name are strings or null can be compared.
 */
#pragma warning disable 1591

using System;
using System.Collections;

namespace SVFCloud.Excel.App.Converter {

    /// <summary>
    /// IComparerの実装サンプル
    /// Dynamic互換メソッド
    /// </summary>
    internal class DynamicJsonComparer : IComparer {
        /// <summary>
        /// labelで比較し、一致する場合はnameで比較します。
        /// </summary>
        /// <param name="x">比較対象1</param>
        /// <param name="y">比較対象2</param>
        /// <returns>比較結果</returns>
        public int Compare(Object x, Object y) {
            dynamic lhs = x;
            dynamic rhs = y;
            int value;

            value = CompareInternal(lhs.label, rhs.label);
            if (value != 0) {
                // labelが一致しなければその比較結果を返す。
                return value;
            }

            return CompareInternal(lhs.name, rhs.name);
        }
        
        
        private int CompareInternal(string lhs, string rhs) {
            if (lhs == null) {
                if (rhs == null) {
                    return 0; //null == null
                }
                // Null sorts after every non-null string: comparing null with "a" gives 1, which
                // puts the null last in ascending order.
                return 1; // null > non-null
            }

            if (rhs == null) {
                return -1; // non-null < null
            }

            // Ordinal comparison uses UTF-16 code units, so "B" sorts before "a" and the result
            // does not depend on the current culture.
            return String.Compare(lhs, rhs, StringComparison.Ordinal);
        }
    }
}

#pragma warning restore 1591
