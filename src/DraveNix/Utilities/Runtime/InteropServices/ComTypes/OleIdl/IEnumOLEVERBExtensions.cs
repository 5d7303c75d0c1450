/*
 * Turns an IEnumOLEVERB into a lazy sequence, fetching up to celt verbs per Next call and yielding
 * them one by one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.OleIdl
{
    /// <summary>
    /// IEnumOLEVERBの拡張メソッドです。
    /// </summary>
    public static class IEnumOLEVERBExtensions
    {
        /// <summary>
        /// 動詞を列挙します。<paramref name="celt"/> 個ずつ取得し、空の取得で終わります。
        /// </summary>
        public static IEnumerable<OLEVERB> GetEnumerable(this IEnumOLEVERB en, int celt = 10)
        {
            // Being inside an iterator, this check runs on the first MoveNext, not when
            // GetEnumerable is called.
            if (celt < 1)
                throw new ArgumentException("celt is greater than 1.", nameof(celt));

            var buffer = new OLEVERB[celt];
            var fetched = new int[1];
            for (; ; )
            {
                // Reset before each call so an enumerator that writes no count ends the loop
                // rather than repeating the previous batch.
                fetched[0] = 0;
                var hr = en.Next(celt, buffer, fetched);
                if (HResult.Failed(hr))
                    Marshal.ThrowExceptionForHR(hr);
                if (fetched[0] == 0)
                    yield break;

                for (int i = 0; i < fetched[0]; ++i)
                    yield return buffer[i];
            }
        }
    }
}
