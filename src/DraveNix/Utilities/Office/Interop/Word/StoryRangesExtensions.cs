using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace DraveNix.Utilities.Office.Interop.Word
{
    public static class StoryRangesExtensions
    {
        /// <summary>
        /// StoryRanges の StoryRange に foreach を実行するための IEnumerable を返す
        /// </summary>
        /// <param name="ranges">Story オブジェクト</param>
        /// <returns>ストーリー範囲列挙子</returns>
        public static IEnumerable<Range> ToEnumerable(this StoryRanges ranges)
        {
            // Lazy cast; only the first range of each story type is returned, linked ranges are
            // not.
            return ranges.Cast<Range>();
        }

        /// <summary>
        /// 指定したストーリーの範囲を列挙する
        /// </summary>
        /// <param name="ranges">ストーリー範囲オブジェクト</param>
        /// <param name="storyType">ストーリーの種類</param>
        /// <returns>範囲列挙子</returns>
        public static IEnumerable<Range> GetRanges(this StoryRanges ranges, WdStoryType storyType)
        {
            // Yields the first story range of the type followed by its linked ranges. Nothing is
            // yielded when the indexer returns null.
            var storyRange = ranges[storyType];
            if (storyRange != null)
            {
                yield return storyRange;
                foreach (var next in storyRange.GetNextStoryRanges())
                    yield return next;
            }
        }
    }
}
