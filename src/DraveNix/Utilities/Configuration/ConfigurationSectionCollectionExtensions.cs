using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace DraveNix.Utilities.Configuration
{
    /// <summary>
    /// <see cref="ConfigurationSectionCollection"/> のための拡張メソッドを提供します。
    /// </summary>
    public static class ConfigurationSectionCollectionExtensions
    {
        /// <summary>
        /// <see cref="ConfigurationSectionCollection"/> を走査可能なコレクションに変換します。
        /// </summary>
        /// <param name="sections">変換する <see cref="ConfigurationSectionCollection"/> を指定します。</param>
        /// <returns>走査可能なコレクションを返します。</returns>
        public static IEnumerable<ConfigurationSection> ToEnumerable(this ConfigurationSectionCollection sections)
        {
            // Cast enumerates the collection and casts every item; it throws InvalidCastException
            // if an item is not a ConfigurationSection.
            return sections.Cast<ConfigurationSection>();
        }
    }
}
