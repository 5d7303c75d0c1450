/*
 * Wraps the framework number parsers with a pre-check that throws FormatException before parsing
 * is attempted.
 */
using System;
using System.Text.RegularExpressions;

namespace landenex.validator.util
{

  /**
   * long, double型へのパースに使用できるユーティリティメソッドの提供
   */
  public sealed class NumberParsingUtil {

    private static readonly Regex intLongPattern = new Regex("[+-]?[0-9]+");

    private NumberParsingUtil()
    {
    }

    public static double parseDouble(string s)
    {
      int i = 0, ilimit = s.Length;
      for (; i < ilimit; i++) {
        char ch = s[i];
        // Whitespace anywhere, leading or trailing included, rejects the string, so " 1.5" fails.
        if (ch == ' ' || ch == '\t' || ch == '\r' || ch == '\n') {
          throw new FormatException();
        }
      }
      return double.Parse(s);
    }

    public static int parseInt(string s)
    {
      // A string in which the signed-digit pattern finds no match, such as "abc" or "", fails here
      // with the input quoted in the message.
      if (!intLongPattern.Match(s).Success) {
        throw new FormatException("For input string: \"" + s + "\"");
      }
      return int.Parse(s);
    }

    public static long parseLong(string s)
    {
      if (!intLongPattern.Match(s).Success) {
        throw new FormatException("For input string: \"" + s + "\"");
      }
      return long.Parse(s);
    }
  }

}
