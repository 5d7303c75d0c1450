/*
 * Holds the arguments of a System.Drawing.Font as settable properties, optionally copied from an
 * existing font. Callers change a few of them through chained setters that return the same
 * builder, then call Build to create a new Font.
 */
using System.Drawing;

namespace DraveNix.Utilities.Drawing
{
	public class FontBuilder
	{
		public string Name { get; set; }
		public FontStyle Style { get; set; }
		public float Size { get; set; }
		public GraphicsUnit Unit { get; set; }
		public byte GdiCharSet { get; set; }
		public bool GdiVerticalFont { get; set; }

		public FontBuilder() { }

		/// <summary>
		/// Copies all six properties, so calling Build with no other setters gives a font with the
		/// same name, size, style, unit and GDI settings.
		/// </summary>
		public FontBuilder(Font font)
		{
			Name = font.Name;
			Style = font.Style;
			Size = font.Size;
			Unit = font.Unit;
			GdiCharSet = font.GdiCharSet;
			GdiVerticalFont = font.GdiVerticalFont;
		}

		public FontBuilder SetName(string name)
		{
			Name = name;
			return this;
		}

		public FontBuilder SetStyle(FontStyle style)
		{
			Style = style;
			return this;
		}

		/// <summary>
		/// Sets or clears only the bold bit and keeps the other style flags. For example, Italic
		/// followed by SetBold(true) gives Bold|Italic, and SetBold(false) then returns Italic.
		/// </summary>
		public FontBuilder SetBold(bool bold)
		{
			if (bold)
				Style |= FontStyle.Bold;
			else
				Style &= ~FontStyle.Bold;

			return this;
		}

		public FontBuilder SetItalic(bool italic)
		{
			if (italic)
				Style |= FontStyle.Italic;
			else
				Style &= ~FontStyle.Italic;

			return this;
		}

		public FontBuilder SetUnderline(bool underline)
		{
			if (underline)
				Style |= FontStyle.Underline;
			else
				Style &= ~FontStyle.Underline;

			return this;
		}

		public FontBuilder SetStrikeout(bool strikeout)
		{
			if (strikeout)
				Style |= FontStyle.Strikeout;
			else
				Style &= ~FontStyle.Strikeout;

			return this;
		}

		public FontBuilder SetSize(float size)
		{
			Size = size;
			return this;
		}

		public FontBuilder SetUnit(GraphicsUnit unit)
		{
			Unit = unit;
			return this;
		}

		public FontBuilder SetGdiCharSet(byte gdiCharSet)
		{
			GdiCharSet = gdiCharSet;
			return this;
		}

		public FontBuilder SetGdiVerticalFont(bool gdiVerticalFont)
		{
			GdiVerticalFont = gdiVerticalFont;
			return this;
		}

		/// <summary>
		/// Creates a new Font on each call and leaves the builder's values unchanged, so the
		/// builder can be edited and built again.
		/// </summary>
		public Font Build()
		{
			return new Font(Name, Size, Style, Unit, GdiCharSet, GdiVerticalFont);
		}
	}
}
