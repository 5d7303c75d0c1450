/*
 * A cursor over one string: each read or skip consumes text at pos and moves it forward, and
 * nothing moves it back. Most operations come in pairs, where the If form reports failure as false
 * or null and leaves pos in place, and the plain form throws AttrSyntaxErrorException.
 * baseErrorPos lets a parser over one piece of a larger text report error positions in that larger
 * text.
 */
using System;
using System.Text.RegularExpressions;
using landenex.validator.wrapper.exception.parse_error;
using landenex.ooxlib.compat;

namespace landenex.validator.wrapper.parser
{
  /**
   * 文字列の切り出し操作を提供.
   * 各操作でパースエラーが発生した際は, AttrSyntaxErrorException をスローする仕様とする.
   */
  internal sealed class StringParser {
    private string data;
    /// <summary>
    /// Offset added to pos in error positions; the one-argument constructor sets it to 0.
    /// </summary>
    private int baseErrorPos;
    /// <summary>
    /// Next character to read; starts at 0 and ends at data.Length once everything is consumed.
    /// </summary>
    private int pos;

    public StringParser(string data)
    {
      this.data = data;
      this.baseErrorPos = 0;
    }

    public StringParser(string data, int baseErrorPos)
    {
      this.data = data;
      this.baseErrorPos = baseErrorPos;
    }

    public override string ToString()
    {
      return string.Format("data=\"{0}\" pos={1} errorPos={2}", data, pos, getErrorPos());
    }

    public int getPos()
    {
      return pos;
    }

    public int getErrorPos()
    {
      return baseErrorPos + pos;
    }

    public bool isEndOfLine()
    {
      return pos >= data.Length;
    }

    public bool skipSpacesIf()
    {
      return skipSpaces0();
    }

    public void skipSpaces()
    {
      // Unlike skipSpacesIf, at least one whitespace character must be present.
      if (!skipSpaces0()) {
        throwException();
      }
    }

    private bool skipSpaces0()
    {
      // Each pass consumes one whitespace character of the four kinds, so "\t \n" takes three
      // passes, and found records whether any was consumed.
      bool found = false;
      while (true) {
        // '\u0020; /* space */
        // '\u0009' /* horizontal tabulation */
        // '\u000D'; /* carriage return */
        // '\u000A'; /* line feed */
        if (!skipIf(" ")) {
          if (!skipIf("\t")) {
            if (!skipIf("\r")) {
              if (!skipIf("\n")) {
                break;
              }
            }
          }
        }
        found = true;
      }
      return found;
    }

    public bool skipIf(string s)
    {
      return skip0(s);
    }

    public void skip(string s)
    {
      if (!skip0(s)) {
        throwException();
      }
    }

    private bool skip0(string s)
    {
      // On a true result from RegionMatches the cursor moves past s; otherwise nothing is
      // consumed.
      if (!data.RegionMatches(pos, s, 0, s.Length)) {
        return false;
      }
      pos += s.Length;
      return true;
    }

    public bool skiplnIf(string s)
    {
      return skipln0(s);
    }

    public void skipln(string s)
    {
      if (!skipln0(s)) {
        throwException();
      }
    }

    private bool skipln0(string s)
    {
      if (!data.RegionMatches(pos, s, 0, s.Length)) {
        return false;
      }
      // Succeeds only when s ends exactly at the end of data: for "ab" at pos 0, "ab" matches but
      // "a" does not.
      if (pos + s.Length != data.Length) { // eol check
        return false;
      }
      pos = data.Length;
      return true;
    }

    public string readln()
    {
      // Returns the rest of data, which is empty when the cursor is already at the end, and leaves
      // the cursor at the end.
      string result = data.Substring(pos);
      pos = data.Length;
      return result;
    }

    public char readChar()
    {
      // At the end of data no character is left, so a syntax error at that position is thrown.
      if (isEndOfLine()) {
        throwException();
      }
      return data[pos++];
    }

    public string readUntilIf(string until)
    {
      return readUntilIf(until, false);
    }

    public string readUntilIf(string until, bool skipUntilString)
    {
      return readUntil0(until, skipUntilString);
    }

    public string readUntil(string until)
    {
      return readUntil(until, false);
    }

    public string readUntil(string until, bool skipUntilString)
    {
      string result = readUntil0(until, skipUntilString);
      if (result == null) {
        throwException();
        return null;
      }
      return result;
    }

    private string readUntil0(string until, bool skipUntilString)
    {
      // Example: data "key=val" at pos 0 with until "=" returns "key" and leaves pos at 3, or at 4
      // when skipUntilString is true; if until is absent, null is returned and pos is unchanged.
      int idx = data.IndexOf(until, pos);
      if (idx == -1) {
        return null;
      }
      string result = data.Substring(pos, idx - pos);
      if (skipUntilString) {
        pos = idx + until.Length;
      } else {
        pos = idx;
      }
      return result;
    }

    public bool readStringIf(string str)
    {
      return readString0(str);
    }

    public void readString(string str)
    {
      if (!readString0(str)) {
        throwException();
      }
    }

    private bool readString0(string str)
    {
      int length = str.Length;
      // The length check comes before Substring, so a str longer than the remaining text returns
      // false instead of throwing.
      if (pos + length <= data.Length) {
        if (data.Substring(pos, length).Equals(str)) {
          pos += length;
          return true;
        }
      }
      return false;
    }

    public string readRegexIf(Regex pattern)
    {
      return readRegex0(pattern);
    }

    public string readRegex(Regex pattern)
    {
      string result = readRegex0(pattern);
      if (result == null) {
        throwException();
        return null;
      }
      return result;
    }

    /// <summary>
    /// The match must start at the cursor; the cursor moves past the match end and the matched
    /// text is returned.
    /// </summary>
    private string readRegex0(Regex pattern)
    {
      string text = data.Substring(pos);
      Match m = pattern.Match(text);
      // Match finds the leftmost match, so a match that starts later, such as "a" in "1a" for the
      // key pattern, fails the Index test and yields null.
      if (m.Success && m.Index == 0) {
        // For "k='v'" with an identifier pattern, Index is 0 and Length is 1, so n is 1 and "k"
        // is returned.
        int n = m.Index + m.Length;
        pos += n;
        return text.Substring(0, n);
      }
      return null;
    }

    public void throwException()
    {
      // The position is taken at the moment of failure, so it points at the text that could not be
      // read.
      throw new AttrSyntaxErrorException(getErrorPos());
    }
  }
}
