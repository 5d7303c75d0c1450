/*
 * Turns strings into message-friendly text by replacing control characters with visible tokens,
 * and applies the same conversion to each string in an argument array while passing other objects
 * through unchanged.
 */
using System.Text;

namespace landenex.validator.tag.util
{
  public sealed class MessageUtil {

    private MessageUtil()
    {
    }

    public static string toMessageString(string data)
    {
      StringBuilder sb = new StringBuilder();
      for (int i = 0, n = data.Length; i < n; i++) {
        // A tab becomes "0x09" and a line feed becomes "{RET}"; printable characters, including
        // non-ASCII ones, are copied as they are.
        char ch = data[i];
        // HEXでセル報告する制御文字の範囲を狭める場合このコードを修正すること
        sb.Append(char.IsControl(ch)
          ? (ch == '\n' ? "{RET}" : string.Format("0x{0:X2}", (int)ch))
          : ch.ToString());
      }
      return sb.ToString();
    }

    public static object[] toMessageObjects(object[] datas)
    {
      var messageDatas = new object[datas.Length];
      for (int i = 0, n = messageDatas.Length; i < n; i++) {
        object o = datas[i];
        if (o is string) {
          o = toMessageString((string)o);
        }
        messageDatas[i] = o;
      }
      return messageDatas;
    }
  }
}
