/*
 * Base for the typed SVF items edited in Word; each item wraps one SvfField and keeps its typed
 * properties in step with that field's Props dictionary. Create maps a type string such as "DATE"
 * to a new item with defaults, and SetField attaches a parsed field and calls Reload so that
 * subclasses read Props into their properties. Add and Edit work the other way: Update stamps
 * Type, makes sure a Word source and text exist and lets subclasses rewrite Props, then the
 * SvfField renders its text into Word. FilterProps is the helper subclasses use to drop keys that
 * don't belong to their kind.
 */
namespace SVFCloud.Word.Model.Fields {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Office.Interop.Word;
    using DraveNix.Utilities.Linq;
    using SVFCloud.Word.Models.Word;

    /// <summary>
    /// SVF帳票定義の項目の情報を保持するクラスです。
    /// </summary>
    public abstract class SvfItemField {
        /// <summary>
        /// <see cref="SvfItemField"/>の種類を返します。
        /// </summary>
        public abstract string Type { get; }

        /// <summary>
        /// 指定した種類に応じて、<see cref="SvfItemField"/>を作成します。
        /// </summary>
        /// <param name="type"><see cref="SvfField.Type"/></param>
        /// <returns>作成した<see cref="SvfItemField"/>のインスタンス。</returns>
        public static SvfItemField Create(string type) {
            // Cases are the TYPE constants of the seven item classes; an unmatched or null type
            // falls to default.
            switch (type) {
                case SvfDateField.TYPE:
                    return SvfDateField.Create();
                case SvfImageField.TYPE:
                    return SvfImageField.Create();
                case SvfListStartField.TYPE:
                    return SvfListStartField.Create();
                case SvfNumberField.TYPE:
                    return SvfNumberField.Create();
                case SvfTextField.TYPE:
                    return SvfTextField.Create();
                case SvfBarcodeField.TYPE:
                    return SvfBarcodeField.Create();
                case SvfBooleanField.TYPE:
                    return SvfBooleanField.Create();
                default:
                    // SvfItemFieldParser treats null as an unsupported type and skips the field.
                    return null;
            }
        }

        /// <summary>
        /// フィールド名を取得または設定します。
        /// </summary>
        public string Name { 
            // Name lives on the wrapped SvfField rather than in Props, so replacing Field through
            // SetField also replaces the name.
            get {
                return Field.Name;
            }
            set {
                Field.Name = value;
            }
        }

        /// <summary>
        /// SVFフィールドを取得または設定します。
        /// </summary>
        public SvfField Field { get; set; } = new SvfField();

        /// <summary>
        /// SVFフィールドの属性一覧
        /// </summary>
        protected IDictionary<string, string> Props {
            // Props always refers to the current Field's dictionary, so after SetField subclasses
            // read and write the parsed field's attributes.
            get {
                return Field.Props;
            }
        }

        /// <summary>
        /// SVFフィールドをWordドキュメントの選択範囲に追加します。
        /// </summary>
        /// <param name="selection">Wordドキュメント。</param>
        public virtual void Add(Selection selection) {
            // Update runs first so that Props, Type and Source match the current properties before
            // SvfField renders its text.
            Update();
            Field?.Add(selection);
        }

        /// <summary>
        /// SVFフィールドをWordドキュメントの選択範囲上で編集します。
        /// </summary>
        /// <param name="selection">Wordドキュメント。</param>
        public virtual void Edit(Selection selection) {
            Update();
            Field?.Edit(selection);
        }

        /// <summary>
        /// <see cref="SvfField"/>を設定し、設定した内容で<see cref="SvfItemField"/>の状態を復元します。
        /// </summary>
        /// <param name="field"><see cref="SvfField"/></param>
        public virtual void SetField(SvfField field) {
            // Field is swapped before Reload so that subclasses read the new field's Props.
            this.Field = field;
            Reload();
        }

        /// <summary>
        /// <see cref="SvfItemField"/>の状態を初期化します。
        /// </summary>
        public virtual void Initial() {
            // Only the attributes are cleared; the field's Name and Type are kept.
            Props.Clear();
        }

        /// <summary>
        /// 属性を<see cref="SvfItemField.Props"/>から設定します。
        /// </summary>
        protected virtual void Reload() {

        }

        /// <summary>
        /// <see cref="SvfItemField.Props"/>を更新します。
        /// </summary>
        protected virtual void Update() {
            // Type is taken from the subclass, so a field is always written with this item's TYPE
            // constant.
            Field.Type = Type;
            // Creating Source and Text here lets SvfField.Add and Edit go ahead: a null Source
            // would throw there, and a null Text would leave the rendered text unwritten.
            if (Field.Source == null) {
                Field.Source = new WordField();
            }
            if (Field.Source.Text == null) {
                Field.Source.Text = new WordText();
            }
        }

        /// <summary>
        /// フィールドの属性を、指定された属性以外削除する。
        /// </summary>
        /// <param name="names">指定した属性。空配列であれば空になる。nullであれば何もしない。</param>
        protected void FilterProps(params String[] names) {
            // A null Field or null names leaves Props untouched.
            if (this.Field == null || names == null) {
                return;
            }

            var set = System.Linq.Enumerable.ToHashSet(names);

            var props = this.Field.Props;
            // A zero-length array, such as the one SvfListStartField passes, removes every
            // attribute.
            if (names.Length == 0) {
                props.Clear();
                return;
            }
            // Keys are copied to a list first because removing entries while enumerating the
            // dictionary's Keys would throw. Example: names {format, value} applied to Props
            // {format, value, width} removes only width.
            foreach (var name in props.Keys.ToList()) {
                if (!set.Contains(name)) {
                    props.Remove(name);
                }
            }
        }

    }
}
