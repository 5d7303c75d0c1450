/*
 * Extension methods that grow or shrink a Size or Rectangle by a Padding. For a Size only the
 * totals count: Size(100, 50) plus Padding(5, 3, 5, 3) gives (110, 56), and Subtract gives (90,
 * 44). For a Rectangle, each side moves by its own edge through the Inflate and Deflate
 * extensions.
 */
using System.Drawing;
using System.Windows.Forms;
using DraveNix.Utilities.Drawing;

namespace DraveNix.Utilities.Windows.Forms
{
    public static class PaddingExtensions
    {
        public static Size Add(this Size size, Padding padding)
        {
            return new Size(size.Width + padding.Horizontal, size.Height + padding.Vertical);
        }
        public static Size Subtract(this Size size, Padding padding)
        {
            return new Size(size.Width - padding.Horizontal, size.Height - padding.Vertical);
        }
        public static Rectangle Add(this Rectangle rect, Padding padding)
        {
            return rect.Inflate(padding.Left, padding.Top, padding.Right, padding.Bottom);
        }
        public static Rectangle Subtract(this Rectangle rect, Padding padding)
        {
            return rect.Deflate(padding.Left, padding.Top, padding.Right, padding.Bottom);
        }
    }
}
