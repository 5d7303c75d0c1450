using System;

namespace landenex.validator.util {

  public sealed class FormConverterUtil {

    private FormConverterUtil()
    {
    }

    /**
     * 指定された文字列を, 最初に発見されたコロンの位置で分割する.
     * 最初に区切った前半と, 残りの後半とがあるものとして区切る.
     * コロンが見つからない場合は null を返却する.
     *
     * @param key 対象の文字列
     * @return 分割した結果
     */
    public static string[] splitKeyAtColon(string key)
    {
      // Only the first colon splits, so "a:b:c" gives "a" and "b:c"; a leading colon gives an
      // empty first part.
      int pos = key.IndexOf(':');
      if (pos != -1) {
        string elemName = key.Substring(0, pos);
        string alias = key.Substring(pos + 1);
        return new string[] { elemName, alias };
      } else {
        return null;
      }
    }
  }

}
