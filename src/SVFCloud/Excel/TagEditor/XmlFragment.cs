/*
 * Owns one element tree for the tag editor: a Root, a table from internal id to each registered
 * element, and the counter that hands out ids. LoadFromString resets the tree and reads an XML
 * fragment with XmlReader. Each start tag becomes a typed element through AddElement, its
 * attributes are copied by name, and reading descends into non-empty tags until the matching end
 * tag climbs back out. Add<T> builds an element and registers it before linking it under a parent.
 * Deletion unhooks the element from the tree and drops its id from the table.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using SVFCloud.Excel.TagEditor.Elements;
using SVFCloud.Excel.TagEditor.Elements.Barcodes;

namespace SVFCloud.Excel.TagEditor
{
    public class XmlFragment
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public XmlFragment()
        {
            RootElement = null;
            // Ids start at 1, so 0, the default id of a node never added, is never registered.
            NextId = 1;
            Elements = new Dictionary<int, Element>();
        }

        // public
        public Root RootElement { get; set; }

        /// <summary>
        /// 作成したエレメント
        /// </summary>
        private Dictionary<int, Element> Elements { get; set; }
        private int NextId { get; set; }

        /// <summary>
        /// Reset Element.
        /// </summary>
        public Root Reset(string rootName = null)
        {
            // The old tree is dropped along with every table entry and the counter, so the new
            // root gets id 1 again.
            if (this.RootElement != null)
            {
                this.RootElement = null;
                this.NextId = 1;

                this.Elements.Clear();
            }

            this.RootElement = new Root(this);

            if (rootName != null)
            {
                this.RootElement.name = rootName;
            }

            // rootは種別無し
            this.RootElement.InternalId = NextId++;
            // The root is registered like any other element, so GetElement(1) returns it after a
            // reset.
            this.Elements.Add(this.RootElement.InternalId, this.RootElement);

            return this.RootElement;
        }

        /// <summary>
        /// Fragment conformance allows several top-level tags, since the content sits under the
        /// root rather than forming a whole document; with CheckCharacters off, characters illegal
        /// in XML are not rejected, and CloseInput disposes the StringReader along with the reader.
        /// </summary>
        XmlReaderSettings settings = new XmlReaderSettings()
        {
            CheckCharacters = false,
            CloseInput = true,
            ConformanceLevel = ConformanceLevel.Fragment,
            IgnoreWhitespace = true,
            IgnoreComments = true,
            IgnoreProcessingInstructions = true,
            ValidationFlags = XmlSchemaValidationFlags.None,
            ValidationType = ValidationType.None
        };

        public bool LoadFromString(string rootName, string content)
        {
            this.Reset(rootName);

            // rootName以外なしならそのままで文書終わり
            if (string.IsNullOrEmpty(content))
            {
                // Empty content leaves a fresh root with no children and still reports false.
                return false;
            }

            bool bRet = true;

            try
            {
                // XMLファイルをXmlReaderでオープン
                using (XmlReader reader = XmlReader.Create(new StringReader(content), settings))
                {
                    // current is the open element that new tags attach to; it moves down on a
                    // non-empty start tag and back up on that tag's end tag.
                    Element current = this.RootElement;

                    // XMLのノードを読込
                    while (reader.Read() && bRet)
                    {
                        switch (reader.NodeType)
                        {
                            // ノードがエレメントのとき
                            case System.Xml.XmlNodeType.Element:
                                Element newElement = this.AddElement(current, reader.Name, reader);
                                if (newElement != null)
                                {
                                    // エレメントを追加した場合
                                    newElement.start = true;
                                    // IsEmptyElement is read before moving onto the attributes,
                                    // because on an attribute node it reports false; a tag like
                                    // <Text/> gets end true and never becomes current.
                                    newElement.end = reader.IsEmptyElement;

                                    // IsEmptyElementは、要素が空の場合に真を返す
                                    if (!reader.IsEmptyElement)
                                    {
                                        current = newElement;
                                    }

                                    // ある属性をMoveToFirstAttributeメソッドで読むと、最初の属性ノードを読みこみます。
                                    // 属性の値は、ReadAttributeValueメソッドで取得することも、プロパティValueで取得することもできます。
                                    bool bHaveAttribute = reader.MoveToFirstAttribute();
                                    // Attributes are applied by XML name, so only names this
                                    // element registered take effect, and their values are stored
                                    // as strings.
                                    while (bHaveAttribute)
                                    {
                                        // 属性セット
                                        newElement.SetAttributeValue(reader.Name, reader.Value);

                                        // 属性がある場合コレを取得してセットする
                                        bHaveAttribute = reader.MoveToNextAttribute();
                                    }
                                }
                                else
                                {
                                    // エレメントを作成できなければ読込失敗
                                    bRet = false;
                                }
                                break;
                            // ノードが閉じタグのとき
                            case System.Xml.XmlNodeType.EndElement:
                                // An end tag climbs only when it names the current element; end
                                // tags with other names leave current where it is.
                                if (current.ElementName.Equals(reader.Name))
                                {
                                    current = current.Parent;
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                bRet = false;
                // Malformed XML ends the load here with false; the error is only logged at Info
                // level, and elements read before it stay in the tree.
                logger.Info(e.Message);
            }

            return bRet;
        }

        public override string ToString()
        {
            if (this.RootElement != null)
            {
                return this.RootElement.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// エレメントを取得
        /// </summary>
        public Element GetElement(int nInternalId)
        {
            if (!this.Elements.ContainsKey(nInternalId))
            {
                return null;
            }
            else
            {
                return this.Elements[nInternalId];
            }
        }

        /// <summary>
        /// エレメントを取得
        /// ひとまずunique前提
        /// </summary>
        public Element GetElement(string sName)
        {
            Element _element = null;

            Dictionary<int, Element>.Enumerator ite = this.Elements.GetEnumerator();
            bool bLoop = ite.MoveNext();
            while (bLoop)
            {
                var obj = ite.Current.Value;

                // Matches on the name attribute; the root keeps its name in ElementName, so a
                // search for the root name does not match the root through this attribute.
                if (obj.GetAttributeStringValue(Attribute._ScrgAttribute.name) == sName)
                {
                    _element = obj;
                    bLoop = false;
                }

                bLoop = ite.MoveNext();
            }

            return _element;
        }

        /// <summary>
        /// エレメントを作成
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="sName"></param>
        /// <returns></returns>
        public Element AddElement(Element parent, string sName, XmlReader reader = null)
        {
            switch (sName)
            {
                case "List": return this.Add<List>(parent);
                case "Record": return this.Add<Record>(parent);
                // ここから表示物
                case "Text": return this.Add<Text>(parent);
                case "Image": return this.Add<Image>(parent);
                case "Barcode":
                    // ここはバーコードタグの属性も見に行く必要がある。
                    string sAttr = null; 
                    // GetAttribute reads the symbol without moving the reader, so LoadFromString
                    // can still walk all the attributes afterwards.
                    if (reader != null && reader.AttributeCount > 0)
                    {
                        sAttr = reader.GetAttribute("symbol");
                    }

                    // A missing symbol (null) or an unlisted one falls back to the generic
                    // Barcode; for example symbol="QR_MICRO" yields a QR element.
                    switch (sAttr)
                    {
                        case "CODABAR":
                            return this.Add<NW7>(parent);
                        case "CODE39":
                            return this.Add<Code39>(parent);
                        case "EAN8":
                        case "EAN13":
                            return this.Add<EAN8_13>(parent);
                        case "ITF":
                            return this.Add<ITF>(parent);
                        case "QR_MODEL1":
                        case "QR_MODEL2":
                        case "QR_MICRO":
                            return this.Add<QR>(parent);
                        default:
                            return this.Add<Barcode>(parent);
                    }
                default:
                    // An unknown tag becomes an Unsupported element only when there is a parent;
                    // with a null parent the method returns null, which LoadFromString treats as a
                    // failed load.
                    if (parent != null)
                    {
                        // 未対応のタグ
                        return this.Add<Unsupported>(parent, sName);
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// エレメントを追加
        /// </summary>
        public void AddElement(Element parent, Element eleToAdd)
        {
            // Without a root from Reset or LoadFromString, the element is neither registered nor
            // linked and keeps InternalId 0.
            if ((eleToAdd == null) || (this.RootElement == null))
            {
                return;
            }

            if (parent == null)
            {
                parent = this.RootElement;
            }

            // The id is assigned before linking, since the first-child checks in Node compare ids.
            eleToAdd.InternalId = this.NextId++;
            this.Elements.Add(eleToAdd.InternalId, eleToAdd);

            parent.Add(eleToAdd);
        }

        /// <summary>
        /// エレメントを追加
        /// </summary>
        public T Add<T>(Element parent) where T : Element
        {
            // T needs a public constructor that takes just an XmlFragment; CreateInstance throws
            // otherwise.
            T obj = (T)System.Activator.CreateInstance(typeof(T), this);
            this.AddElement(parent, obj);

            return obj;
        }

        /// <summary>
        /// エレメントを追加
        /// </summary>
        public T Add<T>(Element parent, string sName) where T : Element
        {
            T obj = (T)System.Activator.CreateInstance(typeof(T), this, sName);
            this.AddElement(parent, obj);

            return obj;
        }

        /// <summary>
        /// エレメントを削除
        /// エレメントは親から繋がったリンクを外すだけでunlinkはしていない
        /// </summary>
        public bool DeleteElement(Element ele)
        {
            return this.DeleteElement(ele, true);
        }

        /// <summary>
        /// エレメントを削除
        /// </summary>
        public bool DeleteElement(int nInternalId)
        {
            return this.DeleteElement(GetElement(nInternalId), true);
        }

        /// <summary>
        /// エレメントを削除
        /// </summary>
        public bool DeleteElement(string sName)
        {
            return this.DeleteElement(GetElement(sName), true);
        }

        /// <summary>
        /// エレメントを削除
        /// </summary>
        private bool DeleteElement(Element ele, bool bDeleteFromParent)
        {
            if (ele == null)
            {
                return false;
            }

            // Delete returns false for a node without a parent, such as the root, so the root
            // stays in the table.
            bool ret = ele.Delete(bDeleteFromParent);
            // Only this element's own id is removed; the ids of its descendants stay in the table,
            // so GetElement(int) can still return them.
            if (ret)
            {
                // 親から外したらテーブルからも削除
                this.Elements.Remove(ele.InternalId);
            }

            return ret;
        }
    }
}
