/*
 * Provides extension helpers for System.Drawing.Size: per-component maximum and minimum, fixing
 * negative dimensions, and mapping between non-positive dimensions and int.MaxValue.
 */
using System;
using System.Drawing;

namespace DraveNix.Utilities.Drawing
{
	public static class SizeExtensions
	{
		public static Size Union(this Size a, Size b)
		{
			return new Size(Math.Max(a.Width, b.Width), Math.Max(a.Height, b.Height));
		}

		public static Size Intersect(this Size a, Size b)
		{
			return new Size(Math.Min(a.Width, b.Width), Math.Min(a.Height, b.Height));
		}

		/// <summary>
		/// Negative sides become minusValue, which defaults to 0. Passing null flips their sign
		/// instead, so (-3,5) gives (0,5) by default and (3,5) with null.
		/// </summary>
		public static Size Normalize(this Size size, int? minusValue = 0)
		{
			var s = size;
			if (minusValue != null)
			{
				if (s.Width < 0) s.Width = minusValue.Value;
				if (s.Height < 0) s.Height = minusValue.Value;
			}
			else
			{
				if (s.Width < 0) s.Width = -s.Width;
				if (s.Height < 0) s.Height = -s.Height;
			}
			return s;
		}

		public static Size ConvertZeroToUnbound(this Size size)
		{
			var s = size;

			if (s.Width <= 0) s.Width = int.MaxValue;
			if (s.Height <= 0) s.Height = int.MaxValue;

			return s;
		}

		/// <summary>
		/// Only int.MaxValue maps back to 0, so these two are not exact inverses: a width of -5
		/// becomes int.MaxValue and then 0.
		/// </summary>
		public static Size ConvertUnboundToZero(this Size size)
		{
			var s = size;

			if (s.Width == int.MaxValue) s.Width = 0;
			if (s.Height == int.MaxValue) s.Height = 0;

			return s;
		}
	}
}
