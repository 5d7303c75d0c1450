/*
 * Describes window size and position limits as five Point/Size fields laid out in declaration
 * order, with value equality over all five fields. Equals, GetHashCode and the two operators
 * agree, so equal structs hash alike.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser
{
    /// <summary>
    /// Fields are marshaled in declaration order with no padding, so reordering them changes the
    /// native layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MINMAXINFO
    {
        public Point ptReserved;
        public Size ptMaxSize;
        public Point ptMaxPosition;
        public Size ptMinTrackSize;
        public Size ptMaxTrackSize;

        public override bool Equals(object obj)
        {
            // Null or any other type yields false.
            if (!(obj is MINMAXINFO))
                return false;
            var other = (MINMAXINFO)obj;
            return EqualityComparer<Point>.Default.Equals(ptReserved, other.ptReserved)
                && EqualityComparer<Size>.Default.Equals(ptMaxSize, other.ptMaxSize)
                && EqualityComparer<Point>.Default.Equals(ptMaxPosition, other.ptMaxPosition)
                && EqualityComparer<Size>.Default.Equals(ptMinTrackSize, other.ptMinTrackSize)
                && EqualityComparer<Size>.Default.Equals(ptMaxTrackSize, other.ptMaxTrackSize);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                // Each field's hash is folded in by multiplying the running value by -1521134295
                // and adding; unchecked lets the products wrap instead of throwing.
                var hashCode = -70196793 * -1521134295 + EqualityComparer<Point>.Default.GetHashCode(ptReserved);
                hashCode = hashCode * -1521134295 + EqualityComparer<Size>.Default.GetHashCode(ptMaxSize);
                hashCode = hashCode * -1521134295 + EqualityComparer<Point>.Default.GetHashCode(ptMaxPosition);
                hashCode = hashCode * -1521134295 + EqualityComparer<Size>.Default.GetHashCode(ptMinTrackSize);
                return hashCode * -1521134295 + EqualityComparer<Size>.Default.GetHashCode(ptMaxTrackSize);
            }
        }

        /// <summary>
        /// Routes through Equals(object), so each comparison boxes the right operand.
        /// </summary>
        public static bool operator ==(MINMAXINFO mINMAXINFO1, MINMAXINFO mINMAXINFO2) => mINMAXINFO1.Equals(mINMAXINFO2);
        public static bool operator !=(MINMAXINFO mINMAXINFO1, MINMAXINFO mINMAXINFO2) => !(mINMAXINFO1 == mINMAXINFO2);
    }
}
