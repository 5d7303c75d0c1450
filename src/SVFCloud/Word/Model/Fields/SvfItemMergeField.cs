/*
 * Base for items placed in Word as MERGEFIELD fields; Update sets that source type after the
 * shared setup.
 */
namespace SVFCloud.Word.Model.Fields {
    public abstract class SvfItemMergeField : SvfItemField {
        /// <summary>
        /// <see cref="SvfItemField.Field"/>の <see cref="SvfField.Source"/>を更新します。
        /// </summary>
        protected override void Update() {
            base.Update();
            Field.Source.Type = "MERGEFIELD";
        }
    }
}
