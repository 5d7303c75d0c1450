/*
 * Defines a QR code barcode element whose properties appear in a property editor with localized
 * category and description text. Each property reads and writes one named attribute through the
 * base class's string or integer accessors. String properties offer choices from an attribute
 * enumeration through a list converter. The constructor passes the XML fragment to the base class,
 * then registers the QR-specific attributes with starting values.
 */
using System.ComponentModel;
using DraveNix.Utilities.ComponentModel;
using SVFCloud.Excel.Resources.Prop;

namespace SVFCloud.Excel.TagEditor.Elements.Barcodes
{
	/// <summary>
	/// QR コードを表示するバーコード要素です。
	/// </summary>
	public class QR : AbstractBarcode
	{
		/// <summary>
		/// バーコード記号を指定するプロパティです。
		/// </summary>
		[LocalizedCategory("BarcodeSymbol", typeof(Category))]
		[LocalizedDescription("symbol", typeof(Description))]
		[TypeConverter(typeof(StringListConverter<Attribute._ScrgSymbol_QR>))]
		public override string symbol
		{
			// The getter returns the symbol attribute as text and the setter stores the new value
			// under the same key. The converter limits the editor's choices to the QR symbol list.
			get { return GetAttributeStringValue(Attribute._ScrgAttribute.symbol); }
			set { SetAttributeValue(Attribute._ScrgAttribute.symbol, value); }
		}

		/// <summary>
		/// 識別子を指定するプロパティです。
		/// </summary>
		[LocalizedCategory("Attribute", typeof(Category))]
		[LocalizedDescription("name", typeof(Description))]
		[TypeConverter(typeof(StringListConverter<Names>))]
		public override string name
		{
			// Candidate names come from the Names list via the converter, while the value itself
			// is kept in the name attribute.
			get { return GetAttributeStringValue(Attribute._ScrgAttribute.name); }
			set { SetAttributeValue(Attribute._ScrgAttribute.name, value); }
		}

		/// <summary>
		/// 上側の余白幅を指定するプロパティです。
		/// </summary>
		[LocalizedCategory("Attribute", typeof(Category))]
		[LocalizedDescription("padding", typeof(Description))]
		public override int paddingTop
		{
			// Padding uses the integer accessors. All four padding properties share one
			// description key, but each reads and writes its own attribute.
			get { return GetAttributeIntValue(Attribute._ScrgAttribute.paddingTop); }
			set { SetAttributeValue(Attribute._ScrgAttribute.paddingTop, value); }
		}

		/// <summary>
		/// 下側の余白幅を指定するプロパティです。
		/// </summary>
		[LocalizedCategory("Attribute", typeof(Category))]
		[LocalizedDescription("padding", typeof(Description))]
		public override int paddingBottom
		{
			get { return GetAttributeIntValue(Attribute._ScrgAttribute.paddingBottom); }
			set { SetAttributeValue(Attribute._ScrgAttribute.paddingBottom, value); }
		}

		/// <summary>
		/// 左側の余白幅を指定するプロパティです。
		/// </summary>
		[LocalizedCategory("Attribute", typeof(Category))]
		[LocalizedDescription("padding", typeof(Description))]
		public override int paddingLeft
		{
			get { return GetAttributeIntValue(Attribute._ScrgAttribute.paddingLeft); }
			set { SetAttributeValue(Attribute._ScrgAttribute.paddingLeft, value); }
		}

		/// <summary>
		/// 右側の余白幅を指定するプロパティです。
		/// </summary>
		[LocalizedCategory("Attribute", typeof(Category))]
		[LocalizedDescription("padding", typeof(Description))]
		public override int paddingRight
		{
			get { return GetAttributeIntValue(Attribute._ScrgAttribute.paddingRight); }
			set { SetAttributeValue(Attribute._ScrgAttribute.paddingRight, value); }
		}

		/// <summary>
		/// 配置を指定するプロパティです。
		/// </summary>
		[LocalizedCategory("Attribute", typeof(Category))]
		[LocalizedDescription("align", typeof(Description))]
		[TypeConverter(typeof(StringListConverter<Attribute._ScrgAlign>))]
		public override string align
		{
			// Alignment choices come from the shared align enumeration rather than a QR-specific
			// one.
			get { return GetAttributeStringValue(Attribute._ScrgAttribute.align); }
			set { SetAttributeValue(Attribute._ScrgAttribute.align, value); }
		}

		/// <summary>
		/// 誤り訂正レベルを指定するプロパティです。
		/// </summary>
		[LocalizedCategory("Attribute", typeof(Category))]
		[LocalizedDescription("ec", typeof(Description))]
		[TypeConverter(typeof(StringListConverter<Attribute._ScrgEC>))]
		public string ec
		{
			// The error correction level is declared here rather than overridden, so only QR
			// elements expose it; its choices come from the EC enumeration.
			get { return GetAttributeStringValue(Attribute._ScrgAttribute.ec); }
			set { SetAttributeValue(Attribute._ScrgAttribute.ec, value); }
		}

		/// <summary>
		/// 記号のモードを指定するプロパティです。
		/// </summary>
		[LocalizedCategory("Attribute", typeof(Category))]
		[LocalizedDescription("designMode", typeof(Description))]
		[TypeConverter(typeof(StringListConverter<Attribute._ScrgDesignModeQR>))]
		public string designMode
		{
			// Like ec, this property exists only on QR elements, and the editor lists values from
			// the QR design mode enumeration.
			get { return GetAttributeStringValue(Attribute._ScrgAttribute.designMode); }
			set { SetAttributeValue(Attribute._ScrgAttribute.designMode, value); }
		}

		/// <summary>
		/// 記号のサイズを指定するプロパティです。
		/// </summary>
		[LocalizedCategory("Attribute", typeof(Category))]
		[LocalizedDescription("ver", typeof(Description))]
		public int ver
		{
			// The value is stored as an integer attribute, and this class makes no range check
			// before passing it on.
			get { return GetAttributeIntValue(Attribute._ScrgAttribute.ver); }
			set { SetAttributeValue(Attribute._ScrgAttribute.ver, value); }
		}

		/// <summary>
		/// セルのサイズを指定するプロパティです。
		/// </summary>
		[LocalizedCategory("Attribute", typeof(Category))]
		[LocalizedDescription("cellSz", typeof(Description))]
		public int cellSz
		{
			// Cell size is stored the same way as ver, as an integer attribute with no check in
			// this class.
			get { return GetAttributeIntValue(Attribute._ScrgAttribute.cellSz); }
			set { SetAttributeValue(Attribute._ScrgAttribute.cellSz, value); }
		}


		/// <summary>
		/// QR コードが持っている初期値でインスタンスを作成するコンストラクタです。
		/// </summary>
		/// <param name="doc">QR コードを表示するバーコードの要素タグです。</param>
		public QR(XmlFragment doc)
			: base(doc)
		{
			// The base constructor has already run with the fragment, so these calls add the
			// QR-specific attributes after the base setup. QR_MODEL2 is the starting symbol.
			this.AddAttribute(Attribute._ScrgAttribute.symbol, "QR_MODEL2");
			// L is the lowest of the standard QR error correction levels, which are L, M, Q and H.
			this.AddAttribute(Attribute._ScrgAttribute.ec, "L");
			this.AddAttribute(Attribute._ScrgAttribute.designMode, "AUTO");
			// Both ver and cellSz start at 0, and their setters above replace these values.
			this.AddAttribute(Attribute._ScrgAttribute.ver, 0);
			this.AddAttribute(Attribute._ScrgAttribute.cellSz, 0);
		}
	}
}
