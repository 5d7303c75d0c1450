using System.Configuration;

namespace DraveNix.Utilities.Configuration
{
    /// <summary>
    /// ユーザー設定のセクションを保護するためのクラスです。グループがない場合は <see cref="UserSettingsGroup"/> を作成します。
    /// </summary>
    public class UserSettingsSectionProtector : ConfigurationSectionProtector
    {
        /// <summary>
        /// 構成セクショングループの新しいインスタンスを作成します。
        /// </summary>
        /// <returns><see cref="UserSettingsGroup"/> の新しいインスタンス。</returns>
        protected override ConfigurationSectionGroup CreateSectionGroup()
        {
            return new UserSettingsGroup();
        }
    }
}
