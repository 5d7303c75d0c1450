using System;

using Microsoft.Office.Tools.Ribbon;

namespace DraveNix.Utilities.Office.Tools.Ribbon.Traversal
{
	/// <summary>
	/// VisitorパターンのIRibbonVisitorの拡張メソッドを提供するクラス
	/// </summary>
	public static class RibbonVisitorExtensions
	{
		/// <summary>
		/// コールバック関数を訪問順に呼び出すビジターを作成する
		/// object型はIRibbonVisitorによりベースコンポーネントを指定することが出来る
		/// Ribbonビジターの訪問順探索は、ベースコンポーネントが確度高く、
		/// 引数に指定された時点でコールバック関数が呼び出されるので、
		/// Componentを指定する場合はベースコンポーネントを使用する事
		/// 例）JSDynamicMenu -> RibbonMenu
		/// </summary>
		public static IRibbonVisitor Create(Action<object> action)
		{
			return new RibbonFunctionVisitor(action);
		}

		/// <summary>
		/// コールバック関数を訪問順に呼び出すビジターを作成する
		/// ジェネリック型はIRibbonVisitorによりベースコンポーネントを指定することが出来る
		/// Ribbonビジターの訪問順探索は、ベースコンポーネントが確度高く、
		/// 引数に指定された時点でコールバック関数が呼び出されるので、
		/// Componentを指定する場合はベースコンポーネントを使用する事
		/// 例）JSDynamicMenu -> RibbonMenu
		/// </summary>
		public static IRibbonVisitor Create<T>(Action<T> action)
		{
			return Create(o =>
			{
				// Nodes of other types are skipped quietly. A node that is not a T never reaches
				// the action.
				if (o is T)
				{
					action(((T)o));
				}
				return;
			});
		}
	}

}
