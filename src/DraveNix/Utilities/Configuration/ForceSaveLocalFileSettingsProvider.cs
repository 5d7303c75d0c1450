using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Xml;

namespace DraveNix.Utilities.Configuration
{
    using Configuration = System.Configuration.Configuration;

    /// <summary>
    /// Reads and upgrades through the wrapped <see cref="LocalFileSettingsProvider"/>, but writes
    /// the user settings itself and saves them with <see cref="ConfigurationExtensions.SaveForce"/>,
    /// so a denied save is retried through a file transaction.
    /// </summary>
    internal class ForceSaveLocalFileSettingsProvider : SettingsProvider, IApplicationSettingsProvider
    {
        private readonly LocalFileSettingsProvider inner;

        public ForceSaveLocalFileSettingsProvider(LocalFileSettingsProvider inner)
        {
            this.inner = inner;
        }

        public override string ApplicationName
        {
            get { return inner.ApplicationName; }
            set { inner.ApplicationName = value; }
        }

        /// <summary>
        /// A null or empty name falls back to the class name, as LocalFileSettingsProvider does.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(string.IsNullOrEmpty(name) ? GetType().Name : name, config);
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            return inner.GetPropertyValues(context, collection);
        }

        /// <summary>
        /// Writes the user-scoped values: roaming ones to the roaming file, the rest to the local
        /// file. Application-scoped values are not written, as with LocalFileSettingsProvider.
        /// </summary>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            var userValues = values.Cast<SettingsPropertyValue>().Where(v => v.Property.IsUserScope()).ToList();
            Save(context, ConfigurationUserLevel.PerUserRoaming, userValues.Where(v => v.Property.IsRoamingSetting()));
            Save(context, ConfigurationUserLevel.PerUserRoamingAndLocal, userValues.Where(v => !v.Property.IsRoamingSetting()));
        }

        public SettingsPropertyValue GetPreviousVersion(SettingsContext context, SettingsProperty property)
        {
            return inner.GetPreviousVersion(context, property);
        }

        public void Reset(SettingsContext context)
        {
            inner.Reset(context);
        }

        /// <summary>
        /// Takes the values the previous version's file holds and writes them as the current
        /// ones; properties marked <see cref="NoSettingsVersionUpgradeAttribute"/> are skipped.
        /// </summary>
        public void Upgrade(SettingsContext context, SettingsPropertyCollection properties)
        {
            var values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in properties)
            {
                if (property.GetAttribute<NoSettingsVersionUpgradeAttribute>() != null)
                {
                    continue;
                }
                var value = inner.GetPreviousVersion(context, property);
                if (value != null && value.PropertyValue != null)
                {
                    values.Add(value);
                }
            }
            SetPropertyValues(context, values);
        }

        private static void Save(SettingsContext context, ConfigurationUserLevel level, IEnumerable<SettingsPropertyValue> values)
        {
            var list = values.ToList();
            if (list.Count <= 0)
            {
                return;
            }

            var config = ConfigurationManager.OpenExeConfiguration(level);
            var section = (ClientSettingsSection)SectionFinder.Find(config, ApplicationSettingsBaseExtensions.GetSectionName(context));
            foreach (var value in list)
            {
                var element = section.Settings.Get(value.Name);
                if (element == null)
                {
                    element = new SettingElement(value.Name, value.Property.SerializeAs);
                    section.Settings.Add(element);
                }
                element.SerializeAs = value.Property.SerializeAs;
                element.Value.ValueXml = SerializeToXmlElement(value);
                value.IsDirty = false;
            }
            // The section is marked so that ConfigurationSaveMode.Modified writes it.
            section.SectionInformation.ForceSave = true;
            config.SaveForce();
        }

        /// <summary>
        /// The &lt;value&gt; element of a setting: Xml settings as markup without the XML
        /// declaration, String and Binary settings (base64) as text.
        /// </summary>
        private static XmlNode SerializeToXmlElement(SettingsPropertyValue value)
        {
            var element = new XmlDocument().CreateElement("value");
            var bytes = value.SerializedValue as byte[];
            var serialized = value.SerializedValue as string ?? (bytes != null ? System.Convert.ToBase64String(bytes) : string.Empty);
            if (value.Property.SerializeAs == SettingsSerializeAs.Xml)
            {
                element.InnerXml = serialized;
                foreach (var declaration in element.ChildNodes.OfType<XmlDeclaration>().ToList())
                {
                    element.RemoveChild(declaration);
                }
            }
            else
            {
                element.InnerText = serialized;
            }
            return element;
        }

        /// <summary>
        /// Finds or creates userSettings/&lt;name&gt; the way the section protector does, whether or
        /// not the section is protected.
        /// </summary>
        private class SectionFinder : UserSettingsSectionProtector
        {
            public static ConfigurationSection Find(Configuration config, string sectionName)
            {
                var finder = new SectionFinder { SectionGroupName = ApplicationSettingsBaseExtensions.USER_SETTINGS_GROUP_NAME, SectionName = sectionName };
                return finder.GetSection(finder.GetSectionGroup(config));
            }
        }
    }
}
