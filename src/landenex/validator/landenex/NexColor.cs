/*
 * Holds a color as a ColorType tag plus an array of unsigned components, and converts it to and
 * from text, System.Drawing.Color, bytes and the other color types. Text comes in through
 * valueOf(string) and goes out through ToString in the same format. getTypeColor handles every
 * change of type, passing through RGB when going between CMYK and grayscale. RGB components are
 * treated as 0–255, and CMYK and grayscale as ink percentages from 0 to 100, so grayscale 0 is
 * white. The constructors are private and copy the array they are given, and getColorData hands
 * out a copy.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using landenex.ooxlib.compat;

namespace landenex.validator.landenex
{
    /// <summary>
    /// Landenex で使用可能な色を表現するクラスです。
    /// </summary>
    public sealed class NexColor : IComparable<NexColor>
    {

        /// <summary>
        /// Selects how colorData is read: one value for GRAYSCALE, red, green and blue for RGB, and
        /// cyan, magenta, yellow and black for CMYK. Each switch on it throws AssertionError for
        /// any other value.
        /// </summary>
        private ColorType colorType;
        /// <summary>
        /// Null only between the parameterless constructor and the setColorByString call in
        /// valueOf(string).
        /// </summary>
        private uint[] colorData;

        private NexColor()
        {
            colorType = ColorType.RGB;
            colorData = null;
        }

        private NexColor(ColorType cType, uint[] cData)
        {
            colorType = cType;
            colorData = (uint[])cData.Clone();
        }

        private string getC()
        {
            return ToString();
        }

        /// <summary>
        /// Writes the format that setColorByString reads back: grayscale as a decimal ("40"), RGB
        /// as '#' followed by two uppercase hex digits per component, and CMYK as four decimals
        /// joined by commas ("0,0,0,100").
        /// </summary>
        private string getColorAsString()
        {
            switch (colorType)
            {
                case ColorType.GRAYSCALE:
                    return "" + colorData[0];
                case ColorType.RGB:
                    StringBuilder sb = new StringBuilder();
                    sb.Append(JaxbDef.RGB_SHARP_STR);
                    foreach (uint c in colorData)
                    {
                        // Only the low 8 bits are written, with u the high nibble and l the low
                        // one. Adding 7 to values above 9 skips the ASCII characters between '9'
                        // and 'A', so 200 gives u = 12, l = 8 and the text "C8".
                        uint u = (c & 0xff) >> 4;
                        uint l = (c & 0xf);
                        sb.Append((char)('0' + u + (u < 10 ? 0 : 7)));
                        sb.Append((char)('0' + l + (l < 10 ? 0 : 7)));
                    }
                    return sb.ToString();
                case ColorType.CMYK:
                    StringBuilder sb1 = new StringBuilder();
                    sb1.Append(colorData[0]);
                    sb1.Append(JaxbDef.COLOR_SEP_CHR);
                    sb1.Append(colorData[1]);
                    sb1.Append(JaxbDef.COLOR_SEP_CHR);
                    sb1.Append(colorData[2]);
                    sb1.Append(JaxbDef.COLOR_SEP_CHR);
                    sb1.Append(colorData[3]);
                    return sb1.ToString();
            }
            throw new AssertionError(colorType.ToString());
        }

        private void setC(string s)
        {
            setColorByString(s);
        }

        /// <summary>
        /// A leading '#' needs exactly seven characters and yields RGB from three hex pairs, so
        /// "#FF8000" gives 255, 128, 0. Otherwise the text is split on commas: four parts give CMYK
        /// and one part gives GRAYSCALE. Null, empty text or any other shape throws
        /// ArgumentException, and digits that do not parse make UInt32.Parse throw. Values are not
        /// range-checked, so "250" is accepted as grayscale.
        /// </summary>
        private void setColorByString(string s)
        {
            if (s == null || s.Length == 0)
            {
                throw new ArgumentException(s);
            }
            if ((s.Substring(0, 1)).Equals(JaxbDef.RGB_SHARP_STR))
            {
                if (s.Length == 7)
                {
                    colorType = ColorType.RGB;
                    colorData = new uint[] {
                                                UInt32.Parse(s.Substring(1, 2), NumberStyles.HexNumber),
                                                UInt32.Parse(s.Substring(3, 2), NumberStyles.HexNumber),
                                                UInt32.Parse(s.Substring(5, 2), NumberStyles.HexNumber),
                                            };
                    return;
                }
            }
            else
            {
                string[] components = s.Split(JaxbDef.COLOR_SEP_CHR);
                if (components.Length == 4)
                {
                    colorType = ColorType.CMYK;
                    colorData = new uint[] {
                                                UInt32.Parse(components[0], NumberStyles.Number),
                                                UInt32.Parse(components[1], NumberStyles.Number),
                                                UInt32.Parse(components[2], NumberStyles.Number),
                                                UInt32.Parse(components[3], NumberStyles.Number)
                                            };
                    return;
                }
                if (components.Length == 1)
                {
                    colorType = ColorType.GRAYSCALE;
                    colorData = new uint[] { UInt32.Parse(components[0], NumberStyles.Number) };
                    return;
                }
            }
            throw new ArgumentException(s);
        }

        /// <summary>
        /// Delimiters of the string form; each string constant holds the same character as its char
        /// counterpart.
        /// </summary>
        public class JaxbDef
        {
            public const string RGB_SHARP_STR = "#";
            public const string COLOR_SEP_STR = ",";
            public const char COLOR_SHARP_CHR = '#';
            public const char COLOR_SEP_CHR = ',';
        }

        /// <summary>
        /// The alpha of c is dropped; only R, G and B are kept.
        /// </summary>
        public static NexColor valueOf(Color c)
        {
            return createRGB(c.R, c.G, c.B);
        }

        public static NexColor valueOf(string str)
        {
            NexColor nc = new NexColor();
            nc.setColorByString(str);
            return nc;
        }

        public static NexColor createRGB(uint r, uint g, uint b)
        {
            return new NexColor(ColorType.RGB, new uint[] { r, g, b });
        }

        public static NexColor createRGB(uint[] cData)
        {
            return new NexColor(ColorType.RGB, (uint[])cData.Clone());
        }

        public static NexColor createCMYK(uint c, uint m, uint y, uint k)
        {
            return new NexColor(ColorType.CMYK, new uint[] { c, m, y, k });
        }

        public static NexColor createCMYK(uint[] cData)
        {
            return new NexColor(ColorType.CMYK, (uint[])cData.Clone());
        }

        public static NexColor createGRAYSCALE(uint g)
        {
            return new NexColor(ColorType.GRAYSCALE, new uint[] { g });
        }

        public static NexColor createGRAYSCALE(uint[] cData)
        {
            return new NexColor(ColorType.GRAYSCALE, (uint[])cData.Clone());
        }

        /// <summary>
        /// 与えられた色型に一致する黒を作成します。
        /// </summary>
        /// <param name="cType">　作成する色型　</param>
        /// <returns> cType に一致する黒 </returns>
        public static NexColor createBlack(ColorType cType)
        {
            // Returns one of the shared static constants, so repeated calls give the same
            // reference.
            switch (cType)
            {
                case ColorType.RGB:
                    return RGB_BLACK;
                case ColorType.CMYK:
                    return CMYK_BLACK;
                case ColorType.GRAYSCALE:
                    return GRAYSCALE_BLACK;
            }
            throw new AssertionError(cType.ToString());
        }

        /// <summary>
        /// 与えられた色型に一致する白を作成します。
        /// </summary>
        /// <param name="cType">　作成する色型　</param>
        /// <returns> cType に一致する白 </returns>
        public static NexColor createWhite(ColorType cType)
        {
            switch (cType)
            {
                case ColorType.RGB:
                    return RGB_WHITE;
                case ColorType.CMYK:
                    return CMYK_WHITE;
                case ColorType.GRAYSCALE:
                    return GRAYSCALE_WHITE;
            }
            throw new AssertionError(cType.ToString());
        }

        /// <summary>
        /// 色型を取得します。
        /// </summary>
        /// <returns> 色型。<br/>
        /// </returns>
        public ColorType getColorType()
        {
            return colorType;
        }

        /// <summary>
        /// 色の値を取得します。
        /// </summary>
        /// <returns> 色の値。<br/>
        /// </returns>
        public uint[] getColorData()
        {
            return (uint[])colorData.Clone();
        }

        /// <summary>
        /// RGB components are narrowed straight to bytes. CMYK and grayscale percentages are
        /// rescaled with integer division, so 50 becomes 50 * 255 / 100 = 127 and 100 becomes 255.
        /// </summary>
        public byte[] getColorDataAsBytes()
        {
            switch (colorType)
            {
                case ColorType.RGB:
                    return new byte[]{
												(byte)colorData[0],
												(byte)colorData[1],
												(byte)colorData[2],
											};
                case ColorType.CMYK:
                    return new byte[]{
												(byte)(((colorData[0] * 255) / 100)),
												(byte)(((colorData[1] * 255) / 100)),
												(byte)(((colorData[2] * 255) / 100)),
												(byte)(((colorData[3] * 255) / 100)),
											};
                case ColorType.GRAYSCALE:
                    return new byte[]{
												(byte)(((colorData[0] * 255) / 100)),
											};
            }
            throw new AssertionError(colorType.ToString());
        }

        /// <summary>
        /// 色の値を取得します。
        /// </summary>
        /// <returns> 色の値。<br/>
        /// </returns>
        public Color getColor()
        {
            // Non-RGB colors are converted by getTypeColor and then come back through the RGB case
            // here. Color.FromArgb throws for a component above 255.
            switch (colorType)
            {
                case ColorType.RGB:
                    return Color.FromArgb((int) colorData[0], (int) colorData[1], (int) colorData[2]);
                case ColorType.CMYK:
                    return getTypeColor(ColorType.RGB).getColor();
                case ColorType.GRAYSCALE:
                    return getTypeColor(ColorType.RGB).getColor();
            }
            throw new AssertionError(colorType.ToString());
        }

        /// <summary>
        /// 与えられた色型の色を取得します。
        /// </summary>
        public NexColor getTypeColor(ColorType cType)
        {

            // The same type returns this instance, and any other pair returns a new instance from
            // a converter. The inner breaks are reached only for an unknown current type and end
            // in the AssertionError.
            switch (cType)
            {
                case ColorType.RGB:
                    switch (colorType)
                    {
                        case ColorType.RGB:
                            return this;
                        case ColorType.CMYK:
                            return convCMYKtoRGB(this);
                        case ColorType.GRAYSCALE:
                            return convGRAYSCALEtoRGB(this);
                    }
                    break;
                case ColorType.CMYK:
                    switch (colorType)
                    {
                        case ColorType.RGB:
                            return convRGBtoCMYK(this);
                        case ColorType.CMYK:
                            return this;
                        case ColorType.GRAYSCALE:
                            return convGRAYSCALEtoCMYK(this);
                    }
                    break;
                case ColorType.GRAYSCALE:
                    switch (colorType)
                    {
                        case ColorType.RGB:
                            return convRGBtoGRAYSCALE(this);
                        case ColorType.CMYK:
                            return convCMYKtoGRAYSCALE(this);
                        case ColorType.GRAYSCALE:
                            return this;
                    }
                    break;
            }
            throw new AssertionError(cType.ToString());
        }

        /// <summary>
        /// Goes through RGB: the CMYK values are turned into RGB first, and the luma of that RGB
        /// becomes the gray value.
        /// </summary>
        private static NexColor convCMYKtoGRAYSCALE(NexColor nColor)
        {
            uint[] rgb = toRGB(nColor.colorData[0], nColor.colorData[1], nColor.colorData[2], nColor.colorData[3]);
            return createGRAYSCALE(toGRAYSCALE(rgb[0], rgb[1], rgb[2]));
        }

        private static NexColor convGRAYSCALEtoCMYK(NexColor nColor)
        {
            uint[] rgb = toRGB(nColor.colorData[0]);
            return createCMYK(toCMYK(rgb[0], rgb[1], rgb[2]));
        }

        private static NexColor convRGBtoGRAYSCALE(NexColor nColor)
        {
            return createGRAYSCALE(toGRAYSCALE(nColor.colorData[0], nColor.colorData[1], nColor.colorData[2]));
        }

        /// <summary>
        /// Takes the 0.299/0.587/0.114 weighted luma, maps 0–255 to 0–100 by dividing by 2.55,
        /// truncates, and subtracts from 100 to get darkness. For example, RGB (128, 128, 128) has
        /// luma 128, and 128 / 2.55 ≈ 50.2 truncates to 50, giving grayscale 50.
        /// </summary>
        private static uint toGRAYSCALE(uint red, uint green, uint blue)
        {
            return 100 - (uint)((0.299 * red + 0.587 * green + 0.114 * blue) / 2.55);
        }

        private static NexColor convGRAYSCALEtoRGB(NexColor nColor)
        {
            return createRGB(toRGB(nColor.colorData[0]));
        }

        /// <summary>
        /// Integer inverse of the darkness scale: gray 50 gives 255 * 50 / 100 = 127 in all three
        /// channels, 0 gives 255 and 100 gives 0.
        /// </summary>
        private static uint[] toRGB(uint gray)
        {
            uint rgb = 255 * (100 - gray) / 100;
            return new uint[] { rgb, rgb, rgb };
        }

        private static NexColor convCMYKtoRGB(NexColor nColor)
        {
            return createRGB(toRGB(nColor.colorData[0], nColor.colorData[1], nColor.colorData[2], nColor.colorData[3]));
        }

        /// <summary>
        /// Each channel is 1 minus the coverage c · (1 − k) + k, capped at 1, then multiplied by
        /// 255 and truncated. CMYK (0, 0, 0, 50) gives (1 − 0.5) · 255 = 127.5, so 127 in every
        /// channel, and (100, 0, 0, 0) gives (0, 255, 255).
        /// </summary>
        private static uint[] toRGB(uint cyan, uint magenta, uint yellow, uint black)
        {
            uint[] rgb = new uint[3];
            float k = ((float)black) / 100;
            rgb[0] = (uint) ((1 - Math.Min(1, (((float) cyan) / 100f) * (1 - k) + k)) * 255);
            rgb[1] = (uint) ((1 - Math.Min(1, (((float) magenta) / 100f) * (1 - k) + k)) * 255);
            rgb[2] = (uint) ((1 - Math.Min(1, (((float) yellow) / 100f) * (1 - k) + k)) * 255);
            return rgb;
        }

        private static NexColor convRGBtoCMYK(NexColor nColor)
        {
            return createCMYK(toCMYK(nColor.colorData[0], nColor.colorData[1], nColor.colorData[2]));
        }

        /// <summary>
        /// k is 1 minus the brightest channel's fraction. Each ink is what is left of its channel
        /// after k, divided by (1 − k), multiplied by 100 and truncated, so RGB (255, 0, 0) gives k
        /// = 0 and CMYK (0, 100, 100, 0). Callers' uint values widen to float.
        /// </summary>
        private static uint[] toCMYK(float red, float green, float blue)
        {
            uint[] cmyk = new uint[4];
            float k = Math.Min(1f - (red / 255f), Math.Min(1f - (green / 255f), 1f - (blue / 255f)));
            cmyk[0] = (uint) (((1f - (red / 255f) - k) / (1f - k)) * 100f);
            cmyk[1] = (uint) (((1f - (green / 255f) - k) / (1f - k)) * 100f);
            cmyk[2] = (uint) (((1f - (blue / 255f) - k) / (1f - k)) * 100f);
            cmyk[3] = (uint) (k * 100f);
            return cmyk;
        }

        /// <summary>
        /// Lightens the color toward white by consistency percent, rounding each value with + 0.5
        /// before truncation; 100 returns this and 0 gives white in every type. RGB pulls each
        /// channel toward 255, so (255, 0, 0) at 50 gives 255 − 255 / 100 · 50 + 0.5 = 128 for
        /// green and blue, which is (255, 128, 128). CMYK and grayscale just scale each percentage,
        /// so (0, 0, 0, 100) at 30 gives (0, 0, 0, 30).
        /// </summary>
        public NexColor getConsistencyColor(uint consistency)
        {
            if (consistency == 100)
            {
                return this;
            }
            switch (colorType)
            {
                case ColorType.RGB:
                    uint red = (uint)((255d - (255 - colorData[0]) / 100d * consistency) + 0.5);
                    uint green = (uint)((255d - (255 - colorData[1]) / 100d * consistency) + 0.5);
                    uint blue = (uint)((255d - (255 - colorData[2]) / 100d * consistency) + 0.5);
                    return createRGB(red, green, blue);
                case ColorType.CMYK:
                    uint cyan = (uint)((colorData[0] / 100d * consistency) + 0.5);
                    uint magenta = (uint)((colorData[1] / 100d * consistency) + 0.5);
                    uint yellow = (uint)((colorData[2] / 100d * consistency) + 0.5);
                    uint black = (uint)((colorData[3] / 100d * consistency) + 0.5);
                    return createCMYK(cyan, magenta, yellow, black);
                case ColorType.GRAYSCALE:
                    return createGRAYSCALE((uint)((colorData[0] / 100d * consistency) + 0.5));
            }
            throw new AssertionError(colorType.ToString());
        }

        /// <summary>
        /// Compared only with the black constant of the same type, so CMYK (50, 50, 50, 100) is not
        /// black even though getColor turns it into RGB (0, 0, 0).
        /// </summary>
        public bool isBlack()
        {
            return Equals(createBlack(colorType));
        }

        public bool isWhite()
        {
            return Equals(createWhite(colorType));
        }

        /// <summary>
        /// Uses the same two fields as Equals, hashing the components in order with multiplier 31
        /// and the type last, so equal colors hash equally.
        /// </summary>
        public override int GetHashCode()
        {
            int prime = 31;
            int result = 1;
            int dataHash = 1;
            foreach (uint c in colorData)
            {
                dataHash = prime * dataHash + c.GetHashCode();
            }
            result = prime*result + dataHash;
            result = prime * result + colorType.GetHashCode();
            return result;
        }

        /// <summary>
        /// Both the type tag and the raw components must match, so an RGB color and a CMYK color
        /// that convert to the same RGB are still unequal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }
            NexColor other = (NexColor)obj;
            if (!(colorData.SequenceEqual(other.colorData)))
                return false;
            if (colorType != other.colorType)
                return false;
            return true;
        }

        public override string ToString()
        {
            return getColorAsString();
        }

        /// <returns> 意味 <br/>
        /// 負の値      : この色が that より前 <br/>
        /// 0          : 等価 <br/>
        /// 正の値      : この色が that より後 <br/>
        /// </returns>
        public int CompareTo(NexColor that)
        {
            // Orders first by ColorType declaration order (GRAYSCALE, RGB, CMYK), then by the
            // first differing component. In the default unchecked context, the wrapping uint
            // subtraction cast to int yields the signed difference, so 3 − 5 gives −2.
            int result = colorType.CompareTo(that.colorType);
            if (result == 0)
            {
                for (int i = 0; i < colorData.Length; i++)
                {
                    result = (int) (colorData[i] - that.colorData[i]);
                    if (result != 0)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Static initializers run in textual order, so these constants must stay above the aliases
        /// that reuse them; if placed below, an alias would read null.
        /// </summary>
        public static readonly NexColor RGB_BLACK = valueOf(Color.Black);
        public static readonly NexColor RGB_BLUE = valueOf(Color.Blue);
        public static readonly NexColor RGB_CYAN = valueOf(Color.Cyan);
        public static readonly NexColor RGB_DARK_GRAY = valueOf(Color.DarkGray);
        public static readonly NexColor RGB_GRAY = valueOf(Color.Gray);
        public static readonly NexColor RGB_GREEN = valueOf(Color.Green);
        public static readonly NexColor RGB_LIGHT_GRAY = valueOf(Color.LightGray);
        public static readonly NexColor RGB_MAGENTA = valueOf(Color.Magenta);
        public static readonly NexColor RGB_ORANGE = valueOf(Color.Orange);
        public static readonly NexColor RGB_PINK = valueOf(Color.Pink);
        public static readonly NexColor RGB_RED = valueOf(Color.Red);
        public static readonly NexColor RGB_WHITE = valueOf(Color.White);
        public static readonly NexColor RGB_YELLOW = valueOf(Color.Yellow);
        public static readonly NexColor CMYK_BLACK = createCMYK(0, 0, 0, 100);
        public static readonly NexColor CMYK_WHITE = createCMYK(0, 0, 0, 0);
        public static readonly NexColor CMYK_CYAN = createCMYK(100, 0, 0, 0);
        public static readonly NexColor CMYK_MAGENTA = createCMYK(0, 100, 0, 0);
        public static readonly NexColor CMYK_YELLOW = createCMYK(0, 0, 100, 0);
        public static readonly NexColor GRAYSCALE_BLACK = createGRAYSCALE(100);
        public static readonly NexColor GRAYSCALE_WHITE = createGRAYSCALE(0);
        /// <summary>
        /// The unprefixed names are the same instances as the RGB_ constants.
        /// </summary>
        public static readonly NexColor BLACK = RGB_BLACK;
        public static readonly NexColor BLUE = RGB_BLUE;
        public static readonly NexColor CYAN = RGB_CYAN;
        public static readonly NexColor DARK_GRAY = RGB_DARK_GRAY;
        public static readonly NexColor GRAY = RGB_GRAY;
        public static readonly NexColor GREEN = RGB_GREEN;
        public static readonly NexColor LIGHT_GRAY = RGB_LIGHT_GRAY;
        public static readonly NexColor MAGENTA = RGB_MAGENTA;
        public static readonly NexColor ORANGE = RGB_ORANGE;
        public static readonly NexColor PINK = RGB_PINK;
        public static readonly NexColor RED = RGB_RED;
        public static readonly NexColor WHITE = RGB_WHITE;
        public static readonly NexColor YELLOW = RGB_YELLOW;

        public enum ColorType
        {
            GRAYSCALE, RGB, CMYK
        }
    }
}
