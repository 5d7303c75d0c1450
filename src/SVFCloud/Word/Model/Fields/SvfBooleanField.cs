/*
 * Models a boolean item whose only extra setting is a format string defaulting to "true;false",
 * kept in Format and mirrored into the SvfField's Props. Reload copies it out of Props after
 * SetField. Update trims Props to format and value and writes Format back before Add or Edit
 * reaches Word.
 */
namespace SVFCloud.Word.Model.Fields {

    using SVFCloud.Word.Model.Fields.Attributes;

    /// <summary>
    /// ブーリアンフィールドを表すクラスです。
    /// </summary>
    public class SvfBooleanField : SvfValueItemField {
        /// <summary>
        /// ブーリアンフィールドの種類を表す定数です。
        /// </summary>
        public const string TYPE = "BOOLEAN";

        /// <summary>
        /// ブーリアンフィールドのデフォルトの名前を表す定数です。
        /// </summary>
        public const string DEFAULT_NAME = "Boolean";

        /// <summary>
        /// <see cref="SvfBooleanField"/>を作成します。
        /// </summary>
        /// <returns>作成した<see cref="SvfBooleanField"/>インスタンス。</returns>
        public static SvfBooleanField Create() {
            // Name is held on the wrapped SvfField rather than in Props, so Initial, which runs
            // afterwards, leaves it in place.
            var it = new SvfBooleanField { Name = DEFAULT_NAME, Value = VALUE_ATTRIBUTE.DefaultValue, };
            it.Initial();
            return it;
        }

        /// <summary>
        /// 表示形式属性のデフォルトの表示形式を保持する属性です。
        /// </summary>
        public static readonly SingleAttribute FORMAT_ATTRIBUTE = new SingleAttribute(
            name: "format",
            defaultValue: "true;false"
            );

        /// <summary>
        /// alias="boolean"のときの属性をまとめた配列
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
            // The default lives only in the property until Update writes it into Props.
            this.Format = FORMAT_ATTRIBUTE.DefaultValue;
        }

        /// <summary>
        /// 属性を<see cref="SvfItemField.Props"/>から設定します。
        /// </summary>
        protected override void Reload() {
            base.Reload();
            // Runs after SetField has swapped in a parsed field, so this reads that field's
            // attributes.
            this.Format = FORMAT_ATTRIBUTE.GetNormalizedValue(Props);
        }

        /// <summary>
        /// <see cref="SvfItemField.Props"/>を更新します。
        /// </summary>
        protected override void Update() {
            base.Update();
            // Keeps only the format and value keys, so attributes carried over from a field of
            // another kind are dropped before the format is rewritten.
            this.FilterProps(ATTRIBUTES);
            FORMAT_ATTRIBUTE.SetNormalizedValue(Props, this.Format);
        }
    }
}
