/*
 * Describes one child relationship of an object as a data object whose properties map to JSON keys
 * through DataMember names. Each setter passes its backing field by ref to notifier.Set, and the
 * getters return the fields directly. Most members are plain strings, bools or string lists;
 * RestrictedDelete alone is nullable and is omitted from output when unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// リレーションが親であることを表すリレーションシップ
    /// 参照フィールドを含む
    /// </summary>
    public class ChildRelationship : SalesforceItem
    {
        #region プロパティ

        /// <summary>
        /// 親レコードが削除されたときに、子レコードを削除するかどうかを示します
        /// </summary>
        [DataMember(Name = "cascadeDelete")]
        public bool CascadeDelete
        {
            get { return cascadeDelete; }
            // cascadeDelete is a non-nullable bool, so an instance whose setter was never called
            // reads as false.
            set { notifier.Set(ref cascadeDelete, value); }
        }

        /// <summary>
        /// 子であるオブジェクトの名前
        /// </summary>
        [DataMember(Name = "childSObject")]
        public string ChildSObject
        {
            // ChildSObject holds only the child object's name as a string, not a resolved object.
            get { return childSObject; }
            set { notifier.Set(ref childSObject, value); }
        }

        /// <summary>
        /// 子を非表示にし非推奨とする場合に指定されます
        /// </summary>
        [DataMember(Name = "deprecatedAndHidden")]
        public bool DeprecatedAndHidden
        {
            get { return deprecatedAndHidden; }
            set { notifier.Set(ref deprecatedAndHidden, value); }
        }

        /// <summary>
        /// リレーションフィールドの名前
        /// </summary>
        [DataMember(Name = "field")]
        public string Field
        {
            get { return this.field; }
            set { notifier.Set(ref this.field, value); }
        }

        /// <summary>
        /// 関係オブジェクトの名前と一致するタイプオブジェクトのフィールド
        /// </summary>
        [DataMember(Name = "junctionIdListNames")]
        public IList<string> JunctionIdListNames
        {
            // The getter returns the stored list itself, so changes a caller makes to its contents
            // alter this object's state without going through notifier.Set.
            get { return junctionIdListNames; }
            set { notifier.Set(ref junctionIdListNames, value); }
        }

        /// <summary>
        /// オブジェクトに含まれる複数の値を持つタイプオブジェクトのフィールドで、
        /// 関連オブジェクトの名前
        /// </summary>
        [DataMember(Name = "junctionReferenceTo")]
        public IList<string> JunctionReferenceTo
        {
            get { return junctionReferenceTo; }
            set { notifier.Set(ref junctionReferenceTo, value); }
        }

        /// <summary>
        /// この子であるリレーションシップの名前
        /// </summary>
        [DataMember(Name = "relationshipName")]
        public string RelationshipName
        {
            get { return relationshipName; }
            set { notifier.Set(ref relationshipName, value); }
        }

        /// <summary>
        /// Nullable with EmitDefaultValue = false, so while the value is null the key is left out
        /// of serialized output instead of being written. The bool members above have no such
        /// setting and are always written, for example as false.
        /// </summary>
        [DataMember(Name = "restrictedDelete", EmitDefaultValue = false)]
        public bool? RestrictedDelete
        {
            get { return restrictedDelete; }
            set { notifier.Set(ref restrictedDelete, value); }
        }

        #endregion


        #region フィールド

        /// <summary>
        /// 親レコードが削除されたときに子レコードが削除されるかどうかのフィールドの実体
        /// schema cascadeDelete
        /// </summary>
        private bool cascadeDelete;

        /// <summary>
        /// 子であるオブジェクトの名前の実体
        /// </summary>
        private string childSObject;

        /// <summary>
        /// 子が非表示で非推奨かどうかの実体
        /// </summary>
        private bool deprecatedAndHidden;

        /// <summary>
        /// リレーションフィールドの名前の実体
        /// </summary>
        private string field;

        /// <summary>
        /// 関係オブジェクトの名前と一致する値のリストの実体
        /// junctionIdListNames
        /// </summary>
        private IList<string> junctionIdListNames;

        /// <summary>
        /// オブジェクトに含まれる複数の値を持つタイプオブジェクトのフィールドで、
        /// 関連オブジェクトの名前のリストの実体
        /// junctionReferenceTo
        /// </summary>
        private IList<string> junctionReferenceTo;

        /// <summary>
        /// この子であるリレーションシップの名前の実体
        /// relationshipName
        /// </summary>
        private string relationshipName;

        /// <summary>
        /// restrictedDelete の実体
        /// </summary>
        private bool? restrictedDelete;

        #endregion
    }
}
