/*
 * Containment and story tests for Word ranges, used to find the outermost field covering a range.
 * GetOuterField scans every field in the range's whole story and keeps a match only if it encloses
 * the previous match. EqualsStory compares ranges by story type and by how many linked story
 * ranges follow each one. Two null ranges compare equal, one null compares unequal, and IsCollapse
 * treats null as collapsed.
 */
namespace DraveNix.Utilities.Office.Interop.Word
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Office.Interop.Word;

    public static class RangeExtensions
    {
        /// <summary>
        /// <see cref="Range.Collapse(ref object)"/>
        /// </summary>
        /// <remarks>
        /// new 用メソッド
        /// </remarks>
        /// <param name="range">範囲オブジェクト</param>
        /// <param name="Direction">折りたたむ位置の指定</param>
        public static void CollapseEx(this Range range, WdCollapseDirection Direction = WdCollapseDirection.wdCollapseStart)
        {
            range.Collapse(Direction);
        }

        /// <summary>
        /// 指定した範囲が指定した範囲内にあるかどうか判別する
        /// </summary>
        /// <param name="range">基準となる範囲オブジェクト</param>
        /// <param name="target">対象の範囲オブジェクト</param>
        /// <param name="equalsStory">selfとtargetのストーリー末尾が同じかを判定条件に加えるか</param>
        /// <returns>判別結果</returns>
        public static bool InRangeEx(this Range range, Range target, bool equalsStory = false)
        {
            if (range == null || target == null)
                return range == target;

            // Held in a lambda so the story comparison, which walks the story chains of both
            // ranges, runs only when equalsStory is true and the position test has passed.
            Func<bool> equalStoryPredicate = () => !equalsStory || range.EqualsStory(target);

            // A collapsed range is tested by document, story type and position, inclusive at both
            // ends: a point at 5 is inside 5..9, and so is a point at 9.
            if (!range.IsCollapse()) // 選択範囲とターゲットで独立して判定
                return range.InRange(target) && equalStoryPredicate();

            return range.Document == target.Document && range.StoryType == target.StoryType &&
                target.Start <= range.Start && range.End <= target.End && equalStoryPredicate();
        }

        /// <summary>
        /// 指定した範囲と指定した範囲の末尾のストーリーが同じかどうか判別する
        /// </summary>
        /// <param name="range">基準範囲オブジェクト</param>
        /// <param name="target">対象範囲オブジェクト</param>
        /// <returns>判定結果</returns>
        public static bool EqualsStory(this Range range, Range target)
        {
            if (range == null || target == null)
                return range == target;
            // For example, a range followed by two more linked story ranges has index 2 and
            // matches only another range of the same story type whose chain is also two long.
            return range.StoryType == target.StoryType && range.GetStoryRangeLastIndex() == target.GetStoryRangeLastIndex();
        }

        /// <summary>
        /// 範囲に続くストーリーの範囲を列挙する
        /// </summary>
        /// <param name="range">範囲オブジェクト</param>
        /// <returns>範囲列挙子</returns>
        public static IEnumerable<Range> GetNextStoryRanges(this Range range)
        {
            // Starts from the next story, so the range itself is not yielded; iteration ends when
            // NextStoryRange is null.
            for (Range next = range.NextStoryRange; next != null; next = next.NextStoryRange)
                yield return next;
        }

        /// <summary>
        /// 範囲の折りたたみ判定を返す
        /// </summary>
        /// <param name="range">範囲オブジェクト</param>
        /// <returns>範囲の折りたたみ判定結果</returns>
        public static bool IsCollapse(this Range range)
        {
            return (range == null || range.Start == range.End);
        }

        /// <summary>
        /// 後続のストーリー範囲の数を取得する
        /// </summary>
        /// <param name="range">範囲オブジェクト</param>
        /// <returns>後続のストーリー範囲の数</returns>
        public static int GetStoryRangeLastIndex(this Range range)
        {
            // Starting at -1 makes the range itself count as zero: no next story gives 0, and two
            // linked ranges after it give 2.
            int index = -1;
            for (Range current = range; current != null; current = current.NextStoryRange)
                index++;
            return index;
        }

        /// <summary>
        /// 範囲を含むフィールドを取得する
        /// </summary>
        /// <remarks>
        /// range にフィールドが含まれていなければ、nullが返る
        /// フィールドがネストしている場合は、最も外側のフィールドを返す
        /// </remarks>
        /// <param name="range">範囲オブジェクト</param>
        /// <returns>範囲を含むフィールド</returns>
        public static Field GetOuterField(this Range range)
        {
            if (range == null)
                return null;

            // A duplicate is widened so the caller's range is left unchanged while the search
            // covers every field in the story.
            Range findrange = range.Duplicate;
            findrange.WholeStory();
            return FindField(findrange.Fields, range);
        }

        private static Field FindField(Fields fields, Range range)
        {
            Field result = null;
            // A field matches when the range lies within its code or its non-empty result; a later
            // match replaces the kept field only when the kept field lies inside it.
            foreach (var f in fields.ToEnumerable())
                if (InFieldRange(range, f) && (result == null || InRange(result, f)))
                    result = f;
            return result;
        }

        private static bool InFieldRange(Range range, Field field)
        {
            // The code range is tested even when empty, while an empty result is skipped by the
            // overload below.
            return range.InRangeEx(field.Code) || InFieldRange(range, field.Result);
        }

        private static bool InFieldRange(Range range, Range fieldRange)
        {
            return !fieldRange.IsCollapse() && range.InRangeEx(fieldRange);
        }

        private static bool InRange(Field self, Field target)
        {
            if (self == null || target == null)
                return false;
            else if (self == target)
                return true;

            // A field compared with itself counts as enclosed; otherwise containment of either its
            // code or its result is enough.
            return self.Code.InRangeEx(target.Code) || self.Result.InRangeEx(target.Result);
        }

        private static bool IsInfomation(this Range range, WdInformation type, bool defaultValue)
        {
            if (range == null)
                return defaultValue;
            // Information returns an object; any value that is not a bool yields defaultValue.
            bool? value = range.Information[type] as bool?;
            return value ?? defaultValue;
        }
    }
}
