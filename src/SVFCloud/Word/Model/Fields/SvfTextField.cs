namespace SVFCloud.Word.Model.Fields {
    /// <summary>
    /// テキストフィールドを表すクラスです。
    /// </summary>
    public class SvfTextField : SvfValueItemField {
        /// <summary>
        /// テキストフィールドの種類を表す定数です。
        /// </summary>
        public const string TYPE = "TEXT";

        /// <summary>
        /// テキストフィールドのデフォルトの名前を表す定数です。
        /// </summary>
        public const string DEFAULT_NAME = "Text";

        /// <summary>
        /// <see cref="SvfTextField"/>を作成します。
        /// </summary>
        /// <returns>作成した<see cref="SvfTextField"/>インスタンス。</returns>
        public static SvfTextField Create() {
            var it = new SvfTextField { Name = DEFAULT_NAME, Value = VALUE_ATTRIBUTE.DefaultValue, };
            it.Initial();
            return it;
        }

        /// <summary>
        /// 属性名一覧
        /// </summary>
        public static readonly string[] ATTRIBUTES = new[] { "value" };

        /// <summary>
        /// 要素名を取得します。
        /// </summary>
        public override string Type {
            get {
                return TYPE;
            }
        }

        /// <summary>
        /// <see cref="SvfItemField.Field"/>を更新します。
        /// </summary>
        protected override void Update() {
            base.Update();
            FilterProps(ATTRIBUTES);
        }
    }
}
