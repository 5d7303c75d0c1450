using SVFCloud.Word.Models.Salesforce;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SVFCloud.Word.WebAPI
{
	/// <summary>
	/// 取得インターフェース
	/// </summary>
	public interface IRetrievable
	{
		/// <summary>
		/// オブジェクト一覧取得
		/// </summary>
		/// <returns>オブジェクト一覧</returns>
		List<SObjectListItem> GetSObjects(IWin32Window owner);
		/// <summary>
		/// オブジェクト情報(Salesforce)取得
		/// </summary>
		/// <param name="sobjectName">オブジェクト名</param>
		/// <returns>オブジェクト</returns>
		SObjectListItem GetSObject(IWin32Window owner, string sobjectName);

		/// <summary>
		/// オブジェクト情報(Describe)取得
		/// </summary>
		/// <param name="sobjectName">オブジェクト名</param>
		/// <returns>オブジェクト</returns>
		SObjectListItem GetSObjectDescribe(IWin32Window owner, string sobjectName);
	}
}
