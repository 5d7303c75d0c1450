/*
 * Models a numeric item whose display format is one of four patterns, "0", "0.00", "#,##0" or
 * "#,##0.00", with "0" as the default. The format is held in Format and mirrored into the
 * SvfField's Props. Reload copies it out after SetField, and Update writes it back before Add or
 * Edit, after trimming Props to format and value.
 */
namespace SVFCloud.Word.Model.Fields {

    using SVFCloud.Word.Model.Fields.Attributes;

    /// <summary>
    /// 数値フィールドを表すクラスです。
    /// </summary>
    public class SvfNumberField : SvfValueItemField {
        /// <summary>
        /// 数値フィールドの種類を表す定数です。
        /// </summary>
        public const string TYPE = "NUMBER";

        /// <summary>
        /// 数値フィールドのデフォルトの名前を表す定数です。
        /// </summary>
        public const string DEFAULT_NAME = "Number";

        /// <summary>
        /// <see cref="SvfNumberField"/>を作成します。
        /// </summary>
        /// <returns>作成した<see cref="SvfNumberField"/>インスタンス。</returns>
        public static SvfNumberField Create() {
            // Name and Value are set first; Name is held on the wrapped SvfField, so Initial
            // leaves it as it is.
            var it = new SvfNumberField { Name = DEFAULT_NAME, Value = VALUE_ATTRIBUTE.DefaultValue, };
            it.Initial();
            return it;
        }

        /// <summary>
        /// 表示形式属性のデフォルトの表示形式を保持する属性です。
        /// </summary>
        public static EnumAttribute FORMAT_ATTRIBUTE = new EnumAttribute(
            name: "format",
            defaultValue: "0",
            values: new[] { "0", "0.00", "#,##0", "#,##0.00" }
        );

        /// <summary>
        /// alias="value type="NUMBER"のときの属性をまとめた配列
        /// </summary>
        public static readonly string[] ATTRIBUTES = new[] { FORMAT_ATTRIBUTE.Name, VALUE_ATTRIBUTE.Name };

        /// <summary>
        /// 要素名を取得します。
        /// </summary>
        public override string Type {
            get {
                return TYPE;
            }
        }

        /// <summary>
        /// 表示形式属性の値を取得または設定します。
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// <see cref="SvfItemField"/>の状態を初期化します。
        /// </summary>
        public override void Initial() {
            base.Initial();
            // The default stays in the property until Update writes it into Props.
            this.Format = FORMAT_ATTRIBUTE.DefaultValue;
        }

        /// <summary>
        /// 属性を<see cref="SvfItemField.Props"/>から設定します。
        /// </summary>
        protected override void Reload() {
            base.Reload();
            // Reads the format from the field that SetField just attached.
            this.Format = FORMAT_ATTRIBUTE.GetNormalizedValue(Props);
        }

        /// <summary>
        /// <see cref="SvfItemField.Props"/>を更新します。
        /// </summary>
        protected override void Update() {
            base.Update();
            // Dropping keys other than format and value first means attributes left from another
            // kind of field never reach Word.
            this.FilterProps(ATTRIBUTES);
            FORMAT_ATTRIBUTE.SetNormalizedValue(Props, this.Format);
        }
    }
}
