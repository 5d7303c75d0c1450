/*
 * Turns a tree of detected tags into item objects and validates it, reporting problems as
 * DocxFcMsgObject entries in a caller-supplied collector. createItems dispatches each top-level
 * tag by its TagType to createList, createText, createImage or createBarcode; a list descends into
 * its records and a record into its leaf tags. Each create method builds the matching ItemImpl,
 * wraps the tag in Attrs and hands both to applyAttributes, which binds attribute values through
 * ItemMethodShortcutTable and then checks colon-prefixed keys. Unexpected nesting, such as a
 * record at top level or a non-record under a list, throws AssertionError instead of adding a
 * message.
 */
using System;
using System.Collections.Generic;
using landenex.ooxlib.compat;
using landenex.validator.item.impl;
using landenex.validator.message;
using landenex.validator.seg;
using landenex.validator.tag;
using landenex.validator.util;
using landenex.validator.wrapper;
using NLog;

namespace landenex.validator
{
    /// <summary>
    /// タグ検出アルゴリズムは、検出したタグを素朴な入れ子構造データに詰め替えただけのもの。<br>
    /// 
    /// このクラスの役目は、検出したタグのツリーから、実効タグのツリーを生成するです。<br>
    /// 
    /// 入れ子のルールの判定も少し加えます。<br>
    /// </summary>
    sealed class ItemGenerator
    {

        private readonly static Logger log = LogManager.GetCurrentClassLogger();



        private readonly WDoc doc;
        /// <summary>
        /// Only its developer-mode flag is read here, to accept or report attribute keys whose
        /// prefix before the colon is dev.
        /// </summary>
        private readonly DocxFormConvertParam convertParam;

        public ItemGenerator(WDoc doc, DocxFormConvertParam convertParam)
        {
            this.doc = doc;
            this.convertParam = convertParam;
        }

        public void createItems(List<TagObject> tags, ICollection<DocxFcMsgObject> collector)
        {
            foreach (TagObject tag in tags)
            {
                switch (tag.getTagType())
                {
                    case TagType.LIST:
                        createList(tag, collector);
                        break;

                    case TagType.STRING:
                    case TagType.NUMBER:
                    case TagType.BOOLEAN:
                    case TagType.DATE:
                        createText(tag, collector);
                        break;

                    case TagType.IMAGE:
                        createImage(tag, collector);
                        break;

                    case TagType.BARCODE:
                        createBarcode(tag, collector);
                        break;

                    // RECORD has no case here: a record is legal only inside a list, so one at top
                    // level ends the run with AssertionError.
                    default: throw new AssertionError(tag.getTagType().ToString());
                }
            }
        }



        //↓ ListItem を生成。attrs をバインドしてツリーを降りる。

        public void createList(TagObject tag, ICollection<DocxFcMsgObject> collector)
        {
            ListItemImpl item = new ListItemImpl();
            Attrs attrs = new Attrs(tag);

            // The list's own attributes are bound before its records are visited, so messages
            // about the list are collected before those of its records.
            applyAttributes(attrs, item, collector);

            foreach (TagObject child in tag.getChildren())
            {
                // A list may contain only records; any other child type throws instead of
                // producing a message.
                if (child.getTagType().Equals(TagType.RECORD))
                {
                    createRecord(child, collector);
                }
                else
                {
                    throw new AssertionError(child.getTagType().ToString());
                }
            }
        }

        private void createRecord(TagObject tag, ICollection<DocxFcMsgObject> collector)
        {
            RecordItemImpl item = new RecordItemImpl();
            Attrs attrs = new Attrs(tag);

            applyAttributes(attrs, item, collector);

            foreach (TagObject child in tag.getChildren())
            {
                // Records hold only leaf tags: a nested LIST or RECORD reaches the default case
                // and throws.
                switch (child.getTagType())
                {
                    case TagType.STRING:
                    case TagType.NUMBER:
                    case TagType.BOOLEAN:
                    case TagType.DATE:
                        createText(child, collector);
                        break;

                    case TagType.IMAGE:
                        createImage(child, collector);
                        break;

                    case TagType.BARCODE:
                        createBarcode(child, collector);
                        break;

                    default: throw new AssertionError(child.getTagType().ToString());
                }
            }
        }




        //↓ Item を生成。attrs をバインドして item に渡す。

        public void createText(TagObject tag, ICollection<DocxFcMsgObject> collector)
        {
            // XXX tag.getTextSource() はここで呼んではいけない

            String name = tag.getName();

            Attrs attrs = new Attrs(tag);

            // Maps the tag kind to the DataType that FieldFormatUtil.checkFormat validates
            // against; for example a DATE tag has its format checked as DataType.DATE.
            DataType type;
            switch (tag.getTagType())
            {
                case TagType.STRING: type = DataType.STRING; break;
                case TagType.NUMBER: type = DataType.NUMBER; break;
                case TagType.BOOLEAN: type = DataType.BOOLEAN; break;
                case TagType.DATE: type = DataType.DATE; break;
                default: throw new AssertionError(tag.getTagType().ToString());
            }

            TextItemImpl item = new TextItemImpl();
            // Only NUMBER, BOOLEAN and DATE tags have their format attribute checked; STRING falls
            // to the default case, so any format it carries is not checked here.
            switch (tag.getTagType())
            {
                case TagType.NUMBER:
                case TagType.BOOLEAN:
                case TagType.DATE:
                    String format = attrs.getAsString("format");
                    // A missing format attribute is allowed; only a present value that checkFormat
                    // rejects adds P2.ValueOfFormatIncorrect, naming the tag and the rejected
                    // format.
                    if (format != null)
                    {
                        if (FieldFormatUtil.checkFormat(type, format) == false)
                        {
                            collector.Add(new DocxFcMsgObject("P2.ValueOfFormatIncorrect", attrs.getName(), format).withSomething(attrs, "format", format));
                        }
                    }
                    break;
                default:
                    break;
            }

            // Binding runs after the format check, so a format error is collected before any
            // messages raised while binding the attributes.
            applyAttributes(attrs, item, collector);
        }



        public void createImage(TagObject tag, ICollection<DocxFcMsgObject> collector)
        {
            Attrs attrs = new Attrs(tag);
            ImageItemImpl item = new ImageItemImpl();
            applyAttributes(attrs, item, collector);
        }

        public void createBarcode(TagObject tag, ICollection<DocxFcMsgObject> collector)
        {
            Attrs attrs = new Attrs(tag);
            BarcodeItemImpl item = new BarcodeItemImpl();
            applyAttributes(attrs, item, collector);
        }



        /// <summary>
        /// アイテムに attrs をバインドします。
        /// 
        /// 受け入れられない属性キーは無視します。
        /// </summary>
        private void applyAttributes(Attrs attrs, ItemImpl item, ICollection<DocxFcMsgObject> collector)
        {
            // Shortcut keys known for this item class are converted and passed to its setters
            // first; the loop below then looks only at keys that splitKeyAtColon can split.
            ItemMethodShortcutTable.invokeAll(item, attrs, collector);

            foreach (String key in attrs.getMap().Keys)
            {
                // Keys for which splitKeyAtColon returns null pass this loop without any message.
                string[] pair = FormConverterUtil.splitKeyAtColon(key);

                if (pair != null)
                {
                    string prefix = pair[0];
                    
                    // dev is the only accepted prefix: with developer mode off each dev key adds
                    // one P2.DeveloperModeIsNotEnabled message, and with it on the key is accepted
                    // without a message.
                    if (prefix.Equals("dev"))
                    {
                        if (convertParam.isDeveloperMode() == false)
                        {
                            collector.Add(new DocxFcMsgObject("P2.DeveloperModeIsNotEnabled", attrs.getName()));
                        }
                    }
                    else
                    {
                        // Any other prefix throws AssertionError, ending the run rather than
                        // adding a message.
                        throw new AssertionError(prefix);
                    }
                }
            }
        }
    }
}
