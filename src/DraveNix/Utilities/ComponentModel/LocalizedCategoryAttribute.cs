using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Text;

namespace DraveNix.Utilities.ComponentModel {
    /// <summary>
    /// Localize 化されたカテゴリー属性を表します。
    /// </summary>
    public class LocalizedCategoryAttribute : CategoryAttribute {
        /// <summary>
        /// "{0}" passes the key through unchanged.
        /// </summary>
        private const string DEFAULT_RESOURCE_KEY_FORMAT = "{0}";

        private readonly ResourceManager resourceManager;
        private readonly string resourceKeyFormat;

        /// <summary>
        /// 新しい LocalizedCategoryAttribute クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="resourceKey">使用するリソースのキー</param>
        /// <param name="resourceType">リソースの型</param>
        /// <param name="resourceKeyFormat">リソースのキーのフォーマット</param>
        public LocalizedCategoryAttribute(string resourceKey, Type resourceType, string resourceKeyFormat = null)
            : this(resourceKey, resourceKeyFormat, new ResourceManager(resourceType)) { }
        /// <summary>
        /// 新しい LocalizedCategoryAttribute クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="resourceKey">使用するリソースのキー</param>
        /// <param name="baseName">グローバリゼーションがサポートされた埋め込みリソースに使用されるルート名。</param>
        /// <param name="assemblyType">baseName を位置を特定するために使用する型。</param>
        /// <param name="usingResourceSet">リソースの取得時に使用する RuntimeResourceSet</param>
        /// <param name="resourceKeyFormat">リソースのキーのフォーマット</param>
        public LocalizedCategoryAttribute(string resourceKey, string baseName, Type assemblyType, Type usingResourceSet = null, string resourceKeyFormat = null)
            : this(resourceKey, resourceKeyFormat, new ResourceManager(baseName, Assembly.GetAssembly(assemblyType), usingResourceSet)) { }
        /// <summary>
        /// 新しい LocalizedCategoryAttribute クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="resourceKey">使用するリソースのキー</param>
        /// <param name="baseName">グローバリゼーションがサポートされた埋め込みリソースに使用されるルート名。</param>
        /// <param name="assemblyString">検索するアセンブリのファイル名</param>
        /// <param name="usingResourceSet">リソースの取得時に使用する RuntimeResourceSet</param>
        /// <param name="resourceKeyFormat">リソースのキーのフォーマット</param>
        public LocalizedCategoryAttribute(string resourceKey, string baseName, string assemblyString, Type usingResourceSet = null, string resourceKeyFormat = null)
            : this(resourceKey, resourceKeyFormat, new ResourceManager(baseName, Assembly.Load(assemblyString), usingResourceSet)) { }
        /// <summary>
        /// 新しい LocalizedCategoryAttribute クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="resourceKey">使用するリソースのキー</param>
        /// <param name="resourceKeyFormat">リソースのキーのフォーマット</param>
        /// <param name="resourceManager">リソースマネージャー</param>
        protected LocalizedCategoryAttribute(string resourceKey, string resourceKeyFormat, ResourceManager resourceManager) : base(resourceKey) {
            // Each public constructor builds its own ResourceManager. The Type overload uses that
            // type's full name as the base name and looks in that type's assembly.
            this.resourceManager = resourceManager;
            // A null format falls back to the default, so the key is used as given.
            this.resourceKeyFormat = resourceKeyFormat ?? DEFAULT_RESOURCE_KEY_FORMAT;
        }

        /// <summary>
        /// キー文字列をローカライズ化された文字列に変換する。
        /// </summary>
        /// <param name="key">キー文字列</param>
        /// <returns>ローカライズ化された文字列</returns>
        protected override string GetLocalizedString(string key) {
            // Example: the format "Category_{0}" with the key "Text" looks up "Category_Text". A
            // format with unbalanced braces throws FormatException.
            var keyStr = String.Format(resourceKeyFormat, key);
            // Uses the current UI culture. CategoryAttribute keeps the first result, so a later
            // culture change is not reflected in an attribute that has already been read.
            var result = resourceManager.GetString(keyStr);
            // A missing resource shows the raw key instead of an empty category.
            return result ?? key;
        }
    }
}
