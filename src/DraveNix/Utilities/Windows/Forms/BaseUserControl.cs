/*
 * Provides a user control base class that routes automatic scaling through AutoScaleHelper until
 * its window handle exists, without auto sizing or a close box. A nested adapter gives the helper
 * the control's protected scaling members. ScaleControl and ScaleChildren use the helper while it
 * exists and the base behaviour afterwards. Changes to MinimumSize and MaximumSize are reported to
 * the helper until it is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    public class BaseUserControl :
        UserControl, ISupportInitialize
    {
        /// <summary>
        /// SetBoundsCore goes to the control's override, while IsScaleChildren and ScaleControl go
        /// to the base members so the helper is not re-entered.
        /// </summary>
        private class AutoScaleAdapter : AutoScaleHelper.IAutoScaleAdapter
        {
            private BaseUserControl owner;


            public AutoScaleAdapter(BaseUserControl owner)
            {
                this.owner = owner;
            }


            public Rectangle GetScaledBounds(Rectangle bounds, SizeF factor, BoundsSpecified specified)
            {
                return owner.GetScaledBounds(bounds, factor, specified);
            }

            public void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            {
                owner.SetBoundsCore(x, y, width, height, specified);
            }

            public bool GetStyle(ControlStyles flag)
            {
                return owner.GetStyle(flag);
            }

            public bool IsScaleChildren()
            {
                return owner.IsScaleChildrenBase();
            }

            public void ScaleControl(SizeF factor, BoundsSpecified specified)
            {
                owner.ScaleControlBase(factor, specified);
            }
        }


        private AutoScaleHelper autoScaleHelper;


        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }


        public BaseUserControl()
        {
            // The helper is created before the font and scaling settings below, so any scaling
            // they trigger is routed through it rather than through the base fallback.
            autoScaleHelper = new AutoScaleHelper
            {
                Owner = this,
                Adapter = new AutoScaleAdapter(this)
            };

            ResetFont();

            AutoScaleDimensions = new SizeF(7F, 15F);
            autoScaleHelper.Initialize();
            AutoScaleMode = AutoScaleMode.Font;
        }


        public void ResetFont()
        {
            Font = SystemFonts.MessageBoxFont;
        }

        /// <summary>
        /// Designer hook paired with ResetFont: Font is serialized only when it differs from the
        /// message box font.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return !SystemFonts.MessageBoxFont.Equals(Font);
        }


        protected bool IsScaleChildrenBase()
        {
            return base.ScaleChildren;
        }

        protected void ScaleControlBase(
            SizeF factor,
            BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
        }


        #region Initializer

        /// <summary>
        /// 初期化開始メソッドです
        /// </summary>
        public void BeginInit()
        {
            autoScaleHelper?.BeginInit();
        }

        /// <summary>
        /// 初期化終了メソッドです
        /// </summary>
        public void EndInit()
        {
            autoScaleHelper?.EndInit();
        }
        #endregion

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Once the handle exists the helper is disposed and dropped, after which BeginInit,
            // EndInit and the size notifications do nothing.
            if (autoScaleHelper != null)
            {
                autoScaleHelper.Dispose();
                autoScaleHelper = null;
            }
        }


        public override Size MinimumSize
        {
            set
            {
                base.MinimumSize = value;
                // The helper is notified only after the base value is stored.
                autoScaleHelper?.OnMinimumSizeChanged();
            }

            get { return base.MinimumSize; }
        }

        public override Size MaximumSize
        {
            set
            {
                base.MaximumSize = value;
                autoScaleHelper?.OnMaximumSizeChanged();
            }

            get { return base.MaximumSize; }
        }


        protected override bool ScaleChildren =>
            autoScaleHelper?.IsScaleChildren() ?? IsScaleChildrenBase();

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (autoScaleHelper != null)
                autoScaleHelper.Scale(factor, specified);
            else
                ScaleControlBase(factor, specified);
        }
    }
}
