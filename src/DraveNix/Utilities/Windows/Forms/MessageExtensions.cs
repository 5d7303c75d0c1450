/*
 * Extension methods that read a Windows message's parameters as typed values: GetWParam copies a T
 * from the memory WParam points to, and GetLParam does the same for LParam through
 * Message.GetLParam.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DraveNix.Utilities.Windows.Forms
{
    public static class MessageExtensions
    {
        public static T GetWParam<T>(this Message m)
        {
            return (T)Marshal.PtrToStructure(m.WParam, typeof(T));
        }

        public static T GetLParam<T>(this Message m)
        {
            return (T)m.GetLParam(typeof(T));
        }
    }
}
