/*
 * Declares the barcode element. The abstract base fixes the tag name, marks the element as a
 * start-and-end tag, and registers the four paddings and align with default values. The concrete
 * Barcode exposes those, plus symbol, as property-grid properties. Each property reads and writes
 * the attribute list held by Element, so an edit in the grid changes what the element renders.
 */
using SVFCloud.Excel.Resources.Prop;
using System;
using DraveNix.Utilities.ComponentModel;

namespace SVFCloud.Excel.TagEditor.Elements
{
    public abstract class AbstractBarcode: Element
    {
        public AbstractBarcode(XmlFragment doc) : base(doc)
        {
            // Every barcode kind shares the Barcode tag name; AddElement picks the concrete class
            // from the symbol attribute, not from the tag.
            ElementName = "Barcode";
            ElementType = _ScrgElementType.typeBarcode;

            // 属性はこの順番で追加する
            AddAttribute(Attribute._ScrgAttribute.paddingTop, 0);
            AddAttribute(Attribute._ScrgAttribute.paddingBottom, 0);
            AddAttribute(Attribute._ScrgAttribute.paddingLeft, 0);
            AddAttribute(Attribute._ScrgAttribute.paddingRight, 0);
            // align defaults to TOP_LEFT, the first choice in _ScrgAlign; the paddings default to
            // the int 0, which is written out as "0" because only null or empty values are
            // omitted.
            AddAttribute(Attribute._ScrgAttribute.align, "TOP_LEFT");

            // With both flags set, a childless barcode renders as a self-closing tag;
            // LoadFromString later sets end from the reader.
            start = true;
            end = true;
        }

        public abstract string symbol { get; set; }

        public abstract int paddingTop { get; set; }

        public abstract int paddingBottom { get; set; }

        public abstract int paddingLeft { get; set; }

        public abstract int paddingRight { get; set; }

        public abstract string align { get; set; }
    }

    public class Barcode : AbstractBarcode
    {
        [LocalizedCategory("BarcodeSymbol", typeof(Category)), LocalizedDescription("symbol", typeof(Description)), System.ComponentModel.TypeConverter(typeof(StringListConverter<Attribute._ScrgSymbol>))]
        public override string symbol
        {
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.symbol); }
            set { SetAttributeValue(Attribute._ScrgAttribute.symbol, value); }
        }

        [LocalizedCategory("Attribute", typeof(Category)), LocalizedDescription("name", typeof(Description)), System.ComponentModel.TypeConverter(typeof(StringListConverter<Names>))]
        public override string name
        {
            // 文字列として設定する
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.name); }
            set { SetAttributeValue(Attribute._ScrgAttribute.name, value); }
        }

        [LocalizedCategory("Attribute", typeof(Category)), LocalizedDescription("padding", typeof(Description))]
        public override int paddingTop
        {
            // Values loaded from XML are stored as strings, so the int getters parse them, and a
            // padding that cannot be parsed reads as 0.
            get { return GetAttributeIntValue(Attribute._ScrgAttribute.paddingTop); }
            set { SetAttributeValue(Attribute._ScrgAttribute.paddingTop, value); }
        }

        [LocalizedCategory("Attribute", typeof(Category)), LocalizedDescription("padding", typeof(Description))]
        public override int paddingBottom
        {
            get { return GetAttributeIntValue(Attribute._ScrgAttribute.paddingBottom); }
            set { SetAttributeValue(Attribute._ScrgAttribute.paddingBottom, value); }
        }

        [LocalizedCategory("Attribute", typeof(Category)), LocalizedDescription("padding", typeof(Description))]
        public override int paddingLeft
        {
            get { return GetAttributeIntValue(Attribute._ScrgAttribute.paddingLeft); }
            set { SetAttributeValue(Attribute._ScrgAttribute.paddingLeft, value); }
        }

        [LocalizedCategory("Attribute", typeof(Category)), LocalizedDescription("padding", typeof(Description))]
        public override int paddingRight
        {
            get { return GetAttributeIntValue(Attribute._ScrgAttribute.paddingRight); }
            set { SetAttributeValue(Attribute._ScrgAttribute.paddingRight, value); }
        }

        [LocalizedCategory("Attribute", typeof(Category)), LocalizedDescription("align", typeof(Description)), System.ComponentModel.TypeConverter(typeof(StringListConverter<Attribute._ScrgAlign>))]
        public override string align
        {
            get { return GetAttributeStringValue(Attribute._ScrgAttribute.align); }
            set { SetAttributeValue(Attribute._ScrgAttribute.align, value); }
        }

        public Barcode(XmlFragment doc) : base(doc)
        {
            // Added after the base constructor's attributes, so symbol is written last: name, the
            // four paddings, align, then symbol.
            this.AddAttribute(Attribute._ScrgAttribute.symbol, null);
        }
    }
}
