/*
 * Extension methods that run visitors over a Ribbon tree, decode escape sequences in strings and
 * attach ICommand objects to Ribbon buttons. SetAllEnable and the tree-level ReplaceEscape each
 * build a fresh visitor, wrap it in a RibbonVisitWalker and walk from the given root. The string
 * ReplaceEscape is the routine that RibbonEscapeVisitor applies to every property. The Bind
 * overloads return null instead of a binder when the button or the command is null.
 */
using System.Text.RegularExpressions;

using Microsoft.Office.Tools.Ribbon;

namespace DraveNix.Utilities.Office.Tools.Ribbon
{
    /// <summary>
    /// Ribbonに関する拡張メソッドを提供するクラス
    /// </summary>
    public static class RibbonExtensions
	{

        /// <summary>
        /// Ribbonページ自身及び、包含するコントロールのEnableプロパティを<paramref name="enable"/>に設定する
        /// </summary>
		public static void SetAllEnable(this RibbonComponent component, bool enable)
		{
            // Both SetAllEnable overloads exist only to accept either root type; each funnels into
            // the same object-typed helper.
            SetTreeEnable(component, enable);
		}
		/// <summary>
		/// Ribbonページ自身及び、包含するコントロールのEnableプロパティを<paramref name="enable"/>に設定する
		/// </summary>
		public static void SetAllEnable(this RibbonBase ribbon, bool enable)
		{
			SetTreeEnable(ribbon, enable);
		}

		/// <summary>
		/// Ribbonページ自身及び、包含するコントロールのEnableプロパティを<paramref name="enable"/>に設定する
		/// </summary>
		private static void SetTreeEnable(object target, bool enable)
		{
			// RibbonEnableVisitor overrides only Visit(RibbonControl), so Enabled changes only on
			// nodes that the walker passes in as RibbonControl.
			var visitor = new RibbonEnableVisitor(enable);
			Traversal.RibbonWalker walker = new Traversal.RibbonVisitWalker(visitor);
			walker.Walk(target);
		}


		/// <summary>
		/// Ribbonページ自身及び、包含するコントロールのLabelプロパティに包含されているエスケープシーケンスを置換する
		/// </summary>
		public static void ReplaceEscape(this RibbonComponent component)
		{
			// A new RibbonEscapeVisitor is created for each call; running it twice on the same
			// tree decodes again, so a decoded backslash followed by n would then become a
			// newline.
			ReplaceTreeEscape(component);
		}

		/// <summary>
		/// Ribbonページ自身及び、包含するコントロールのLabelプロパティに包含されているエスケープシーケンスを置換する
		/// </summary>
		public static void ReplaceEscape(this RibbonBase ribbon)
		{
			ReplaceTreeEscape(ribbon);
		}

		/// <summary>
		/// Ribbonページ自身及び、包含するコントロールのLabelプロパティに包含されているエスケープシーケンスを置換する
		/// </summary>
		private static void ReplaceTreeEscape(object target)
		{
			var visitor = new RibbonEscapeVisitor();
			Traversal.RibbonWalker walker = new Traversal.RibbonVisitWalker(visitor);
			walker.Walk(target);
		}



		/// <summary>
		/// エスケープシーケンス判定用の正規表現オブジェクト
		/// </summary>
		private static Regex ESCAPE_PATTERN = new Regex(@"\\([\\rnt])");
		/// <summary>
		/// 指定したテキストのエスケープシーケンスを置き換えます
		/// </summary>
		/// <param name="text">置換対象のテキスト</param>
		/// <returns>エスケープシーケンスを置き換えたテキスト</returns>
		public static string ReplaceEscape(this string text)
		{
			// Null or empty input is returned as is, so callers can pass unset properties straight
			// through.
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}
			
			// Matches a backslash followed by one of backslash, r, n or t, scanning left to right
			// without overlap. For example, the characters a,\,\,n give a,\,n rather than a
			// newline, because the first pair is consumed as an escaped backslash; sequences such
			// as \x are not matched and stay as they are.
			return ESCAPE_PATTERN.Replace(text, match =>
			{
				var c = match.Groups[1];
				switch (c.Value)
				{
				case "r":
					return "\r";

				case "n":
					return "\n";

				case "t":
					return "\t";

				// Only the escaped-backslash case reaches here, and it yields the single captured
				// backslash.
				default:
					return c.Value;
				}
			});
		}
		
		/// <summary>
		/// コマンドをボタンに割り当てるインスタンスを登録します
		/// </summary>
		public static Binders.IRibbonControlCommandBinder Bind<T>(this Microsoft.Office.Tools.Ribbon.RibbonButton button
			, System.Windows.Input.ICommand command
			, System.Func<T> parameter
			)
		{
			// Returns null rather than throwing, so callers must check the result before using the
			// binder.
			if (button == null || command == null)
			{
				return null;
			}
			// The parameter function is handed on as given, including when it is null.
			return new Binders.RibbonButtonCommandBinder<T>(button, command, parameter);
		}
		
		/// <summary>
		/// コマンドをボタンに割り当てるインスタンスを登録します
		/// </summary>
		public static Binders.IRibbonControlCommandBinder Bind<T>(this Microsoft.Office.Tools.Ribbon.RibbonSplitButton button
			, System.Windows.Input.ICommand command
			, System.Func<T> parameter
			)
		{
			if (button == null || command == null)
			{
				return null;
			}
			return new Binders.RibbonSplitButtonCommandBinder<T>(button, command, parameter);
		}
	}
}
