using System.Xml.Linq;

namespace SVFCloud.Excel.Models.Tag
{
    /// <summary>
    /// セルの内容
    /// </summary>
    public static class CellTag
    {
        /// <summary>
        /// The cell text may hold several sibling tags, comments and whitespace, so it is parsed
        /// inside a pseudo root element. Text that is not well-formed XML throws XmlException.
        /// </summary>
        /// <param name="value">セルの値</param>
        /// <returns>疑似ルート要素</returns>
        public static XElement CreateCell(string value)
        {
            return XElement.Parse("<root>" + value + "</root>", LoadOptions.PreserveWhitespace);
        }
    }
}
