/*
 * Maps one override file: the setting root's after-action attribute plus every child element kept
 * as raw XML; Path is set by the loader, not read from the file.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace SVFCloud.Serialization.Configuration
{
    [XmlRoot("setting")]
    public class SettingsOverride
    {
        [XmlIgnore]
        public string Path { get; set; }

        [XmlAttribute("after-action")]
        public string AfterAction { get; set; }

        [XmlAnyElement]
        public List<XmlElement> Settings { get; set; }
    }
}
