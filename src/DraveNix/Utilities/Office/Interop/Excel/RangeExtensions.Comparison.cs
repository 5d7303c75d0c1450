/*
 * Compares Excel ranges on one sheet in three ways. Equivalent matches their absolute A1 address
 * strings. Same asks whether two ranges cover the same cells even when their areas are split or
 * ordered differently. Contains asks whether the second range lies inside the first. Each public
 * method gives true for one instance or two nulls and false for a single null, then false when
 * AcceptCompare sees different Worksheet objects. Same escalates from the address test to a
 * bounding box and then to IsIntersectSame, which calls Same again on each area.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Linq;

namespace DraveNix.Utilities.Office.Interop.Excel
{
    public static partial class RangeExtensions
    {
        public static bool Equivalent(this Range range, Range another)
        {
            // null か同一のインスタンスか
            if (ReferenceEquals(range, another) || range is null || another is null)
            {
                return ReferenceEquals(range, another);
            }

            if (!AcceptCompare(range, another))
            {
                return false;
            }

            var value = range.GetEquivalentKey();
            var anotherValue = another.GetEquivalentKey();
            return value == anotherValue;
        }

        public static bool Same(this Range range, Range another)
        {
            // null か同一のインスタンスか
            if (ReferenceEquals(range, another) || range is null || another is null)
            {
                return ReferenceEquals(range, another);
            }

            if (!AcceptCompare(range, another))
            {
                return false;
            }

            var isEquivalent = range.Equivalent(another);
            // Equal addresses settle it. When both ranges are single rectangles, unequal addresses
            // mean different cells, so false is final too. Only multi-area ranges go on, because
            // their address lists depend on area order, as in "A1,B2" against "B2,A1".
            if (isEquivalent || (range.Areas.Count == 1 && another.Areas.Count == 1))
            {
                return isEquivalent;
            }

            if (!range.GetAreasRowColumn().SequenceEqual(another.GetAreasRowColumn()))
            {
                return false;
            }

            // Every area of each range must lie wholly inside the other range, in both directions,
            // for the two cell sets to match.
            return range.IsIntersectSame(another) && another.IsIntersectSame(range);
        }

        public static bool Contains(this Range range, Range another)
        {
            // null か同一のインスタンスか
            if (ReferenceEquals(range, another) || range is null || another is null)
            {
                return ReferenceEquals(range, another);
            }

            if (!AcceptCompare(range, another))
            {
                return false;
            }

            // True when every area of another, intersected with range, gives back that same area.
            // An area with no overlap intersects to null and fails.
            return another.IsIntersectSame(range);
        }

        private static bool AcceptCompare(this Range range, Range another)
        {
            // Sheets are compared by object reference, so two ranges are comparable only when both
            // Worksheet properties return the very same object.
            return ReferenceEquals(range.Worksheet, another.Worksheet);
        }

        private static int[] GetAreasRowColumn(this Range range)
        {
            // Bounding box as {first column, first row, column after the last, row after the
            // last}. For example, areas B2:C3 and E5 give {2, 2, 6, 6}. The seed array is new on
            // each call and is updated in place.
            return range.FlatAreas().Aggregate(new[] { int.MaxValue, int.MaxValue, int.MinValue, int.MinValue }, (accum, r) =>
            {
                var column = r.Column;
                var row = r.Row;
                var columnCount = r.Columns.Count;
                var rowCount = r.Rows.Count;

                accum[0] = Math.Min(accum[0], column);
                accum[1] = Math.Min(accum[1], row);
                accum[2] = Math.Max(accum[2], column + columnCount);
                accum[3] = Math.Max(accum[3], row + rowCount);
                return accum;
            });
        }

        private static string GetEquivalentKey(this Range range)
        {
            // The style is fixed to A1 and External is left unset, so the key does not depend on
            // the application's reference style.
            return range.GetAddress
            (
                XlReferenceType.xlAbsolute,
                XlReferenceStyle.xlA1,
                External: null,
                RelativeTo: null
            );
        }

        private static bool IsIntersectSame(this Range range, Range another)
        {
            var application = range.Application;
            foreach (Range item in range.FlatAreas())
            {
                var intersect = application.Intersect(item, another);
                if (!item.Same(intersect))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Value, Value2 and Formula give a scalar for a single cell. That scalar is stored at [1,
        /// 1] of a new 1-based array, so callers index from 1 either way.
        /// </summary>
        private static object[,] ToArray(this object value, Range range)
        {
            if (!(value is object[,] array))
            {
                array = (object[,])Array.CreateInstance(typeof(object)
                    , new[] { range.Columns.Count, range.Rows.Count }
                    , new[] { 1, 1 }
                );
                if (array.GetLength(0) > 0 && array.GetLength(1) > 0)
                {
                    array[1, 1] = value;
                }
            }
            return array;
        }
    }
}
