/*
 * Models a date item whose display format must be one of 14 listed patterns: six date-and-time
 * forms, six date-only forms and two time forms, with "yyyy/MM/dd" as the default. Format is kept
 * as a property and mirrored into the SvfField's Props. Reload reads it after SetField, and Update
 * writes it back after trimming Props to format and value. CreateForTimeType builds an ordinary
 * date field and changes only its format.
 */
namespace SVFCloud.Word.Model.Fields {

    using SVFCloud.Word.Model.Fields.Attributes;

    /// <summary>
    /// 日付フィールドを表すクラスです。
    /// </summary>
    public class SvfDateField : SvfValueItemField {
        /// <summary>
        /// 日付フィールドの種類を表す定数です。
        /// </summary>
        public const string TYPE = "DATE";

        /// <summary>
        /// 日付フィールドのデフォルトの名前を表す定数です。
        /// </summary>
        public const string DEFAULT_NAME = "Date";

        /// <summary>
        /// <see cref="SvfDateField"/>を作成します。
        /// </summary>
        /// <returns>作成した<see cref="SvfDateField"/>インスタンス。</returns>
        public static SvfDateField Create() {
            // Name and Value are set before Initial, and Name lives on the wrapped SvfField, so it
            // is not affected by Initial.
            var it = new SvfDateField { Name = DEFAULT_NAME, Value = VALUE_ATTRIBUTE.DefaultValue, };
            it.Initial();
            return it;
        }

        /// <summary>
        /// alias="date" type="TIME"のフィールドを作成します。フィールドの書式はHH:mmに設定されます。
        /// </summary>
        public static SvfDateField CreateForTimeType() {
            // Builds a normal date field first so that Name, Value and the Initial defaults are in
            // place. It then narrows Format to "HH:mm", which is one of the allowed values.
            var it = SvfDateField.Create();
            it.Format = "HH:mm";
            return it;
        }

        /// <summary>
        /// 表示形式属性のデフォルトの表示形式を保持する属性です。
        /// </summary>
        public static EnumAttribute FORMAT_ATTRIBUTE = new EnumAttribute(
            name: "format",
            defaultValue: "yyyy/MM/dd",
            values: new[]{
                "yyyy/MM/dd HH:mm",
                "yyyy-MM-dd HH:mm",
                "dd/MM/yyyy HH:mm",
                "dd-MM-yyyy HH:mm",
                "MM/dd/yyyy HH:mm",
                "MM-dd-yyyy HH:mm",
                "yyyy/MM/dd",
                "yyyy-MM-dd",
                "dd/MM/yyyy",
                "dd-MM-yyyy",
                "MM/dd/yyyy",
                "MM-dd-yyyy",
                "HH:mm:ss",
                "HH:mm",
            }
        );

        /// <summary>
        /// alias="date"のときの属性をまとめた配列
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
            // The default stays in the property until Update copies it into Props.
            this.Format = FORMAT_ATTRIBUTE.DefaultValue;
        }

        /// <summary>
        /// 属性を<see cref="SvfItemField.Props"/>から設定します。
        /// </summary>
        protected override void Reload() {
            base.Reload();
            // Reads from the Props of whichever field SetField attached just before.
            this.Format = FORMAT_ATTRIBUTE.GetNormalizedValue(Props);
        }

        /// <summary>
        /// <see cref="SvfItemField.Props"/>を更新します。
        /// </summary>
        protected override void Update() {
            base.Update();
            // Keeps only format and value, then rewrites format from the property, so a format
            // edited through Format replaces the parsed one.
            this.FilterProps(ATTRIBUTES);
            FORMAT_ATTRIBUTE.SetNormalizedValue(Props, this.Format);
        }
    }
}
