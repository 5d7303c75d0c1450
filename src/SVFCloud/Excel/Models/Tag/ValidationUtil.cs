/*
 * Shared helpers for checking tag markup written in spreadsheet cells and the attributes of parsed
 * tags. Raw cell text is screened with string and regex checks for whitespace, comments, and
 * Field, List or Form openings. Cells parsed by CellTag.CreateCell are walked node by node to
 * count tags, strip tags or detect fields. The attribute helpers return the booleans and message
 * lists that the attribute classes and ListTag combine, and the remaining methods locate Form
 * cells in a worksheet's used range and clear them through Excel interop.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using SVFCloud.Excel.Resources;
using SVFCloud.Excel.Models.Tag.Attribute;
using DraveNix.Utilities.Office.Interop.Excel;

namespace SVFCloud.Excel.Models.Tag
{
    /// <summary>
    /// タグ用ユーティリティ
    /// </summary>
    public static class ValidationUtil
    {
        /// <summary>
        /// 末尾の%を判定する正規表現
        /// </summary>
        private static Regex PercentRegex = new Regex("%$");
        private const string END_TAG = "/>";
        /// <summary>
        /// A tag name must be followed by whitespace, so "&lt;Field/&gt;" matches neither regex. In
        /// EmptyElementTagRegex, (.*) cannot cross a newline, because "." excludes "\n" by default.
        /// </summary>
        private static Regex EmptyElementTagRegex = new Regex(@"<(Field[ \r\n\t]|List[ \r\n\t]|Form[ \r\n\t])(.*)/>");
        private static Regex ValidTagRegex = new Regex(@"<(Field[ \r\n\t]|List[ \r\n\t]|Form[ \r\n\t])");

        /// <summary>
        /// True only when the first char is a space, CR, LF or tab; null or "" gives false.
        /// </summary>
        public static bool IsSkip(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            if (str[0] == ' ' || str[0] == '\r' || str[0] == '\n' || str[0] == '\t')
            { 
                return true;
            }
            return false;
        }

        public static string skip(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == ' ' || str[i] == '\r' || str[i] == '\n' || str[i] == '\t')
                { 
                    continue;
                }
      
                return str.Substring(i);
            }
            // All-whitespace input gives null rather than "", which IsEffectiveTag treats as
            // empty.
            return null; // セルは空白のみで構成されている
        }


        public static bool IsComment(string str)
        {
            // The "-->" search starts at index 3 and at least 7 chars are required, so "<!---->"
            // is the shortest comment accepted.
            int startindex = "<!--".Length - 1;
            int commentLength = "<!---->".Length;
            if (commentLength <= str.Length
                && str[0] == '<'
                && str[1] == '!'
                && str[2] == '-'
                && str[3] == '-'
                && 0 <= str.IndexOf("-->", startindex))
            {
                return true;
            }
            return false;
        }

        public static string commentSkip(string str)
        {
            int startindex = "<!--".Length - 1;
            int endTagLength = "-->".Length;
            int commentLength = "<!---->".Length;
            if (commentLength <= str.Length
                && str[0] == '<'
                && str[1] == '!'
                && str[2] == '-'
                && str[3] == '-')
            {
                int commentEndIndex = str.IndexOf("-->", startindex);
                if (0 <= commentEndIndex)
                {
                    // Only the first comment is removed, and the text after its "-->" is returned
                    // so the caller can keep scanning.
                    return str.Substring(commentEndIndex + endTagLength);
                }
            }
            //コメントがなかったら、何もしない
            return str;
        }

        /// <summary>
        /// セルが有効なタグ、余分な空白や改行やコメントを含むかを判定する正規表現
        /// </summary>
        public static bool IsEffectiveTag(string value)
        {
            // Only the text before the first Field, List or Form opening is inspected; whatever
            // follows it is not checked here.
            Match match = ValidTagRegex.Match(value);
            if (match.Success) // 有効なタグが一個でもあればOK
            {
                string restStr = value.Substring(0, match.Index);
                // Alternates between stripping leading whitespace and leading comments until
                // nothing is left (true) or other text remains (false). Example: "  <!--a--> <List
                // ..." gives true, while "x<List ..." gives false.
                while (true)
                {
                    if (IsSkip(restStr))
                    {
                        restStr = skip(restStr);// 開始位置をずらす
                    }

                    if (string.IsNullOrEmpty(restStr)) // 空白のみならtrue
                    {
                        return true;
                    }

                    if (IsComment(restStr))
                    {
                        //コメント消す
                        restStr = commentSkip(restStr);
                    }
                    else
                    {
                        break;
                    }
                }

                if (string.IsNullOrEmpty(restStr)) // 空白のみならtrue
                {
                    return true;
                }

                return false;
            }
            return false;
        }

        /// <summary>
        /// フィールド、リスト、フォームタグを判定する正規表現
        /// </summary>
        public static bool IsValidTag(string value)
        {
            return ValidTagRegex.Match(value).Success;
        }

        /// <summary>
        /// 終了タグを含んだ空要素のフィールド、リスト、フォームの開始タグを判定
        /// </summary>
        public static bool IsEmptyElementTagRegex(string value)
        {
            return EmptyElementTagRegex.Match(value).Success;
        }

        /// <summary>
        /// 末尾が%かを判定
        /// </summary>
        /// <param name="value">判定対象文字列</param>
        public static bool IsPercentFormat(string value)
        {
            // Example: "50%" matches and RemovePercentUnit returns "50", while "%50" does not
            // match.
            return PercentRegex.Match(value).Success;
        }

        /// <summary>
        /// 与えられた文字列から単位文字列(「%」を想定)だけを取り除く
        /// </summary>
        /// <param name="withUnit">与えられた文字列</param>
        /// <returns>単位文字列を除いた文字列</returns>
        public static string RemovePercentUnit(string withUnit)
        {
            if (IsPercentFormat(withUnit) == false)
            {
                return withUnit;
            }

            return withUnit.Substring(0, withUnit.Length - 1);
        }

        /// <summary>
        /// エレメントから、指定した属性の値を取得
        /// </summary>
        public static string GetValue(XElement element, string name)
        {
            XAttribute attr = element.Attribute(name);
            if (attr != null)
            {
                return attr.Value;
            }
            return null;
        }

        /// <summary>
        /// 属性が指定されていないか (属性がないか値が空のとき true)
        /// </summary>
        public static bool IsMissing(XElement element, string name)
        {
            XAttribute attr = element.Attribute(name);
            // An empty value counts as missing, so required checks reject name="" as well as an
            // absent name.
            if (attr != null && !string.IsNullOrEmpty(attr.Value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 値が指定値の中に含まれているか
        /// </summary>
        public static bool IsInRange(string value, string[] values, bool ignoreCase = true)
        {
            // Uses culture-sensitive String.Compare. An empty values array always gives false.
            return values.Any(
                item => String.Compare(item, value, ignoreCase) == 0
                );
        }

        /// <summary>
        /// 値が範囲内にあるか
        /// </summary>
        public static bool IsInRange(int value, int min, int max)
        {
            // Both bounds are inclusive: with bounds 1 and 3, the values 1 and 3 pass while 0 and
            // 4 fail.
            if (min <= value && value <= max)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 文字列を比較(IgnoreCase)
        /// </summary>
        public static bool CompareIgnore(string src, string dest)
        {
            return string.Compare(src, dest, true) == 0;
        }

        /// <summary>
        /// 属性がBoolの値か
        /// </summary>
        public static bool IsBool(XElement elemet, string name)
        {
            XAttribute attr = elemet.Attribute(name);
            // An absent or empty attribute gives false before parsing. bool.Parse then accepts
            // "true" or "false" in any case, including with surrounding whitespace.
            if (attr == null || string.IsNullOrEmpty(attr.Value))
            {
                return false;
            }
            try
            {
                bool.Parse(attr.Value);
                return true;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// 仕様外属性の入力チェック
        /// </summary>
        /// <param name="element">チェック対象の XElement</param>
        /// <param name="attributeNames">許容属性名の配列</param>
        /// <returns>違反が1つでもあれば非 empty のリスト</returns>
        public static List<string> UnknownAttributeCheck(XElement element, string[] attributeNames)
        {
            List<string> messages = new List<string>();
            // Names are compared by local name using case-sensitive Contains, so "Name" is unknown
            // when only "name" is allowed. Each offending attribute yields its own message listing
            // every allowed name.
            foreach (string name in element.Attributes().Where(attr => !attributeNames.Contains(attr.Name.LocalName)).Select(attr => attr.Name.LocalName).ToList())
            {
                messages.Add(string.Format(
                    Messages.VALIDATION_ERROR_UNKNOWN_ATTRIBUTE
                    , element.Name.LocalName // 1
                    , name //2
                    , String.Join(" | ", attributeNames) // 3
                    ));
            }
            return messages;
        }

        #region 文字列処理

        /// <summary>
        /// セル中のフィールドタグの置き換え
        /// </summary>
        public static string ReplaceFieldTag(string cellValue, string type, string symbol = "")
        {
            return null;
        }

        public static bool HasFieldTag(string value)
        {
            bool existFieldTag = false;
            try {
                // Any XmlException makes the result false, whether it comes from parsing or is
                // thrown below for non-whitespace text or a tag other than List, Form or Field.
                XElement pseudoRootElem = CellTag.CreateCell(value);
                foreach (var node in pseudoRootElem.Nodes())
                {
                    if (node.NodeType == XmlNodeType.Text)
                    {
                        string text = (node as XText).ToString();
                        for (int i = 0; i < text.Length; i++)
                        {
                            if (text[i] == ' '
                                || text[i] == '\r'
                                || text[i] == '\n'
                                || text[i] == '\t')
                            {
                                continue;
                            }
                            throw new XmlException();
                        }
                    }
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        XElement element = node as XElement;
                        if (element.Name.LocalName == "List")
                        {

                        }
                        else if (element.Name.LocalName == "Form")
                        {
                        }
                        else if (element.Name.LocalName == "Field")
                        {
                            // List and Form are tolerated, but only a Field sets the result, so a
                            // cell holding just a List gives false.
                            existFieldTag = true;
                        }
                        else
                        {
                            throw new XmlException();
                        }
                    }
                    continue;
                }
            }
            catch (XmlException) {
                return false;
            }
            return existFieldTag;
        }

        public static string RemoveTag(string tagName,string value)
        {
            StringBuilder builder = new StringBuilder();
            try
            {
                // Rebuilds the content without elements named tagName, keeping whitespace text,
                // comments and Field elements. Because tagName is compared first, passing "Field"
                // drops fields too.
                XElement pseudoRootElem = CellTag.CreateCell(value);
                foreach (var node in pseudoRootElem.Nodes())
                {
                    if(node.NodeType == XmlNodeType.Text)
                    {
                        string text = (node as XText).ToString();
                        for (int i = 0; i < text.Length; i++)
                        {
                            if (text[i] == ' '
                                || text[i] == '\r'
                                || text[i] == '\n'
                                || text[i] == '\t')
                            {
                                continue;
                            }
                            
                            throw new XmlException();
                        }
                        builder.Append(node.ToString());
                    }
                    if(node.NodeType == XmlNodeType.Comment)
                    {
                        XComment comment = node as XComment;
                        builder.Append(comment.ToString());
                    }
                    if(node.NodeType == XmlNodeType.Element)
                    {
                        XElement element = node as XElement;
                        if (element.Name.LocalName == tagName)
                        {

                        }
                        else if (element.Name.LocalName == "Field")
                        {
                            builder.Append(element.ToString());
                        }
                        else
                        {
                            // Any other element, or non-whitespace text, aborts the rebuild, and
                            // the catch returns the input unchanged. Example: with "List", the
                            // input "<List .../><Field .../>" leaves only the Field's XML.
                            throw new XmlException();
                        }
                    }
                    continue;
                }
            }
            catch(XmlException)
            {
                builder.Clear();
                builder.Append(value);
                // 値をそのまま設定内容に使う。
            }
            return builder.ToString();
        }

        public static bool IsValidCell(XElement cell)
        {
            int fieldTagCount = 0;
            int listTagCount = 0;
            int formTagCount = 0;

            // Text must be whitespace only, and comments are ignored. Every element counts toward
            // one of three totals, and a Field is counted only when its type is allowed.
            foreach (var node in cell.Nodes())
            {
                if(XmlNodeType.Text == node.NodeType)
                {
                    if (IsValidTextNode(node as XText))
                    {
                        continue;
                    }
                    // フィールド以外の要素はエラー
                    return false;
                }
                if(XmlNodeType.Comment == node.NodeType)
                {
                    // コメント、パス
                    continue;
                }
                if(XmlNodeType.Element == node.NodeType)
                {
                    XElement element = node as XElement;
                    if(IsFieldTag(element))
                    {
                        if(IsValidFieldType(element))
                        {
                            fieldTagCount++;
                            continue;
                        }

                        return false;
                    }

                    if(IsListTag(element))
                    {
                        listTagCount++;
                        continue;
                    }

                    if(IsFormTag(element))
                    {
                        formTagCount++;
                        continue;
                    }

                    // フィールド、表、フォーム以外の要素はエラー
                    return false;
                }
            }

            return IsValidTagCount(fieldTagCount, listTagCount, formTagCount);
            
        }

        private static bool IsValidTextNode(XText node)
        {
            // Applies the same whitespace rule as HasFieldTag and RemoveTag; an empty text node
            // counts as valid.
            string text = node.ToString();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == ' '
                    || text[i] == '\r'
                    || text[i] == '\n'
                    || text[i] == '\t')
                {
                    continue;
                }
                return false;
            }
            return true;
        }

        private static bool IsValidFieldType(XElement element)
        {
            // The type attribute is required: an absent or empty value fails, and the match
            // against TypeAttr.Range ignores case.
            string type = element.Attribute("type")?.Value;
            if (String.IsNullOrEmpty(type))
            {
                // タイプが設定されていないか、空文字です
                return false;
            }

            foreach (string allowedValue in Attribute.TypeAttr.Range)
            {
                if(CompareIgnore(allowedValue, type))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsValidTagCount(int fieldTagCount, int listTagCount,int formTagCount)
        {
            if (fieldTagCount < 0 || listTagCount < 0 || formTagCount < 0)
            { 
                return false;
            }

            // The accepted layouts are one tag of any kind, or exactly one Field with one List.
            // Example: Field plus List passes, while two Fields, Form plus Field, or a cell with
            // no tags all fail.
            int allTagCount = fieldTagCount + listTagCount + formTagCount;
            if(allTagCount == 0)
            {
                return false;
            }

            if (allTagCount == 1) // 各タグが1であること
            { 
                return true;
            }

            if (allTagCount == 2) // フィールドタグと表はタグのみ一個ずつあり可能
            {
                if (fieldTagCount == 1 && listTagCount == 1)
                {
                    return true;
                }
                return false;
            }

            return false; // 3以上はありえない
        }

        public static bool IsFieldTag(XElement element)
        {
            return "Field" == element.Name.LocalName;
        }

        public static bool IsListTag(XElement element)
        {
            return "List" == element.Name.LocalName;
        }

        public static bool IsFormTag(XElement element)
        {
            return "Form" == element.Name.LocalName;
        }

        /// <summary>
        /// Formタグを含むセルを取得します
        /// </summary>
        /// <param name="sheet">対象シート</param>
        /// <returns>Formタグを含むセルのIList</returns>
        public static IList<Microsoft.Office.Interop.Excel.Range> FindFormTags(Spreadsheet sheet)
        {
            var cells = new List<Microsoft.Office.Interop.Excel.Range>();
            var usedRange = sheet.Worksheet.UsedRange;
            // The loops run from 1 through GetLength, so the array is read as 1-based, and (i, j)
            // is passed directly to GetCell on the same range.
            var data = usedRange.GetFormulaArray();
            for (int i = 1; i <= data.GetLength(0); i++)
            {
                for (int j = 1; j <= data.GetLength(1); j++)
                {
                    var value = data[i, j] as string;
                    // The cheap regex check runs before parsing, so most non-tag cells are skipped
                    // without calling CreateCell.
                    if (string.IsNullOrEmpty(value) || !IsValidTag(value))
                    {
                        continue;
                    }
                    try
                    {
                        // Only top-level elements are tested. A cell whose text fails to parse is
                        // skipped by the empty catch.
                        if (CellTag.CreateCell(value).Elements().Any(IsFormTag))
                        {
                            cells.Add(usedRange.GetCell(i, j));
                        }
                    }
                    catch (XmlException) { }
                }
            }
            return cells;
        }

        /// <summary>
        /// セルをクリアします
        /// <param name="cells">クリア対象となランのIList</param>
        /// </summary>
        public static void ClearCells(IList<Microsoft.Office.Interop.Excel.Range> cells)
        {
            foreach(var cell in cells)
            {
                // Range.Clear removes both the contents and the formatting of each cell.
                cell.Clear();
            }
        }

        #endregion

        #region QR制御（規定外）属性に関するチェック
        /// <summary>
        /// QRシンボルが設定されているかを判定する
        /// </summary>
        public static bool IsQrSymbol(XElement element)
        {
            string symbol = element.Attribute("symbol")?.Value;
            // A missing symbol attribute gives null, which never compares equal, so the result is
            // false.
            return CompareIgnore("qr_model2", symbol);
        }
        #endregion

        #region 固定長表関連
        /// <summary>
        /// 固定長表フラグが確認
        /// </summary>
        public static bool IsFixedList(XElement element)
        {
            string localNameValue = element.Name.LocalName;
            string extendValue = element.Attribute("extend")?.Value;
            // Both comparisons are exact and case-sensitive, so extend="FALSE", although
            // ExtendAttr accepts it, does not make a fixed list.
            return (localNameValue == "List" && extendValue == "false");
        }
        #endregion
    }
}
