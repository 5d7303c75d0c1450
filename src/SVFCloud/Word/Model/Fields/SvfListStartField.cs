namespace SVFCloud.Word.Model.Fields {
    /// <summary>
    /// リストフィールドを表すクラスです。
    /// </summary>
    public class SvfListStartField : SvfItemMergeField {
        /// <summary>
        /// リストフィールドの種類を表す定数です。
        /// </summary>
        public const string TYPE = "LIST_START";

        /// <summary>
        /// リストフィールドのデフォルトの名前を表す定数です。
        /// </summary>
        public const string DEFAULT_NAME = "List";

        /// <summary>
        /// <see cref="SvfListStartField"/>を作成します。
        /// </summary>
        /// <returns>作成した<see cref="SvfListStartField"/>インスタンス。</returns>
        public static SvfListStartField Create() {
            return new SvfListStartField { Name = DEFAULT_NAME, };
        }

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

        /// <summary>
        /// alias="object mergeType="LIST"のFieldの属性一覧
        /// </summary>
        public static readonly string[] ATTRIBUTES = new string[0];
    }
}
