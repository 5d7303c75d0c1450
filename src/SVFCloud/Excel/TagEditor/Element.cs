/*
 * Defines the abstract element of the editor tree and two concrete kinds: the nameless root
 * container and a pass-through for tags that have no class of their own. Each element keeps an
 * ordered list of Attribute objects that always begins with name. It renders itself, its children
 * and the siblings after it to XML, and the start and end flags choose between opening,
 * self-closing and closing forms. Typed accessors find attributes by enum or by XML name and
 * convert the stored objects to string, int or bool, falling back to empty, 0 and false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SVFCloud.Excel.TagEditor.Elements;

namespace SVFCloud.Excel.TagEditor
{
    [DefaultProperty("name")]
    public abstract class Element : Node<XmlFragment,Element>
    {
        // パブリック
        //
        /// <summary>
        /// エレメント種別
        /// </summary>
        public enum _ScrgElementType
        {
            typeUnsupported,    // サポートしていないタグ
            typeRoot,           // ルート
            typeList,           // リスト
            typeRecord,         // レコード情報
            typeGroup,          // レコードグループ指定
            typeText,           // テキスト
            typeImage,          // イメージ
            typeBarcode,        // バーコード

        }   // _ScrgElementType

        // パブリック
        public abstract string name { get; set; }

        [Browsable(false), Category("Internal"), ReadOnly(true), Description("開始タグの状態")]
        public bool start { get; set; }
        [Browsable(false), Category("Internal"), ReadOnly(true), Description("終了タグの状態")]
        public bool end { get; set; }

        /// <summary>
        /// Kept in insertion order, which is the order the attributes appear in the opening tag;
        /// the constructor adds name first, so it is always written first.
        /// </summary>
        [Browsable(false)]
        private List<Attribute> Attributes { get; set; }    // 属性情報配列
        [Browsable(false)]
        public string ElementName { get; set; }             // エレメント名
        [Browsable(false)]
        public _ScrgElementType ElementType { get; set; }	// エレメント種別

        // タグ情報
        protected Element(XmlFragment doc) : base(doc)
        {
            Attributes = new List<Attribute>();

            // Every element gets a name attribute with no value, so lookups by type or by the XML
            // name "name" find a slot before any name is set; a null value is left out of the
            // output.
            this.AddAttribute(Attribute._ScrgAttribute.name, null);

            this.ElementType = _ScrgElementType.typeUnsupported;
        }

        public override string ToString()
        {
            // A node that is not a start tag contributes only its closing form, which is empty
            // unless end is set.
            string sXML = start ? this.OpeningTag : this.ClosingTag;

            if (this.Child != null)
            {
                // 子情報
                sXML += this.Child.ToString();
                // After the children, ClosingTag closes this element; it is empty unless end is
                // set.
                sXML += this.ClosingTag;
            }

            // Siblings are rendered by recursion through Next, so ToString on a first child
            // renders the whole run of siblings after it as well.
            if (this.Next != null)
            {
                // 兄弟情報
                sXML += this.Next.ToString();
            }

            return sXML;
        }

        /// <summary>
        /// XML取得
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public string Expression
        {
            get
            {
                // Unlike ToString, this renders only the node's own tag and never its children or
                // siblings: the opening tag when start is set, else the closing tag when end is
                // set, else an empty string.
                string sExp = "";

                if (this.start)
                {
                    sExp += this.OpeningTag;
                }
                else
                if (this.end)
                {
                    sExp += this.ClosingTag;
                }

                return sExp;
            }

        }

        protected string OpeningTag
        {
            get
            {
                string sXML = "<" + ElementName;

                // Attribute.ToString supplies each leading space and skips empty values, so only
                // attributes that have values appear between the element name and the terminator.
                Attributes.ForEach(delegate (Attribute attr)
                {
                    sXML += attr.ToString();
                });

                // Choosing the terminator: without end, the tag stays open with >. With end and a
                // child that also has end, it stays open too, so ClosingTag can close it after the
                // children. Otherwise it self-closes with />.
                if (!this.end)
                {
                    sXML += ">";
                }
                else
                if (this.end && this.Child != null && this.Child.end)
                {
                    sXML += ">";
                }
                else
                {
                    sXML += "/>";
                }

                return sXML;
            }
        }

        protected string ClosingTag
        {
            get
            {
                // For a tag with only an end state, this writes "</Name>".
                if (!this.start && this.end)
                {
                    return "</" + ElementName + ">";
                }
                // With both flags set, a closing tag is written only when there are children; a
                // childless start-and-end element has already self-closed in OpeningTag.
                if (this.Child != null && this.end)
                {
                    return "</" + ElementName + ">";
                }

                return "";
            }
        }

        /// <summary>属性を追加</summary>
        protected void AddAttribute(Attribute._ScrgAttribute type, object objValue)
        {
            Attribute attr = new Attribute(type);
            attr.Value = objValue;

            this.Attributes.Add(attr);
        }

        /// <summary>属性取得</summary>
        internal Attribute GetAttribute(string name)
        {
            foreach (Attribute attr in Attributes)
            {
                // Matches the XML name from the shared attribute map, which is how attributes read
                // from text are found by name.
                if (attr.Name == name)
                {
                    return attr;
                }
            }

            return null;
        }

        /// <summary>属性取得</summary>
        internal Attribute GetAttribute(Attribute._ScrgAttribute type)
        {
            foreach (Attribute attr in Attributes)
            {
                if (attr.AttributeType == type)
                {
                    return attr;
                }
            }

            return null;
        }

        /// <summary>属性設定</summary>
        internal bool SetAttributeValue(string name, string value)
        {
            // Returns false and stores nothing when the element has no attribute of that name, so
            // unknown XML attributes are dropped.
            foreach (Attribute attr in Attributes)
            {
                if (attr.Name == name)
                {
                    attr.Value = value;
                    return true;
                }
            }

            return false;
        }

        /// <summary>属性設定</summary>
        internal bool SetAttributeValue(Attribute._ScrgAttribute type, object value)
        {
            foreach (Attribute attr in Attributes)
            {
                if (attr.AttributeType == type)
                {
                    attr.Value = value;
                    return true;
                }
            }

            return false;
        }

        /// <summary>属性取得</summary>
        internal bool TryGetAttributeValue(Attribute._ScrgAttribute type, out object value)
        {
            // value is null both when the attribute is missing and when it exists without a value;
            // only the return value tells the two apart.
            value = null;

            foreach (Attribute attr in Attributes)
            {
                if (attr.AttributeType == type)
                {
                    value = attr.Value;
                    return true;
                }
            }

            return false;
        }


        /// <summary>属性取得</summary>
        internal object GetAttributeValue(Attribute._ScrgAttribute type)
        {
            object value;

            if(this.TryGetAttributeValue(type, out value))
            {
                return value;
            }

            return null;
        }

        /// <summary>属性取得</summary>
        internal string GetAttributeStringValue(Attribute._ScrgAttribute type)
        {
            object obj = GetAttributeValue(type);

            if(obj == null)
            {
                return "";
            }

            return obj.ToString();
        }

        /// <summary>属性取得</summary>
        internal int GetAttributeIntValue(Attribute._ScrgAttribute type)
        {
            object obj = GetAttributeValue(type);

            if(obj == null)
            {
                return 0;
            }

            int outValue;

            // Falls back to 0 for text that is not a whole number: "12" gives 12, while "12.5" or
            // "abc" gives 0.
            if(int.TryParse(obj.ToString(), out outValue))
            {
                return outValue;
            }

            return 0;
        }

        /// <summary>属性取得</summary>
        internal bool GetAttributeBooleanValue(Attribute._ScrgAttribute type)
        {
            object obj = GetAttributeValue(type);

            if (obj == null)
            {
                return false;
            }

            bool outValue;

            // Boolean.TryParse ignores case, so "TRUE" gives true; any text other than true or
            // false gives false.
            if (Boolean.TryParse(obj.ToString(), out outValue))
            {
                return outValue;
            }

            return false;

        }

        /// <summary>
        /// 比較クラス
        /// </summary>
        private class AttributeTypeComparer : IComparer<Attribute>
        {
            int IComparer<Attribute>.Compare(Attribute lhs, Attribute rhs)
            {
                // Orders attributes by enum position and returns 1 when the types are equal, so it
                // never reports two attributes as equal.
                if (lhs.AttributeType >= rhs.AttributeType)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
    }

    public class Root : Element
    {
        [Browsable(false)]
        public override string name
        {
            // The root's name is its ElementName, not a name attribute; XmlFragment.Reset sets it
            // from the root name it is given.
            get { return ElementName; }
            set { ElementName = value; }
        }

        internal Root(XmlFragment doc) : base(doc)
        {
            ElementName   = "";

            ElementType = _ScrgElementType.typeRoot;
            start = false;
            end = false;
        }

        public override string ToString()
        {
            // The root writes no tag of its own, only its children and siblings, so the output is
            // a fragment of the root's contents.
            string sXML = "";

            if (this.Child != null)
            {
                 sXML += this.Child.ToString();
            }

            if (this.Next != null)
            {
                sXML += this.Next.ToString();
            }

            return sXML;
        }
    }

    public class Unsupported : Element
    {
        [Browsable(false)]
        public override string name
        {
            // The getter returns fixed text and the setter ignores input; a name attribute read
            // from XML still goes into the attribute list and is written back out.
            get { return "unsupported"; }
            set {}
        }

        public Unsupported(XmlFragment doc, string sName) : base(doc)
        {
            // Keeps the tag's own name so the element is written back under it.
            ElementName = sName;
            ElementType = _ScrgElementType.typeUnsupported;
        }

    }
}
