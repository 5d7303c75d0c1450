using System;
using System.Drawing;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
	/// <summary>
	/// <see cref="Form"/>に対する拡張メソッドを提供する静的クラス。
	/// </summary>
	public static class FormExtensions
	{
		#region メソッド

		/// <summary>
		/// ユーザーがサイズ変更できるようにしてある<see cref="Form"/>かを判断する。
		/// ユーザーがサイズ変更できるようにしている<see cref="Form"/>とは以下。
		/// <list type="table">
		/// 	<listheader>
		/// 		<term>有効なプロパティ</term>
		/// 		<description>詳細</description>
		/// 	</listheader>
		/// 	<item>
		/// 		<term><see cref="Form.FormBorderStyle" />=<see cref="FormBorderStyle.Sizable" /></term>
		/// 		<description>ユーザーがサイズ変更可能な標準的なフォームです。最大化ボタンと最小化ボタンが表示されます。</description>
		/// 	</item>
		/// 	<item>
		/// 		<term><see cref="Form.FormBorderStyle" />=<see cref="FormBorderStyle.SizableToolWindow" /></term>
		/// 		<description>ユーザーがサイズ変更可能なツール ウィンドウです。ツール ウィンドウは表示されるタスクバーにはなく、フォームのタイトル バーでわずかに短いキャプションを表示します。</description>
		/// 	</item>
		/// </list>
		/// </summary>
		/// <param name="form">サイズ変更の設定を確認したい<see cref="Form"/>。</param>
		/// <returns>ユーザーが サイズ変更できるようにしてある<see cref="Form"/>の場合は <see langword="true"/>; otherwise, <see langword="false"/>.</returns>
		public static bool IsResizable(this Form form)
		{
			return form.FormBorderStyle == FormBorderStyle.Sizable
					|| form.FormBorderStyle == FormBorderStyle.SizableToolWindow;
		}

		/// <summary>
		/// フォームが存在するモニターにフィットできように大きさや位置を調整します。
		/// </summary>
		/// <param name="form">調整したい<see cref="Form"/>。</param>
		public static void FitScreen(this Form form)
		{
			// マルチ モニター システムでは、ユーザーがプライマリ スクリーンのタスクバーを移動すると、このプロパティが変更されることがあります。
			var workArea = Screen.FromControl(form).WorkingArea;

			// Empty means the form already fits; any other result holds the new bounds.
			var fitBounds = form.FitArea(workArea);
			if (fitBounds.IsEmpty)
			{
				// 調整する必要がなし。
				return;
			}

			// APIとしてのKeepInBoundsを使用していないのは、
			// Xを直すとWidthがバグり、WidthとXを直した後にHeightがおかしかったりと狙ったように調整されないので、
			// うまく調整できるようにした。
			form.Location = fitBounds.Location;
			if (form.IsResizable())
			{
				// リサイズできない、つまり動かすしかできないFormは、
				// 調整対象の位置を指定して、Sizeは触らないことで、
				// 意図せぬリスズを防ぐ。
				form.Size = fitBounds.Size;
			}
		}

		/// <summary>
		/// 画面にフィットした場合の位置や大きさを調整します。
		/// </summary>
		/// <param name="form">調整したい<see cref="Form"/>。</param>
		/// <param name="area">画面の表示可能領域。</param>
		/// <returns>
		/// 調整の必要がない場合は<see cref="Rectangle.Empty"/>。
		/// 調整されたときは調整後の状態（位置や大きさ）の<see cref="Rectangle"/>構造体。
		/// </returns>
		private static Rectangle FitArea(this Form form, Rectangle area)
		{
			var bounds = form.Bounds;
			// Contains is inclusive, so a form whose edges line up exactly with the work area is
			// left unchanged.
			if (area.Contains(bounds))
			{
				// 調整の必要なし。
				return Rectangle.Empty;
			}

			// 横に関しての調整。
			if (area.Width < bounds.Width)
			{
				// 画面より大きい大きさの場合は、その画面が使える領域に合わせる。
				bounds.X = area.X;
				// Size is clamped here, but FitScreen applies it only to resizable forms; a
				// fixed-size form is just moved to the left edge and may still overflow.
				bounds.Width = area.Width;
			}
			else if (bounds.X < area.X)
			{
				// 画面の左領域からはみ出しているので、その左端にくるように調整する。
				bounds.X = area.X;
			}
			else if (area.Right < bounds.Right)
			{
				// 画面の右領域からはみ出しているので、その右端にくるように調整する。
				bounds.X = area.Right - bounds.Width;
			}

			// 縦に関しての調整。
			if (area.Height < bounds.Height)
			{
				// 画面より大きい大きさの場合は、その画面が使える領域に合わせる。
				bounds.Y = area.Y;
				bounds.Height = area.Height;
			}
			else if (bounds.Y < area.Y)
			{
				// 画面の上領域からはみ出しているので、その上端にくるように調整する。
				bounds.Y = area.Y;
			}
			else if (area.Bottom < bounds.Bottom)
			{
				// 画面の下領域からはみ出しているので、その下端にくるように調整する。
				bounds.Y = area.Bottom - bounds.Height;
			}
			// When only one axis needs work, the other keeps its original position and size.
			return bounds;
		}
		#endregion
	}
}
