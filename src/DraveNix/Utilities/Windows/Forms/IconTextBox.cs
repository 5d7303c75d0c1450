/*
 * Hosts a PictureBox inside a TextBox as an icon and keeps the two laid out together. The icon's
 * alignment has no field of its own and is kept only as the PictureBox Anchor.
 * UpdateIconBoxLocation turns that anchor, the icon margin and the image size into a position and
 * size for the box. It then sends EM_SETMARGINS so the typed text stays clear of the icon. Layout
 * runs once the handle exists and again on resize, icon change and alignment change, while
 * InitialIcon and ErrorIcon remember the PictureBox's own default image on first change so the
 * designer can serialize and reset them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DraveNix.Utilities.ComponentModel;

namespace DraveNix.Utilities.Windows.Forms
{
    public class IconTextBox : TextBox
    {
        #region プロパティ

        /// <summary>
        /// テキストボックス内に表示するアイコン
        /// </summary>
        [AppearanceWinFormsCategory]
        [Description("テキストボックス内に表示するアイコン")]
        [AmbientValue(null)]
        public Image Icon
        {
            get
            {
                return iconBox.Image;
            }
            set
            {
                iconBox.Image = value;
                // The icon's displayed size comes from the image size, so position and text
                // margins must be recomputed whenever the image changes; setting null collapses
                // the box and clears the margins.
                UpdateIconBoxLocation();
            }
        }

        /// <summary>
        /// テキストボックス内に表示するアイコンの位置
        /// </summary>
        [AppearanceWinFormsCategory]
        [Description("テキストボックス内に表示するアイコンの位置")]
        [DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        public ContentAlignment IconAlign
        {
            get
            {
                // The alignment is read back from the PictureBox Anchor, so any anchor combination
                // outside the six mapped ones reads as MiddleLeft.
                return GetIconBoxContentAlignment(iconBox.Anchor);
            }
            set
            {
                // Skipping an unchanged value avoids a needless relayout. The center alignments
                // (TopCenter, MiddleCenter, BottomCenter) have no anchor mapping, so setting one
                // leaves the anchor, and so the reported alignment, as it was.
                if(IconAlign == value)
                {
                    return;
                }
                UpdateIconBoxAnchor(value);
                UpdateIconBoxLocation();
            }
        }

        /// <summary>
        /// アイコンの境界線
        /// </summary>
        [AppearanceWinFormsCategory]
        [Description("アイコンの境界線")]
        [DefaultValue(typeof(BorderStyle), "None")]
        public BorderStyle IconBorderStyle
        {
            get
            {
                return iconBox.BorderStyle;
            }
            set
            {
                iconBox.BorderStyle = value;
            }
        }

        /// <summary>
        /// アイコンとテキストボックス間のマージン
        /// </summary>
        [LayoutWinFormsCategory]
        [Description("アイコンとテキストボックス間のマージン")]
        public Padding IconMargin
        {
            get
            {
                return iconBox.Margin;
            }
            set
            {
                // This only stores the margin; the icon is not moved until UpdateIconBoxLocation
                // next runs after a resize, an icon change or an alignment change.
                iconBox.Margin = value;
            }
        }

        /// <summary>
        /// アイコンの拡大モード
        /// </summary>
        [BehaviorWinFormsCategory]
        [Description("アイコンの拡大モード")]
        [DefaultValue(typeof(PictureBoxSizeMode), "Zoom")]
        public PictureBoxSizeMode IconSizeMode
        {
            get
            {
                return iconBox.SizeMode;
            }
            set
            {
                iconBox.SizeMode = value;
            }
        }

        /// <summary>
        /// 初期アイコン
        /// </summary>
        [AsynchronousWinFormsCategory]
        [Description("初期アイコン")]
        public Image InitialIcon
        {
            get
            {
                return iconBox.InitialImage;
            }
            set
            {
                // The first change saves the PictureBox's built-in initial image so
                // ResetInitialIcon can put it back; HasValue also tells the designer whether the
                // property was customised.
                if(initialIcon.HasValue == false)
                {
                    initialIcon.Value = iconBox.InitialImage;
                }
                iconBox.InitialImage = value;
            }
        }

        /// <summary>
        /// エラーアイコン
        /// </summary>
        [AsynchronousWinFormsCategory]
        [Description("エラーアイコン")]
        public Image ErrorIcon
        {
            get
            {
                return iconBox.ErrorImage;
            }
            set
            {
                // Same pattern as InitialIcon: the original error image is saved once, before the
                // first override replaces it.
                if(errorIcon.HasValue == false)
                {
                    errorIcon.Value = iconBox.ErrorImage;
                }
                iconBox.ErrorImage = value;
            }
        }

        #endregion

        #region イベント

        /// <summary>
        /// アイコンがクリックされたときに呼び出される。
        /// </summary>
        [ActionWinFormsCategory]
        [Description("アイコンがクリックされたときに呼び出される。")]
        public event EventHandler IconClick;

        /// <summary>
        /// アイコンがダブルクリックされたときに呼び出される。
        /// </summary>
        [ActionWinFormsCategory]
        [Description("アイコンがダブルクリックされたときに呼び出される。")]
        public event EventHandler IconDoubleClick;

        #endregion

        #region フィールド

        /// <summary>
        /// These hold the PictureBox defaults captured on first change; while HasValue is false the
        /// property still has its default.
        /// </summary>
        readonly DisposableComponent<Image> initialIcon = new DisposableComponent<Image>();
        readonly DisposableComponent<Image> errorIcon = new DisposableComponent<Image>();
        /// <summary>
        /// The constructor fills this from the designer-set margin (2, 0, 2, 0), and it is the
        /// reference for serializing and resetting IconMargin.
        /// </summary>
        Padding defaultIconMargin = Padding.Empty;

        #endregion

        #region 公開メソッド

        public IconTextBox()
        {
            // This must run first, because it creates iconBox and containerComponent, which
            // everything below uses.
            InitializeComponent();

            // The saved-image holders are registered with containerComponent, which was built over
            // the components container that Dispose releases.
            containerComponent.Add(initialIcon);
            containerComponent.Add(errorIcon);

            defaultIconMargin = iconBox.Margin;
        }

        #endregion

        #region オーバーライド

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // UpdateIconBoxLocation does nothing before the handle exists, so the first real
            // layout happens here, after the handle is created.
            UpdateIconBoxLocation();
        }

        #endregion

        #region 保護メソッド

        protected AnchorStyles GetIconBoxAnchor(ContentAlignment imageAlign)
        {
            // Starting from the current anchor means an alignment with no case here returns the
            // anchor unchanged. Middle rows map to a single side flag, e.g. MiddleRight gives
            // Right alone, which UpdateIconBoxLocation reads as vertical centering.
            var anchor = iconBox.Anchor;

            switch(imageAlign)
            {
                case ContentAlignment.TopLeft:
                    anchor = AnchorStyles.Top | AnchorStyles.Left;
                    break;
                case ContentAlignment.TopRight:
                    anchor = AnchorStyles.Top | AnchorStyles.Right;
                    break;
                case ContentAlignment.MiddleLeft:
                    anchor = AnchorStyles.Left;
                    break;
                case ContentAlignment.MiddleRight:
                    anchor = AnchorStyles.Right;
                    break;
                case ContentAlignment.BottomLeft:
                    anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                    break;
                case ContentAlignment.BottomRight:
                    anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                    break;
            }
            return anchor;
        }

        protected ContentAlignment GetIconBoxContentAlignment(AnchorStyles anchor)
        {
            switch(anchor)
            {
                case AnchorStyles.Top | AnchorStyles.Left:
                    return ContentAlignment.TopLeft;
                case AnchorStyles.Top | AnchorStyles.Right:
                    return ContentAlignment.TopRight;
                case AnchorStyles.Left:
                    return ContentAlignment.MiddleLeft;
                case AnchorStyles.Right:
                    return ContentAlignment.MiddleRight;
                case AnchorStyles.Bottom | AnchorStyles.Left:
                    return ContentAlignment.BottomLeft;
                case AnchorStyles.Bottom | AnchorStyles.Right:
                    return ContentAlignment.BottomRight;
            }
            // This is the fallback for anchors outside the six mapped combinations, and it matches
            // the initial Left anchor.
            return ContentAlignment.MiddleLeft;
        }

        protected void UpdateIconBoxAnchor(ContentAlignment imageAlign)
        {
            iconBox.Anchor = GetIconBoxAnchor(imageAlign);
        }

        protected void UpdateIconBoxLocation()
        {
            // Until the handle exists this returns at once; OnCreateControl repeats the call once
            // it does.
            if(IsHandleCreated == false)
            {
                return;
            }

            var anchor = iconBox.Anchor;
            var margin = IconMargin;

            var location = Point.Empty;
            var size = Size.Empty;

            // With no image, size and location stay empty, which shrinks the icon to nothing at
            // the origin and later resets both text margins to 0.
            if(iconBox.Image != null)
            {
                size = iconBox.Image.Size;

                // クライアント領域をマージンで補正
                var clientRect = ClientRectangle;
                // The client area shrinks by the icon margin on each side; with margin (2, 0, 2,
                // 0) and a 200x20 client area the usable rectangle becomes X=2, width 196, height
                // 20.
                clientRect.Offset(margin.Left, margin.Top);
                clientRect.Width -= margin.Horizontal;
                clientRect.Height -= margin.Vertical;

                location = clientRect.Location;

                // An image taller than the usable height is scaled down keeping its aspect ratio,
                // with integer truncation: a 32x32 image in a height of 20 becomes 20x20, and a
                // 48x30 image becomes 32x20.
                if(clientRect.Height < size.Height)
                {
                    size.Width = size.Width * clientRect.Height / size.Height;
                    size.Height = clientRect.Height;
                }

                // 右寄せ
                if(anchor.HasFlag(AnchorStyles.Right))
                {
                    // A right anchor aligns the icon's right edge with the usable area's right
                    // edge, e.g. 2 + 196 - 20 = 178 for the 20-pixel icon above; otherwise X stays
                    // at the left margin.
                    location.X = clientRect.Right - size.Width;
                }

                // 上寄せでなければ
                if(anchor.HasFlag(AnchorStyles.Top) == false)
                {
                    // 下寄せ
                    if(anchor.HasFlag(AnchorStyles.Bottom))
                    {
                        location.Y = clientRect.Bottom - size.Height;
                    }
                    else
                    {
                        // Neither Top nor Bottom means vertical centering; a 16x16 icon in a
                        // height of 20 gets Y = 0 + (20 - 16) / 2 = 2.
                        location.Y += (clientRect.Height - size.Height) / 2;
                    }
                }
            }

            // 変更するやつはない。
            if(size.Equals(iconBox.Size) && location.Equals(iconBox.Location))
            {
                // Nothing moved or resized, so the text margins are already right and the
                // EM_SETMARGINS call is skipped.
                return;
            }

            iconBox.Location = location;
            iconBox.Size = size;

            // Only the side the icon sits on gets a margin and the other side is reset to 0. The
            // reserved width is the icon width plus both horizontal margins, e.g. 20 + 2 + 2 = 24
            // pixels on the right for a right-anchored 20-pixel icon.
            var leftWidth = 0;
            var rightWidth = 0;
            if(size.IsEmpty == false)
            {
                var reservedWidth = margin.Horizontal + size.Width;
                if(anchor.HasFlag(AnchorStyles.Right))
                {
                    rightWidth = reservedWidth;
                }
                else
                {
                    leftWidth = reservedWidth;
                }
            }
            SetMargin(leftWidth, rightWidth);
        }

        /// <summary>
        /// テキストボックスの左右マージンを設定する。
        /// </summary>
        /// <param name="left">左マージン</param>
        /// <param name="right">右マージン</param>
        protected void SetMargin(int left, int right)
        {
            // EM_SETMARGINS with both EC_LEFTMARGIN and EC_RIGHTMARGIN in wParam updates both
            // margins in one call. lParam packs the left margin into the low 16 bits and the right
            // margin into the high 16 bits, so left 0 and right 24 give 24 << 16.
            const int EM_SETMARGINS = 0xD3;

            const int EC_LEFTMARGIN = 0x1;
            const int EC_RIGHTMARGIN = 0x2;

            //NOTE: 引数の設定はこちらを参考とした。
            // http://msdn.microsoft.com/ja-jp/library/windows/desktop/bb761639.aspx
            // http://blogs.msdn.com/b/oldnewthing/archive/2006/04/25/583277.aspx

            Message m = Message.Create(
                IntPtr.Zero,
                EM_SETMARGINS,
                new IntPtr(EC_LEFTMARGIN | EC_RIGHTMARGIN),
                new IntPtr(right << 16 | left));

            this.SendMessage(ref m);
        }

        #endregion

        #region イベントメソッド

        /// <summary>
        /// IconClick イベントを発生させる。
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected virtual void OnIconClick(EventArgs e)
        {
            if(IconClick != null)
            {
                IconClick(this, e);
            }
        }

        /// <summary>
        /// IconDoubleClick イベントを発生させる。
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected virtual void OnIconDoubleClick(EventArgs e)
        {
            if(IconDoubleClick != null)
            {
                IconDoubleClick(this, e);
            }
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// Any resize can change the usable height and right edge, so the icon is laid out again.
        /// </summary>
        void this_SizeChanged(object sender, EventArgs e)
        {
            UpdateIconBoxLocation();
        }

        /// <summary>
        /// Clicks on the PictureBox are re-raised as this control's IconClick, passing the same
        /// EventArgs.
        /// </summary>
        void iconBox_Click(object sender, EventArgs e)
        {
            OnIconClick(e);
        }

        void iconBox_DoubleClick(object sender, EventArgs e)
        {
            OnIconDoubleClick(e);
        }

        #endregion

        #region デザイナシリアライズ対応メソッド

        /// <summary>
        /// The designer finds these serialization hooks by name; the icon is written only when one
        /// is set.
        /// </summary>
        protected virtual bool ShouldSerializeIcon()
        {
            return Icon != null;
        }

        /// <summary>
        /// IconMargin is written only when it differs from the margin captured in the constructor,
        /// which is also the value ResetIconMargin restores.
        /// </summary>
        protected virtual bool ShouldSerializeIconMargin()
        {
            return defaultIconMargin.Equals(IconMargin) == false;
        }

        protected virtual void ResetIconMargin()
        {
            IconMargin = defaultIconMargin;
        }

        /// <summary>
        /// InitialIcon counts as customised exactly when its original image has been saved.
        /// </summary>
        protected virtual bool ShouldSerializeInitialIcon()
        {
            return initialIcon.HasValue;
        }

        /// <summary>
        /// デザイナで初期アイコンをデフォルトに戻すための処理
        /// </summary>
        protected virtual void ResetInitialIcon()
        {
            // The saved default must be read before Clear; afterwards the property reads as
            // default again and the next change saves afresh.
            iconBox.InitialImage = initialIcon.Value;
            initialIcon.Clear();
        }

        protected virtual bool ShouldSerializeErrorIcon()
        {
            return errorIcon.HasValue;
        }

        /// <summary>
        /// デザイナでエラーアイコンをデフォルトに戻すための処理
        /// </summary>
        protected virtual void ResetErrorIcon()
        {
            iconBox.ErrorImage = errorIcon.Value;
            errorIcon.Clear();
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposing components releases the designer-created container that containerComponent was
        /// built on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region デザイナ生成コード

        private System.ComponentModel.IContainer components;
        private PictureBox iconBox;
        private ContainerComponent containerComponent;

        /// <summary>
        /// Creates the icon PictureBox at the origin with zero size, a Left anchor (MiddleLeft),
        /// Zoom sizing, an arrow cursor and no tab stop. It wires the box's Click and DoubleClick
        /// and hooks SizeChanged for relayout; the real size and position come later from
        /// UpdateIconBoxLocation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.iconBox = new System.Windows.Forms.PictureBox();
            this.containerComponent = new DraveNix.Utilities.ComponentModel.ContainerComponent(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
            this.SuspendLayout();
            // 
            // iconBox
            // 
            this.iconBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.iconBox.BackColor = System.Drawing.Color.Transparent;
            this.iconBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.iconBox.Location = new System.Drawing.Point(0, 0);
            this.iconBox.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.iconBox.Name = "iconBox";
            this.iconBox.Size = new System.Drawing.Size(0, 0);
            this.iconBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.iconBox.TabIndex = 0;
            this.iconBox.TabStop = false;
            this.iconBox.Click += new System.EventHandler(this.iconBox_Click);
            this.iconBox.DoubleClick += new System.EventHandler(this.iconBox_DoubleClick);
            this.Controls.Add(this.iconBox);
            this.SizeChanged += new System.EventHandler(this.this_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
