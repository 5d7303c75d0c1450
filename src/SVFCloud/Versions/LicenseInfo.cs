using System;
using System.IO;
using System.Xml.Serialization;

namespace SVFCloud.Versions
{
    /// <summary>
    /// 製品のライセンス情報を管理するクラス。
    /// </summary>
    public class LicenseInfo
    {
        public string Assembly { get; set; }
        public string Product { get; set; }
        /// <summary>
        /// 作者を取得します。
        /// </summary>
        public string Auther { get; set; }
        public string Version { get; set; }
        public string Copyright { get; set; }
        public string Url { get; set; }
        public string LisenceTitle { get; set; }
        /// <summary>
        /// Each path is serialized as a "File" element inside the array element.
        /// </summary>
        [XmlArrayItem("File")]
        public string[] LisenceFiles { get; set; }
    }
}
