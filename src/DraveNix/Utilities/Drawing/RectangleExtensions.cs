/*
 * Provides extension methods for System.Drawing.Rectangle that move each edge by its own amount
 * and repair rectangles whose left/right or top/bottom edges are swapped. Inflate and Deflate both
 * go through InflateImpl, and Deflate only negates the amounts.
 */
using System.Drawing;

namespace DraveNix.Utilities.Drawing
{
	public static class RectangleExtensions
	{
		public static Rectangle Inflate(this Rectangle rect, int left, int top, int right, int bottom)
		{
			return InflateImpl(ref rect, left, top, right, bottom);
		}

		public static Rectangle Deflate(this Rectangle rect, int left, int top, int right, int bottom)
		{
			return InflateImpl(ref rect, -left, -top, -right, -bottom);
		}

		public static Rectangle Normalize(this Rectangle rect, ContentAlignment? align = default)
		{
			var r = rect;
			// The default of a nullable ContentAlignment is null, so this branch runs when no
			// alignment is passed. It swaps the edges back and keeps the covered area: X=10 with
			// Width=-4 has Right=6, which gives X=6 and Width=4.
			if (align == default)
			{
				// マイナスの値は正規化する
				if (rect.Left > rect.Right)
				{	// 左右が反転してる
					r.X = rect.Right;
					r.Width = rect.Left - rect.Right;
				}

				if (rect.Top > rect.Bottom)
				{	// 上下が反転してる
					r.Y = rect.Bottom;
					r.Height = rect.Top - rect.Bottom;
				}
			}
			else
			{
				// With an alignment, a swapped axis collapses to zero width at the aligned
				// position. For Left=10 and Right=6, left alignment gives X=10, center gives X=8
				// and right gives X=6.
				if (rect.Left > rect.Right)
				{	// 左右が反転してる
					switch (align.Value)
					{
						case ContentAlignment.TopLeft:
						case ContentAlignment.MiddleLeft:
						case ContentAlignment.BottomLeft:
							r.X = rect.Left;
							break;
						case ContentAlignment.TopCenter:
						case ContentAlignment.MiddleCenter:
						case ContentAlignment.BottomCenter:
							r.X = (rect.Left + rect.Right) / 2;
							break;
						case ContentAlignment.TopRight:
						case ContentAlignment.MiddleRight:
						case ContentAlignment.BottomRight:
							r.X = rect.Right;
							break;
					}
					r.Width = 0;
				}

				// The vertical axis follows the same rule: top, middle or bottom alignment picks
				// Top, the midpoint or Bottom, and Height becomes 0.
				if (rect.Top > rect.Bottom)
				{	// 上下が反転してる
					switch (align.Value)
					{
						case ContentAlignment.TopLeft:
						case ContentAlignment.TopCenter:
						case ContentAlignment.TopRight:
							r.Y = rect.Top;
							break;
						case ContentAlignment.MiddleLeft:
						case ContentAlignment.MiddleCenter:
						case ContentAlignment.MiddleRight:
							r.Y = (rect.Top + rect.Bottom) / 2;
							break;
						case ContentAlignment.BottomLeft:
						case ContentAlignment.BottomCenter:
						case ContentAlignment.BottomRight:
							r.Y = rect.Bottom;
							break;
					}
					r.Height = 0;
				}
			}
			return r;
		}

		/// <summary>
		/// Moves the origin out by left and top, and adds both side amounts to the size so the far
		/// edges move by right and bottom. For example, X=10, Width=20 with left 2 and right 3
		/// gives X=8, Width=25, and the right edge moves from 30 to 33.
		/// </summary>
		private static Rectangle InflateImpl(ref Rectangle rect, int left, int top, int right, int bottom)
		{
			return new Rectangle(
				rect.X - left,
				rect.Y - top,
				rect.Width + left + right,
				rect.Height + top + bottom);
		}

	}
}
