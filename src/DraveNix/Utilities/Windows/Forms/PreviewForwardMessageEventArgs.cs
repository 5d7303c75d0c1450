/*
 * Carries the target control and the pending message to PreviewForwardMessage handlers, which set
 * Cancel to stop the forwarding.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    public class PreviewForwardMessageEventArgs : CancelEventArgs
    {
        #region プロパティ

        /// <summary>
        /// メッセージ転送元のコントロール
        /// </summary>
        public Control Control { get; protected set; }

        /// <summary>
        /// 転送するメッセージ
        /// </summary>
        public Message Message { get; protected set; }

        #endregion

        #region 公開メソッド

        public PreviewForwardMessageEventArgs(Control control, ref Message message)
        {
            Control = control;
            // Message is a struct, so this stores a copy, and the message being forwarded is not
            // changed through it.
            Message = message;
        }

        #endregion
    }
}
