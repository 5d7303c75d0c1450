/*
 * Models an image item whose width and height are strings defaulting to "0mm", held as properties
 * and mirrored into the SvfField's Props. After SetField, Reload reads both values back through
 * their attribute objects. Before Add or Edit, Update keeps only width, height and value in Props
 * and writes the two sizes again.
 */
namespace SVFCloud.Word.Model.Fields {

    using SVFCloud.Word.Model.Fields.Attributes;

    /// <summary>
    /// イメージフィールドを表すクラスです。
    /// </summary>
    public class SvfImageField : SvfValueItemField {
        /// <summary>
        /// イメージフィールドの種類を表す定数です。
        /// </summary>
        public const string TYPE = "IMAGE";

        /// <summary>
        /// イメージフィールドのデフォルトの名前を表す定数です。
        /// </summary>
        public const string DEFAULT_NAME = "Image";

        /// <summary>
        /// <see cref="SvfImageField"/>を作成します。
        /// </summary>
        /// <returns>作成した<see cref="SvfImageField"/>インスタンス。</returns>
        public static SvfImageField Create() {
            // Name and Value are assigned before Initial; Name is stored on the wrapped SvfField,
            // apart from Props.
            var it = new SvfImageField { Name = DEFAULT_NAME, Value = VALUE_ATTRIBUTE.DefaultValue, };
            it.Initial();
            return it;
        }

        /// <summary>
        /// width属性を表す属性です。
        /// </summary>
        public static readonly SingleAttribute WIDTH_ATTRIBUTE = new SingleEmptyAttribute(
            name: "width",
            defaultValue: "0mm"
            );

        /// <summary>
        /// height属性を表す属性です。
        /// </summary>
        public static readonly SingleAttribute HEIGHT_ATTRIBUTE = new SingleEmptyAttribute(
            name: "height",
            defaultValue: "0mm"
            );

        /// <summary>
        /// alias="image"のときの属性をまとめた配列
        /// </summary>
        public static readonly string[] ATTRIBUTES = new[] { WIDTH_ATTRIBUTE.Name, HEIGHT_ATTRIBUTE.Name, VALUE_ATTRIBUTE.Name };

        /// <summary>
        /// 要素名を取得します。
        /// </summary>
        public override string Type {
            get {
                return TYPE;
            }
        }

        /// <summary>
        /// 幅属性の値を取得または設定します。
        /// </summary>
        public string Width { get; set; }

        /// <summary>
        /// 高さ属性の値を取得または設定します。
        /// </summary>
        public string Height { get; set; }

        /// <summary>
        /// <see cref="SvfItemField"/>の状態を初期化します。
        /// </summary>
        public override void Initial() {
            base.Initial();
            // Both sizes start at "0mm" in the properties and reach Props only when Update runs.
            this.Width = WIDTH_ATTRIBUTE.DefaultValue;
            this.Height = HEIGHT_ATTRIBUTE.DefaultValue;
        }

        /// <summary>
        /// 属性を<see cref="SvfItemField.Props"/>から設定します。
        /// </summary>
        protected override void Reload() {
            base.Reload();
            // Reads the sizes from the Props of the field SetField just attached.
            this.Width = WIDTH_ATTRIBUTE.GetNormalizedValue(Props);
            this.Height = HEIGHT_ATTRIBUTE.GetNormalizedValue(Props);
        }

        /// <summary>
        /// <see cref="SvfItemField.Props"/>を更新します。
        /// </summary>
        protected override void Update() {
            base.Update();
            // Attributes outside width, height and value are removed before the sizes are
            // rewritten, so keys left from another kind of field are not carried into Word.
            this.FilterProps(ATTRIBUTES);
            WIDTH_ATTRIBUTE.SetNormalizedValue(Props, this.Width);
            HEIGHT_ATTRIBUTE.SetNormalizedValue(Props, this.Height);
        }
    }
}
