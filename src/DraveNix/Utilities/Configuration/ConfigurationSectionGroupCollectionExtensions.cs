using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace DraveNix.Utilities.Configuration
{
    /// <summary>
    /// <see cref="ConfigurationSectionGroupCollection"/> のための拡張メソッドを提供します。
    /// </summary>
    public static class ConfigurationSectionGroupCollectionExtensions
    {
        /// <summary>
        /// <see cref="ConfigurationSectionGroupCollection"/> を走査可能なコレクションに変換します。
        /// </summary>
        /// <param name="sectionGroups">変換する <see cref="ConfigurationSectionGroupCollection"/> を指定します。</param>
        /// <returns>走査可能なコレクションを返します。</returns>
        public static IEnumerable<ConfigurationSectionGroup> ToEnumerable(this ConfigurationSectionGroupCollection sectionGroups)
        {
            // Enumeration is deferred, so changing the collection while iterating may throw.
            return sectionGroups.Cast<ConfigurationSectionGroup>();
        }
    }
}
