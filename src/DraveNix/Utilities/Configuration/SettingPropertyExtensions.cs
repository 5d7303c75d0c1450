using System;
using System.Configuration;

namespace DraveNix.Utilities.Configuration
{
    /// <summary>
    /// <see cref="SettingsProperty"/> のための拡張メソッドを提供します。
    /// </summary>
    public static class SettingPropertyExtensions
    {
        /// <summary>
        /// プロパティから属性を取得します。
        /// </summary>
        /// <typeparam name="T">属性の型。</typeparam>
        /// <param name="property">属性を取得する <see cref="SettingsProperty"/>。</param>
        /// <param name="key">取得する属性のキー。</param>
        /// <returns>属性。なければ <c>null</c>。</returns>
        public static T GetAttribute<T>(this SettingsProperty property, object key = null) where T : class
        {
            if (property == null)
                throw new ArgumentNullException("property");

            // Looked up by the attribute type unless a key is given; if the entry is missing or
            // not a T, the result is null.
            return property.Attributes[key ?? typeof(T)] as T;
        }

        #region 検査プロパティ

        /// <summary>
        /// 指定された <see cref="SettingsProperty"/> が、ユーザー単位であるかどうかを判断します。
        /// </summary>
        /// <param name="property">This methods applies to <see cref="SettingsProperty"/></param>
        /// <returns>True if the setting is user scoped; false if the setting is application scoped.</returns>
        public static bool IsUserScope(this SettingsProperty property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            return property.GetAttribute<UserScopedSettingAttribute>() != null;
        }

        /// <summary>
        /// 指定された <see cref="SettingsProperty"/> が、アブリケーション単位であるかどうかを判断します。
        /// </summary>
        /// <param name="property">This methods applies to <see cref="SettingsProperty"/></param>
        /// <returns>True if the setting is application scoped; false if the setting is user scoped.</returns>
        public static bool IsApplicationScope(this SettingsProperty property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            return property.GetAttribute<ApplicationScopedSettingAttribute>() != null;
        }

        /// <summary>
        /// 指定された <see cref="SettingsProperty"/> で、複数の PC で共有するかどうかを判断します。
        /// </summary>
        /// <remarks>共有しない場合はデプロイ効かないので Get なら例外、SET なら更新しないようにする対応が必要です。</remarks>
        /// <param name="property">This methods applies to <see cref="SettingsProperty"/></param>
        /// <returns>True if the setting is roaming; false if the setting is not roaming.</returns>
        public static bool IsRoamingSetting(this SettingsProperty property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            // ClickOnce deployments are always reported as not roaming, whatever the attribute
            // says.
            if (AppDomain.CurrentDomain.IsClickOnceDeployed())
                return false;

            var settingsManageabilityAttribute = property.GetAttribute<SettingsManageabilityAttribute>();
            // True only when the attribute exists and its Roaming flag is not set; a property
            // without the attribute returns false.
            return settingsManageabilityAttribute != null &&
                (settingsManageabilityAttribute.Manageability & SettingsManageability.Roaming) == 0;
        }

        #endregion

        #region 操作

        /// <summary>
        /// デフォルトの値を取得します。
        /// </summary>
        /// <param name="property">この拡張メソッドは、<see cref="SettingsProperty" /> に適用されます。</param>
        /// <returns>プロパティのデフォルト値。</returns>
        public static object GetDefaultValue(this SettingsProperty property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            var specialSettingAttribute = property.GetAttribute<SpecialSettingAttribute>();
            // Connection string settings return their raw default string instead of a deserialized
            // value.
            if (specialSettingAttribute != null && specialSettingAttribute.SpecialSetting == SpecialSetting.ConnectionString)
            {
                string defaultValue = property.DefaultValue as string;
                if (defaultValue != null)
                    return defaultValue;

                // null だと特性がないプロパティ値を作るエラーになるので回避
                return string.Empty;
            }

            // この値は属性から見た値で設定の値ではない 
            var settingsPropertyValue = new SettingsPropertyValue(property);
            // Gives the deserialized default of the property, not its current stored value.
            return settingsPropertyValue.PropertyValue;
        }

        #endregion
    }
}
