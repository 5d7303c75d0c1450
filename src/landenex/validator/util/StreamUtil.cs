/*
 * Reads a stream to its end into a byte array through a 4 MB buffer, and returns a stream as a
 * MemoryStream, reusing the instance when it already is one.
 */
using System.IO;

namespace landenex.validator.util
{
  /**
   * <code>InputStream</code> に関する便利なメソッド集.
   */
  public class StreamUtil {

    private const int BUF_SIZE = 4194304; // 4M

    public static byte[] getBytes(Stream s)
    {
      using (MemoryStream os = new MemoryStream(BUF_SIZE)) {
        byte[] data = new byte[BUF_SIZE];
        int length;
        int offset = 0;
        // Each Read fills the buffer from offset 0; the loop stops when Read returns 0 at the end
        // of the stream.
        while ((length = s.Read(data, offset, BUF_SIZE)) > 0) {
          os.Write(data, 0, length);
        }
        return os.ToArray();
      }
    }

    // ここから先は MemoryStream への変換メソッド群

    public static MemoryStream toByteArrayInputStream(Stream s)
    {
      if (s is MemoryStream) {
        return (MemoryStream)s;
      }
      return new MemoryStream(getBytes(s));
    }
  }
}
