using System;
using System.Linq;
using landenex.validator.message;

namespace landenex.validator.exception
{
    /// <summary>
    /// 帳票テンプレートの検査で問題点を検出した場合にスローされる例外。
    /// The messages are kept in the order given; DocxFormValidator passes them sorted by message
    /// key order.
    /// </summary>
    public class FormConvertException : Exception
    {
        private readonly DocxFcMsgObject[] messages;

        public FormConvertException(params DocxFcMsgObject[] messages)
            : base(string.Join(Environment.NewLine, messages.Select(m => m.ToString())))
        {
            this.messages = messages;
        }

        /// <returns>検出した問題点。</returns>
        public DocxFcMsgObject[] getMessages()
        {
            return messages;
        }
    }
}
