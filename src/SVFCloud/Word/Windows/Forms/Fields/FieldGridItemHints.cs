using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Windows.Forms.Fields.Columns;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DraveNix.Utilities;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Word.Windows.Forms.Fields
{
    /// <summary>
    /// フィールドアイテムグリッドアイテムヒント
    /// </summary>
    [Flags]
    public enum FieldGridItemHints
	{
		/// <summary>
		/// なし
		/// </summary>
        None = 0,
		/// <summary>
		/// 自動挿入フィールド
		/// </summary>
        AutoInserted = 2,
		/// <summary>
		/// 終端
		/// </summary>
        Terminal = 4,
		/// <summary>
		/// ポリモーフィック
		/// </summary>
        Polymorphic = 8,
		/// <summary>
		/// ネーム・ポインティング
		/// </summary>
        NamePointing = 16,
		/// <summary>
		/// 入力必須
		/// </summary>
        Required = 32,
		/// <summary>
		/// 参照専用
		/// </summary>
        ReadOnly = 64,
	}
}
