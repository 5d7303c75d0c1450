/*
 * TextBox that paints a grey hint text over itself after the native control has painted. Each
 * WM_PAINT goes to the base first. OnPaintPlaceHolder then draws the hint through a Graphics
 * created for the window handle, if the hint is not blank and the text is empty, and, unless
 * PlaceHolderShowEmpty is set, only when the box lacks focus. PlaceHolderAlign is turned into
 * TextFormatFlags to position the hint.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace DraveNix.Utilities.Windows.Forms
{
    [DesignerCategory("Code")]
    public class PlaceHolderTextBox : TextBox
    {
        #region プロパティ

        private string placeHolder;
        /// <summary>
        /// テキストボックス内に表示される説明テキスト(プレースホルダー)
        /// </summary>
        [AppearanceWinFormsCategory]
        [Description("テキストボックス内に表示される説明テキスト(プレースホルダー)")]
        [Localizable(true)]
        [SettingsBindable(true)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue("")]
        public string PlaceHolder
        {
            get
            {
                return placeHolder;
            }
            set
            {
                placeHolder = value;
                // Invalidate forces a repaint, so the new hint appears or disappears at once.
                Invalidate();
            }
        }

        /// <summary>
        /// テキストが空の場合にプレースホルダーを表示するかどうか設定する。false の場合にはフォーカスが外れているときに表示する。
        /// </summary>
        [AppearanceWinFormsCategory]
        [Description("テキストが空の場合にプレースホルダーを表示するかどうか設定する。false の場合にはフォーカスが外れているときに表示する。")]
        [SettingsBindable(true)]
        [DefaultValue(false)]
        public bool PlaceHolderShowEmpty { get; set; }

        /// <summary>
        /// The default is TopLeft, which maps to TextFormatFlags.Default.
        /// </summary>
        private ContentAlignment placeHolderAlign = ContentAlignment.TopLeft;
        /// <summary>
        /// プレースホルダーの表示位置
        /// </summary>
        [AppearanceWinFormsCategory]
        [Description("プレースホルダーの表示位置")]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(ContentAlignment.TopLeft)]
        public ContentAlignment PlaceHolderAlign
        {
            get
            {
                return placeHolderAlign;
            }
            set
            {
                if(placeHolderAlign != value)
                {
                    // Only a real change triggers a repaint.
                    placeHolderAlign = value;
                    Invalidate();
                }
            }
        }
        #endregion

        #region オーバーライド

        protected override void WndProc(ref Message m)
        {
            // Drawing after the base call puts the hint on top of what the native edit control
            // painted.
            base.WndProc(ref m);

            const int WM_PAINT = 0xF;

            if(m.Msg == WM_PAINT)
            {
                OnPaintPlaceHolder();
            }
        }

        private void OnPaintPlaceHolder()
        {
            // A null, empty or whitespace-only hint draws nothing.
            if(string.IsNullOrWhiteSpace(PlaceHolder))
            {
                // プレースホルダーが無い。
                return;
            }

            // When true, the hint shows whenever the text is empty. When false, it shows whenever
            // the box lacks focus and the text is empty.
            if(PlaceHolderShowEmpty ? // フォーカスの呼び方を切り替え
                string.IsNullOrEmpty(Text) :
                string.IsNullOrEmpty(Text) && Focused == false)
            {
                // The Graphics is created from the window handle and disposed right after drawing.
                using(var g = Graphics.FromHwnd(Handle))
                {
                    PaintPlaceHolder(g);
                }
            }
        }

        /// <summary>
        /// プレースホルダーを表示する。
        /// </summary>
        /// <param name="g"></param>
        private void PaintPlaceHolder(Graphics g)
        {
            // The hint is drawn in ControlDark within the client rectangle moved one pixel right
            // and down, keeping its size, and aligned by the flags from PlaceHolderAlign.
            var clientRect = this.ClientRectangle;
            clientRect.Offset(1, 1);

            TextRenderer.DrawText(g, PlaceHolder, Font, clientRect, SystemColors.ControlDark, ToTextFormatFlags(PlaceHolderAlign));
        }

        private TextFormatFlags ToTextFormatFlags(ContentAlignment align)
        {
            // Each of the nine alignments combines a horizontal flag (none for left,
            // HorizontalCenter, Right) with a vertical flag (none for top, VerticalCenter,
            // Bottom); any other value throws ArgumentException.
            switch(align)
            {
                case ContentAlignment.TopLeft:
                    return TextFormatFlags.Default;
                case ContentAlignment.TopCenter:
                    return TextFormatFlags.HorizontalCenter;
                case ContentAlignment.TopRight:
                    return TextFormatFlags.Right;
                case ContentAlignment.MiddleLeft:
                    return TextFormatFlags.VerticalCenter;
                case ContentAlignment.MiddleCenter:
                    return TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                case ContentAlignment.MiddleRight:
                    return TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                case ContentAlignment.BottomLeft:
                    return TextFormatFlags.Bottom;
                case ContentAlignment.BottomCenter:
                    return TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                case ContentAlignment.BottomRight:
                    return TextFormatFlags.Bottom | TextFormatFlags.Right;
                default:
                    throw new ArgumentException("Unknown ContentAlignment: " + align);
            }
        }
        #endregion
    }
}
