/*
 * Encrypts one named configuration section inside a named section group. It finds or creates the
 * group and the section, protects the section with the configured provider, marks it for forced
 * saving and writes the file through SaveForce. Virtual hooks control lookup and creation: by
 * default no group is created, while a missing section is created as a ClientSettingsSection.
 * Encrypt returns false when the group cannot be found or created, or when the section is already
 * protected or locked.
 */
using System.Configuration;

namespace DraveNix.Utilities.Configuration
{
    using Configuration = System.Configuration.Configuration;

    /// <summary>
    /// 構成セクションを保護するためのクラスです。  
    /// </summary>
    public class ConfigurationSectionProtector
    {
        /// <summary>
        /// 既定の暗号化プロバイダ名を取得します。
        /// </summary>
        public const string DEFAULT_PROTECTION_PROVIDER = "DataProtectionConfigurationProvider";

        /// <summary>
        /// セクショングループの名前を取得または設定します。
        /// </summary>
        /// <value>セクショングループの名前。</value>
        public string SectionGroupName
        {
            get;
            set;
        }

        /// <summary>
        /// 暗号化するセクションの名前を取得または設定します。
        /// </summary>
        /// <value>暗号化するセクションの名前。</value>
        public string SectionName
        {
            get;
            set;
        }

        /// <summary>
        /// 暗号化プロバイダの名前を取得または設定します。
        /// </summary>
        /// <value>暗号化プロバイダの名前。</value>
        public string ProtectionProvider
        {
            get;
            set;
        }

        /// <summary>
        /// セクションの保存方法を取得または設定します。
        /// </summary>
        /// <value>セクションの保存方法。</value>
        public ConfigurationSaveMode SaveMode
        {
            get;
            set;
        }

        /// <summary>
        /// 構成セクションを暗号化します。
        /// </summary>
        /// <param name="config">暗号化するセクションを検索する構成ファイル。</param>
        /// <returns>
        /// 構成セクションの暗号化を試み、構成ファイルへの保存を試みます。
        /// 結果が success の場合は <c>true</c>; error の場合は <c>false</c> を返します。
        /// </returns>
        public virtual bool Encrypt(Configuration config)
        {
            // A null here covers a missing group, a section that could not be created, and a
            // section that is already protected or locked.
            ConfigurationSection section = this.GetSection(config);
            if (section == null)
            {
                return false;
            }

            // Protection is applied in memory first; nothing is written to disk until SaveForce
            // runs.
            this.SetProtectionProvider(section);

            SectionInformation info = section.SectionInformation;
            // ForceSave makes the section get written even if the save mode would otherwise skip
            // it as unchanged.
            info.ForceSave = true;
            try
            {
                // Returns true after a successful save; exceptions from SaveForce propagate
                // instead of becoming false.
                config.SaveForce(this.SaveMode);
                return true;
            }
            finally
            {
                // ForceSave is reset even when saving throws, so the section does not stay marked
                // for later saves.
                info.ForceSave = false;
            }
        }

        /// <summary>
        /// 構成セクションを取得します。
        /// </summary>
        /// <param name="config">セクションを検索する構成ファイル。</param>
        /// <returns>
        /// 指定したセクション名が見つかり、保護されていない場合はセクションのインスタンス。
        /// 保護されている場合は <c>null</c> を返します。
        /// </returns>
        protected virtual ConfigurationSection GetSection(Configuration config)
        {
            ConfigurationSection section = this.GetSection(this.GetSectionGroup(config));

            // Already-encrypted sections are skipped, so encrypting an already encrypted section
            // produces null, and Encrypt then returns false.
            if (section == null || section.SectionInformation.IsProtected || section.ElementInformation.IsLocked)
            {
                return null;
            }

            return section;
        }

        /// <summary>
        /// 構成セクショングループを取得します。
        /// </summary>
        /// <param name="config">セクションを検索する構成ファイル。</param>
        /// <returns>
        /// 指定したグループ名が見つかった場合はグループのインスタンス。
        /// 見つからなかった場合は <c>null</c> を返します。
        /// </returns>
        protected virtual ConfigurationSectionGroup GetSectionGroup(Configuration config)
        {
            if (config == null)
            {
                return null;
            }

            // By default a missing group ends the lookup with null, because CreateSectionGroup
            // returns null unless a subclass overrides it.
            ConfigurationSectionGroup group = config.SectionGroups[this.SectionGroupName];
            if (group == null)
            {
                group = this.CreateSectionGroup();
                if (group == null)
                {
                    return null;
                }

                // A created group is added to config under SectionGroupName at once, before the
                // section lookup, and stays in memory even if a later step fails.
                config.SectionGroups.Add(this.SectionGroupName, group);
            }

            return group;
        }

        /// <summary>
        /// 構成セクショングループの新しいインスタンスを作成します。
        /// </summary>
        /// <returns>
        /// 構成セクショングループの新しいインスタンス。
        /// 指定しない場合は <c>null</c> を返します。
        /// </returns>
        protected virtual ConfigurationSectionGroup CreateSectionGroup()
        {
            return null;
        }

        /// <summary>
        /// 構成セクションを取得します。
        /// </summary>
        /// <param name="sectionGroup">セクションを検索する構成グループ。</param>
        /// <returns>
        /// 指定したセクション名が見つかった場合はセクションのインスタンス。
        /// 見つからなかった場合は <c>null</c> を返します。
        /// </returns>
        protected virtual ConfigurationSection GetSection(ConfigurationSectionGroup sectionGroup)
        {
            if (sectionGroup == null)
            {
                return null;
            }

            ConfigurationSection section = sectionGroup.Sections[this.SectionName];
            if (section == null)
            {
                // The default CreateSection returns a new ClientSettingsSection, so a missing
                // section is normally created and added to the group.
                section = this.CreateSection();
                if (section == null)
                {
                    return null;
                }

                sectionGroup.Sections.Add(this.SectionName, section);
            }

            return section;
        }

        /// <summary>
        /// 構成セクションの新しいインスタンスを作成します。  
        /// </summary>
        /// <returns>
        /// 構成セクションの新しいインスタンス。
        /// 指定しない場合は <c>null</c> を返します。
        /// </returns>
        protected virtual ConfigurationSection CreateSection()
        {
            // MachineToLocalUser lets the section be defined at every level down to the local user
            // configuration file.
            return new ClientSettingsSection { SectionInformation = { AllowExeDefinition = ConfigurationAllowExeDefinition.MachineToLocalUser } };
        }

        /// <summary>
        /// 構成セクションに暗号化プロバイダを設定します。
        /// </summary>
        /// <param name="section">暗号化するセクション。</param>
        protected virtual void SetProtectionProvider(ConfigurationSection section)
        {
            section.SectionInformation.ProtectSection(this.GetProtectionProvider());
        }

        /// <summary>
        /// 暗号化プロバイダを取得します。
        /// </summary>
        /// <returns>暗号化プロバイダ名。</returns>
        /// <remarks>
        /// <see cref="ProtectionProvider"/> で未指定の場合、<see cref="DEFAULT_PROTECTION_PROVIDER"/> を返します。
        /// </remarks>
        protected string GetProtectionProvider()
        {
            // Only null falls back to the default; an empty string is passed on as the provider
            // name unchanged.
            return this.ProtectionProvider ?? DEFAULT_PROTECTION_PROVIDER;
        }
    }
}
