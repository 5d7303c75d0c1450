/*
 * Supplies a description that is looked up at read time in the resources of the given type,
 * falling back to the key itself.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace DraveNix.Utilities.ComponentModel {
    /// <summary>
    /// Localize 化された説明属性を表します。
    /// </summary>
    public class LocalizedDescriptionAttribute : DescriptionAttribute {
        private readonly ResourceManager resourceManager;

        /// <summary>
        /// 新しい LocalizedDescriptionAttribute クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="resourceKey">使用するリソースのキー</param>
        /// <param name="resourceType">リソースの型</param>
        public LocalizedDescriptionAttribute(string resourceKey, Type resourceType) : base(resourceKey) {
            // The key stays in `DescriptionValue` through the base constructor, and the manager
            // looks it up under the current UI culture.
            this.resourceManager = new ResourceManager(resourceType);
        }

        /// <summary>
        /// ローカライズ化された説明を取得します。見つからない場合はキーを返します。
        /// </summary>
        public override string Description {
            // A missing resource gives null, so the key is returned instead; for key "Title" with
            // no entry, "Title" is shown.
            get { return resourceManager.GetString(DescriptionValue) ?? DescriptionValue; }
        }
    }
}
