using System;
using System.Collections.Generic;
using DraveNix.Utilities.Runtime.InteropServices.Win32.WinGDI;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinGDI
{
    /// <summary>論理パレット構造体</summary>
    public struct LOGPALETTE
    {
        /// <summary>パレット用のバージョン番号</summary>
        public ushort palVersion;

        /// <summary>palPalEntryの長さ</summary>
        public ushort palNumEntries;

        /// <summary>パレットエントリの配列</summary>
        public PALETTEENTRY[] palPalEntry;

        /// <summary>構造体のバイト数を返します。</summary>
        /// 
        /// <returns>バイト数</returns>
        public int GetSize()
        {
            return LOGPALETTEExtensions.GetSize(ref this);
        }

        /// <summary>
        /// 構造体のバイナリ値をメモリに書き込みます。
        /// </summary>
        /// 
        /// <param name="ptr">メモリのアドレス</param>
        public void Write(IntPtr ptr)
        {
            LOGPALETTEExtensions.Write(ref this, ptr);
        }

        /// <summary>
        /// メモリから構造体を読み込みます。
        /// </summary>
        /// 
        /// <param name="ptr">メモリのアドレス</param>
        public void Read(IntPtr ptr)
        {
            // This is passed by ref so the struct's own fields are overwritten. Calling it on a
            // copy, such as a value read from a property, changes only that copy.
            LOGPALETTEExtensions.Read(ref this, ptr);
        }


        /// <summary>
        /// 分析対象の<see cref="T:System.Object" />が、現在の<see cref="T:System.Object" />と等しいかどうかを判断します。
        /// </summary>
        /// <param name="obj">現在の<see cref="T:System.Object" />と比較する<see cref="T:System.Object" />。</param>
        /// <returns>指定した<see cref="T:System.Object" />が現在の<see cref="T:System.Object" />と等しい場合は、true。それ以外の場合はfalse。</returns>
        public override bool Equals(Object obj)
        {
            // Null or any other type gives false.
            if (!(obj is LOGPALETTE))
            {
                return false;
            }

            LOGPALETTE e = (LOGPALETTE)obj;
            // Arrays do not override Equals, so the default comparer compares palPalEntry by
            // reference. Two palettes holding equal entries in separate arrays are unequal.
            return this.palVersion == e.palVersion &&
                   this.palNumEntries == e.palNumEntries &&
                   EqualityComparer<PALETTEENTRY[]>.Default.Equals(this.palPalEntry, e.palPalEntry);
        }

        /// <summary>
        /// このインスタンスのハッシュコードを返します。
        /// </summary>
        /// <returns>
        /// <see cref="T:System.Int32" />.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // The unchecked block is needed because this constant product overflows int, and an
            // overflowing constant expression is a compile error.
            int hashCode = unchecked(-1464090139 * -1521134295 + this.palVersion.GetHashCode());
            hashCode = hashCode * -1521134295 + this.palNumEntries.GetHashCode();
            // The array hash is also reference-based, which keeps it consistent with Equals.
            hashCode = hashCode * -1521134295 + EqualityComparer<PALETTEENTRY[]>.Default.GetHashCode(this.palPalEntry);
            return hashCode;
        }

        /// <summary>
        /// 2 つの<see cref="LOGPALETTE"/>構造体が等しいかどうかを判断します。 
        /// </summary>
        /// <param name="logPalette1">左辺の<see cref="LOGPALETTE"/>。</param><param name="logPalette2">右辺の<see cref="LOGPALETTE"/>。</param>
        /// <returns>
        /// <see cref="T:System.Boolean"/>。
        /// </returns>
        public static bool operator ==(LOGPALETTE logPalette1, LOGPALETTE logPalette2)
        {
            // This boxes the right operand to reach Equals(Object).
            return logPalette1.Equals(logPalette2);
        }

        /// <summary>
        /// 2 つの<see cref="LOGPALETTE"/>構造体が異なっているかどうかを判断します。 
        /// </summary>
        /// <param name="logPalette1">左辺の<see cref="LOGPALETTE"/>。</param><param name="logPalette2">右辺の<see cref="LOGPALETTE"/>。</param>
        /// <returns>
        /// <see cref="T:System.Boolean"/>。
        /// </returns>
        public static bool operator !=(LOGPALETTE logPalette1, LOGPALETTE logPalette2)
        {
            return !(logPalette1 == logPalette2);
        }
    }
}
