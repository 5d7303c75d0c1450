/*
 * Converts between EMU values and millimetres, points, inches and device dots, where resolution is
 * dots per inch, using 36000 EMU per mm, 12700 per pt and 914400 per inch. Conversions that
 * produce whole numbers go through roundI or roundL, and overloads without a Round argument use
 * HALF_UP. The getParameter methods expose the same factors for callers that do the multiplication
 * themselves.
 */
using System;

namespace landenex.validator.util
{
  public sealed class UnitUtil {

    public enum Round {
      HALF_UP, CEILING, FLOOR
    }

    public UnitUtil()
    {
    }

    /// <summary>
    /// EMU per millimetre; 25.4 mm times 36000 equals the 914400 EMU of one inch.
    /// </summary>
    private const long MM_RATIO = 36000;
    /// <summary>
    /// EMU per point; 72 pt times 12700 also gives 914400.
    /// </summary>
    private const long PT_RATIO = 12700;
    private const long IN_RATIO = 914400;

    // ここから先は伸張関連メソッド群

    public static double toMM(long emu)
    {
      return (double)emu / MM_RATIO;
    }

    public static double toPT(long emu)
    {
      return (double)emu / PT_RATIO;
    }

    // emu -> 寸法(in)
    public static double toIN(long emu)
    {
      return (double)emu / IN_RATIO;
    }

    public static int toDot(long emu, double resolution)
    {
      return toDot(emu, resolution, Round.HALF_UP);
    }

    public static int[] toDot(long[] emu, double resolution)
    {
      int[] result = new int[emu.Length];
      for (int i = 0; i < emu.Length; i++) {
        result[i] = toDot(emu[i], resolution);
      }
      return result;
    }

    public static int toDot(double emu, double resolution)
    {
      return toDot(emu, resolution, Round.HALF_UP);
    }

    // ここから先は短縮関連メソッド群

    // emu -> ドット
    public static int toDot(long emu, double resolution, Round round)
    {
      // Example: 914400 EMU at 96 dpi gives 914400 * 96 / 914400 = 96 dots.
      double dot = (double)emu * resolution / IN_RATIO;
      return roundI(dot, round);
    }

    // emu -> ドット
    public static int toDot(double emu, double resolution, Round round)
    {
      double dot = emu * resolution / IN_RATIO;
      return roundI(dot, round);
    }

    public static long fromMM(double mm)
    {
      return fromMM(mm, Round.HALF_UP);
    }

    // 寸法(mm) -> emu
    public static long fromMM(double mm, Round round)
    {
      // Example: 10 mm gives 360000 EMU, while 0.00001 mm gives 0.36, which HALF_UP turns into 0.
      return roundL(mm * MM_RATIO, round);
    }

    public static long fromPT(double pt)
    {
      return fromPT(pt, Round.HALF_UP);
    }

    // 寸法(pt) -> emu
    public static long fromPT(double pt, Round round)
    {
      return roundL(pt * PT_RATIO, round);
    }

    public static long fromIN(double input)
    {
      return fromIN(input, Round.HALF_UP);
    }

    // 寸法(in) -> emu
    public static long fromIN(double input, Round round)
    {
      return roundL(input * IN_RATIO, round);
    }

    // ドット -> emu
    public static long fromDot(double dot, double resolution)
    {
      return fromDot(dot, resolution, Round.HALF_UP);
    }

    // ドット -> emu
    public static long fromDot(double dot, double resolution, Round round)
    {
      // Example: 96 dots at 96 dpi gives 96 * 914400 / 96 = 914400 EMU, one inch.
      double emu = (dot * IN_RATIO) / resolution;
      return roundL(emu, round);
    }

    // 以下, 変換プライベートメソッド

    private static int roundI(double d, Round round)
    {
      // HALF_UP maps to Math.Round and CEILING to Math.Ceiling; FLOOR shares the default branch,
      // so any value outside the three names also floors.
      switch (round) {
      case Round.HALF_UP:
        return (int)Math.Round(d);
      case Round.CEILING:
        return (int)Math.Ceiling(d);
      case Round.FLOOR:
      default:
        return (int)Math.Floor(d);
      }
    }

    private static long roundL(double d, Round round)
    {
      switch (round) {
      case Round.HALF_UP:
        return (long)Math.Round(d);
      case Round.CEILING:
        return (long)Math.Ceiling(d);
      case Round.FLOOR:
      default:
        return (long)Math.Floor(d);
      }
    }

    public static int mmToDot(double mm, double resolution)
    {
      return mmToDot(mm, resolution, Round.HALF_UP);
    }

    // 寸法(mm) -> ドット
    public static int mmToDot(double mm, double resolution, Round round)
    {
      // Millimetres go to EMU and then to dots in one expression with no intermediate rounding:
      // 25.4 mm at 300 dpi gives 300 dots.
      double result = mm * MM_RATIO * resolution / IN_RATIO;
      return roundI(result, round);
    }

    public static int ptToDot(double pt, double resolution)
    {
      return ptToDot(pt, resolution, Round.HALF_UP);
    }

    // 寸法(pt) -> ドット
    public static int ptToDot(double pt, double resolution, Round round)
    {
      double result = pt * PT_RATIO * resolution / IN_RATIO;
      return roundI(result, round);
    }

    public static double dotToPT(double dot, double resolution)
    {
      // Inverse of ptToDot without rounding: 96 dots at 96 dpi gives 914400 / 12700 = 72 pt.
      return dot * IN_RATIO / (resolution * PT_RATIO);
    }

    public static double dotToMM(double dot, double resolution)
    {
      return dot * IN_RATIO / (resolution * MM_RATIO);
    }

    public static int dotToDot(
      double dot, double srcResolution, double dstResolution
    )
    {
      return dotToDot(dot, srcResolution, dstResolution, Round.HALF_UP);
    }

    public static int dotToDot(
      double dot, double srcResolution, double dstResolution, Round round
    )
    {
      // Equal resolutions pass the dot value through before rounding; otherwise 150 dots from 96
      // to 300 dpi give 468.75, rounded to 469.
      double result = (srcResolution == dstResolution)
        ? dot : dot * dstResolution / srcResolution;
      return roundI(result, round);
    }

    public static double calcResolution(double dot, long emu)
    {
      // Gives the dots per inch implied by a dot count over an EMU length; the division is done in
      // double, so an emu of 0 yields infinity or NaN instead of throwing.
      return dot * IN_RATIO / emu;
    }

    public static double getParameterToMM()
    {
      // Reciprocal factors: multiplying an EMU value by these gives the same result as toMM, toPT
      // or toIN.
      return (double)1 / MM_RATIO;
    }

    public static double getParameterToPT()
    {
      return (double)1 / PT_RATIO;
    }

    public static double getParameterToIN()
    {
      return (double)1 / IN_RATIO;
    }

    public static double getParameterToDot(double resolution)
    {
      return resolution / IN_RATIO;
    }

    public static int getParameterFromMM()
    {
      // The ratios fit in int, so this cast keeps the exact value.
      return (int)MM_RATIO;
    }

    public static int getParameterFromPT()
    {
      return (int)PT_RATIO;
    }

    public static int getParameterFromIN()
    {
      return (int)IN_RATIO;
    }

    public static double getParameterFromDot(double resolution)
    {
      return (double)IN_RATIO / resolution;
    }
  }
}
