using System;
using System.Collections.Generic;


namespace SVFCloud.Collections
{
    /// <summary>
    /// Java 互換の文字列の序列比較処理を提供します。
    /// </summary>
    public class JavaCompatOrdinalComparer : IComparer<string>
    {
        #region IComparer<T> メンバ
        /// <summary>
        /// 2 つのオブジェクトを比較し、相対的な順序を示す値を返します。
        /// </summary>
        /// <param name="lhs">比較する最初のオブジェクト。</param>
        /// <param name="rhs">比較する 2 番目のオブジェクト。</param>
        /// <returns>序数。
        /// 次の表のような結果を示す値。
        ///     <para>値</para>          
        ///     <para>説明</para>
        ///     <para>負の整数</para>    
        ///     <para><paramref name="lhs"/> が <paramref name="rhs"/> より小さい。</para>
        ///     <para>0</para>           
        ///     <para><paramref name="lhs"/> と <paramref name="rhs"/> は等しい。</para>
        ///     <para>正の整数</para>    
        ///     <para><paramref name="lhs"/> が <paramref name="rhs"/> より大きい。</para>
        /// </returns>
        public int Compare(string lhs, string rhs)
        {
            // Nulls sort after every non-null string. Two nulls fall through to string.Compare,
            // which treats them as equal.
            if (lhs == null)
            {
                if (rhs != null) { return 1; }
            }
            else if (rhs == null) { return -1; }
            // Ordinal compares UTF-16 code units one by one, as Java's String.compareTo does. For
            // example, "Z" (0x5A) sorts before "a" (0x61), which culture-aware sorting would
            // reverse.
            return string.Compare(lhs, rhs, StringComparison.Ordinal);
        }
        #endregion
    }
}
