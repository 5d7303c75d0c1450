/*
 * Models a barcode item whose symbology, size and QR settings are kept as string properties and
 * mirrored into the Props dictionary of its SvfField. A new barcode defaults to a QR code of 50mm
 * by 50mm with correction level h and version "0", where the version may be any of the 41 strings
 * "0" to "40". After a parsed field is attached through SetField, Reload copies the normalized
 * Props values into the properties. Before Add or Edit writes to Word, Update rebuilds Props from
 * those properties.
 */
namespace SVFCloud.Word.Model.Fields {

    using System.Linq;
    using SVFCloud.Word.Model.Fields.Attributes;

    /// <summary>
    /// バーコードフィールドを表すクラスです。
    /// </summary>
    public class SvfBarcodeField : SvfValueItemField {
        /// <summary>
        /// バーコードフィールドの種類を表す定数です。
        /// </summary>
        public const string TYPE = "BARCODE";

        /// <summary>
        /// バーコードフィールドのデフォルトの名前を表す定数です。
        /// </summary>
        public const string DEFAULT_NAME = "Barcode";

        /// <summary>
        /// <see cref="SvfBarcodeField"/>を作成します。
        /// </summary>
        /// <returns>作成した<see cref="SvfBarcodeField"/>インスタンス。</returns>
        public static SvfBarcodeField Create() {
            // Name writes through to the wrapped SvfField's Name, which is separate from Props, so
            // nothing Initial does to Props can remove it.
            var it = new SvfBarcodeField { Name = DEFAULT_NAME, Value = VALUE_ATTRIBUTE.DefaultValue, };
            it.Initial();
            return it;
        }

        /// <summary>
        /// シンボルを表す列挙型定義
        /// </summary>
        public enum SymbolType {
            /// <summary>
            /// ean8
            /// </summary>
            ean8,

            /// <summary>
            /// ean13
            /// </summary>
            ean13,

            /// <summary>
            /// codabar
            /// </summary>
            codabar,

            /// <summary>
            /// code39
            /// </summary>
            code39,

            /// <summary>
            /// itf
            /// </summary>
            itf,

            /// <summary>
            /// qr_model2
            /// </summary>
            qr_model2,
        }

        /// <summary>
        /// QRコードのエラーレベルを表す列挙型定義
        /// </summary>
        public enum QrErrorCorrectionLevelType {
            /// <summary>
            /// 低
            /// </summary>
            l,

            /// <summary>
            /// 中
            /// </summary>
            m,

            /// <summary>
            /// 準高
            /// </summary>
            q,

            /// <summary>
            /// 高
            /// </summary>
            h,
        }

        /// <summary>
        /// symbol属性を取得します。
        /// </summary>
        public static readonly EnumAttribute SYMBOL_ATTRIBUTE = new EnumAttribute(
            name: "symbol",
            defaultValue: SymbolType.qr_model2
            );

        /// <summary>
        /// width属性を取得します。
        /// </summary>
        public static readonly SingleAttribute WIDTH_ATTRIBUTE = new SingleEmptyAttribute(
            name: "width",
            defaultValue: "50mm"
            );

        /// <summary>
        /// height属性を取得します。
        /// </summary>
        public static readonly SingleAttribute HEIGHT_ATTRIBUTE = new SingleEmptyAttribute(
            name: "height",
            defaultValue: "50mm"
            );

        /// <summary>
        /// qrErrorCorrectionLevel属性を取得します。
        /// </summary>
        public static readonly EnumAttribute QR_ERROR_CORRECTION_LEVEL_ATTRIBUTE = new EnumAttribute(
            name: "qrErrorCorrectionLevel",
            defaultValue: QrErrorCorrectionLevelType.h
        );

        /// <summary>
        /// qrVersion属性を取得します。
        /// </summary>
        public static readonly EnumAttribute QR_VERSION_ATTRIBUTE = new EnumAttribute(
            name: "qrVersion",
            defaultValue: "0",
            values: Enumerable.Range(0, 41).Select(i => i.ToString()).ToArray()
        );

        /// <summary>
        /// alias="symbol"のときの属性をまとめた配列
        /// </summary>
        public static readonly string[] ATTRIBUTES = new[] { SYMBOL_ATTRIBUTE.Name, WIDTH_ATTRIBUTE.Name, HEIGHT_ATTRIBUTE.Name, QR_ERROR_CORRECTION_LEVEL_ATTRIBUTE.Name, QR_VERSION_ATTRIBUTE.Name, VALUE_ATTRIBUTE.Name };

        /// <summary>
        /// 要素名を取得します。
        /// </summary>
        public override string Type {
            get {
                return TYPE;
            }
        }

        /// <summary>
        /// バーコード種類属性の値を取得または設定します。
        /// </summary>
        public string Symbol { get; set; }

        /// <summary>
        /// 幅属性の値を取得または設定します。
        /// </summary>
        public string Width { get; set; }

        /// <summary>
        /// 高さ属性の値を取得または設定します。
        /// </summary>
        public string Height { get; set; }

        /// <summary>
        /// QRコードのエラーレベル属性の値を取得または設定します。
        /// </summary>
        public string QrErrorCorrectionLevel { get; set; }

        /// <summary>
        /// QRコードのサイズ属性の値を取得または設定します。
        /// </summary>
        public string QrVersion { get; set; }

        /// <summary>
        /// <see cref="SvfItemField"/>の状態を初期化します。
        /// </summary>
        public override void Initial() {
            base.Initial();
            // Defaults go into the properties only; they reach Props when Update runs.
            this.Symbol = SYMBOL_ATTRIBUTE.DefaultValue;
            this.Width = WIDTH_ATTRIBUTE.DefaultValue;
            this.Height = HEIGHT_ATTRIBUTE.DefaultValue;
            this.QrErrorCorrectionLevel = QR_ERROR_CORRECTION_LEVEL_ATTRIBUTE.DefaultValue;
            this.QrVersion = QR_VERSION_ATTRIBUTE.DefaultValue;
        }

        /// <summary>
        /// 属性を<see cref="SvfItemField.Props"/>から設定します。
        /// </summary>
        protected override void Reload() {
            // Called from SetField once a parsed field is attached. All five attributes are read
            // whatever the symbol is, so the QR properties get whatever GetNormalizedValue gives
            // for keys that a non-QR barcode written by Update does not carry.
            base.Reload();
            this.Symbol = SYMBOL_ATTRIBUTE.GetNormalizedValue(Props);
            this.Width = WIDTH_ATTRIBUTE.GetNormalizedValue(Props);
            this.Height = HEIGHT_ATTRIBUTE.GetNormalizedValue(Props);
            this.QrErrorCorrectionLevel = QR_ERROR_CORRECTION_LEVEL_ATTRIBUTE.GetNormalizedValue(Props);
            this.QrVersion = QR_VERSION_ATTRIBUTE.GetNormalizedValue(Props);
        }

        /// <summary>
        /// <see cref="SvfItemField.Props"/>を更新します。
        /// </summary>
        protected override void Update() {
            base.Update();
            // Only the value attribute's name is passed, so every other key is dropped, including
            // symbol and any stale QR keys. The lines below then rebuild the barcode keys from the
            // properties.
            this.FilterProps(VALUE_ATTRIBUTE.Name);
            SYMBOL_ATTRIBUTE.SetNormalizedValue(Props, this.Symbol);
            WIDTH_ATTRIBUTE.SetNormalizedValue(Props, this.Width);
            HEIGHT_ATTRIBUTE.SetNormalizedValue(Props, this.Height);
            // QR settings are written only when Symbol is exactly "qr_model2", by ordinal,
            // case-sensitive comparison. For example, with Symbol "code39" Props ends with value
            // (if it was present), symbol, width and height. The QR keys removed by the filter
            // stay gone.
            if (this.Symbol == "qr_model2") {
                QR_ERROR_CORRECTION_LEVEL_ATTRIBUTE.SetNormalizedValue(Props, this.QrErrorCorrectionLevel);
                QR_VERSION_ATTRIBUTE.SetNormalizedValue(Props, this.QrVersion);
            }
        }
    }
}
