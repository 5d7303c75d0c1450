/*
 * Turns the IEnumSTATDATA out-parameter calls into plain return values. GetEnumerable calls Next
 * over and over in batches of celt and yields each element until a batch comes back empty. Next
 * fills a buffer of celt elements and returns either that buffer or a trimmed copy; a failed
 * HRESULT becomes a COMException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes
{
    /// <summary>
    /// IEnumSTATDATAの拡張メソッドです。
    /// </summary>
    public static class IEnumSTATDATAExtensions
    {
        /// <summary>
        /// 現在登録されているアドバイスへの接続を列挙します。
        /// </summary>
        /// <param name="en">foreachで列挙する<see cref="IEnumSTATDATA"/></param>
        /// <param name="celt">一度に取得する要素数</param>
        /// <returns>接続を列挙する<see cref="IEnumerable{STATDATA}"/></returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="celt"/>が1未満です。
        /// </exception>
        /// <exception cref="COMException"><see cref="IEnumSTATDATA.Next"/>参照</exception>
        public static IEnumerable<STATDATA> GetEnumerable(this IEnumSTATDATA en, int celt = 10)
        {
            // This is an iterator method, so the check runs on the first MoveNext, not when
            // GetEnumerable is called.
            if (celt < 1)
                throw new ArgumentException("celt is greater than 1.", nameof(celt));

            for (; ; )
            {
                var items = en.Next(celt);
                // Only an empty batch stops the loop. A short batch, such as 3 of 10, still leads
                // to one more Next call, which then returns empty.
                if (items.Length == 0)
                    break;

                for (int i = 0; i < items.Length; ++i)
                    yield return items[i];
            }
        }

        /// <summary>
        /// アドバイス接続列挙子から次の要素を取得します。
        /// </summary>
        /// <param name="en">このメソッドを呼び出す<see cref="IEnumSTATDATA"/></param>
        /// <param name="celt">
        /// <para>一度に取得する要素数を指定します。</para>
        /// <para>0の場合、空を返す。</para>
        /// </param>
        /// <returns>
        /// <para>取得された要素はこの配列に格納されます。</para>
        /// <para>要素数はcelt以下です。列挙の終端に達した場合は空を返します。</para>
        /// </returns>
        /// <exception cref="COMException">
        /// <para>OLEが正しく初期化されていない、もしくは内部エラーが発生した場合</para>
        /// </exception>
        public static STATDATA[] Next(this IEnumSTATDATA en, int celt)
        {
            STATDATA[] buffer = new STATDATA[celt];
            // This one-element array receives the count that the COM call actually fetched.
            int[] pceltFetched = new int[1];

            var hr = en.Next(buffer.Length, buffer, pceltFetched);
            // S_FALSE with nothing fetched means the end of the enumeration. S_FALSE with some
            // elements fetched is not a failure, so it falls through to the trimming below.
            if (hr == HResult.S_FALSE && pceltFetched[0] == 0)
                return new STATDATA[0];
            if (HResult.Failed(hr))
                Marshal.ThrowExceptionForHR(hr);

            // A full batch returns the buffer as it is, with no copy.
            if (celt == pceltFetched[0])
                return buffer;

            // For example, celt 10 with 4 fetched gives a new array of 4, without the unused
            // default slots.
            var copy = new STATDATA[pceltFetched[0]];
            Array.Copy(buffer, copy, copy.Length);
            return copy;
        }

        /// <summary>
        /// アドバイス接続の現在の状態がコピーされた、新規の列挙子を取得します。
        /// </summary>
        /// <param name="en">列挙子をコピーしたい<see cref="IEnumSTATDATA"/>インターフェイスへのポインタ</param>
        /// <returns>アドバイス接続が等しい、新規の<see cref="IEnumSTATDATA"/>インターフェイスへのポインタ</returns>
        /// <exception cref="COMException">
        /// ・OLE ライブラリが正しく初期化されていません。もしくは、内部エラーが発生しています。<br />
        /// ・オブジェクトの複製ができないデータオブジェクトの場合。<br />
        /// E_NOTIMPL: 未対応の機能です。
        /// </exception>
        public static IEnumSTATDATA Clone(this IEnumSTATDATA en)
        {
            en.Clone(out var copy);
            return copy;
        }
    }
}
