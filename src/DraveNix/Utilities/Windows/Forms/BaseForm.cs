/*
 * Provides a form base class that combines three helpers: one for automatic scaling, one for
 * direction-limited auto sizing and one for the close box. Helpers that need protected members
 * reach them through nested adapters. The form's overrides of ScaleControl, ScaleChildren,
 * SetBoundsCore, OnLayout, MinimumSize and MaximumSize forward to the helpers, which call back
 * into the base implementations. The scaling helper is used only until the window handle is
 * created; it is then disposed and scaling falls back to the standard behaviour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DraveNix.Utilities.ComponentModel;

namespace DraveNix.Utilities.Windows.Forms
{
    public class BaseForm :
        AcceptForm, ISupportInitialize
    {
        /// <summary>
        /// SetBoundsCore goes to the form's override, so bounds set during scaling still pass
        /// through the auto-size helper. IsScaleChildren and ScaleControl go to the base members so
        /// the scaling helper is not re-entered.
        /// </summary>
        private class AutoScaleAdapter : AutoScaleHelper.IAutoScaleAdapter
        {
            private BaseForm owner;


            public AutoScaleAdapter(BaseForm owner)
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

        /// <summary>
        /// Every member goes to the form's base implementation, never to the overrides that
        /// delegate to the helper, since those would recurse.
        /// </summary>
        private class AutoSizeAdapter : AutoSizeHelper.IAutoSizeAdapter
        {
            private BaseForm owner;


            public AutoSizeAdapter(BaseForm owner)
            {
                this.owner = owner;
            }


            public Size GetMinimumSize()
            {
                return owner.GetMinimumSizeBase();
            }

            public Size GetMaximumSize()
            {
                return owner.GetMaximumSizeBase();
            }

            public void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            {
                owner.SetBoundsCoreBase(x, y, width, height, specified);
            }
        }


        private CloseBoxHelper closeBoxHelper;
        private AutoScaleHelper autoScaleHelper;
        private AutoSizeHelper autoSizeHelper;


        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the form has a close box.
        /// </summary>
        [WindowStyleWinFormsCategory]
        [Description("フォームがキャプションバーの右上の閉じるボタンを指定するかどうかを設定します。")]
        [DefaultValue(true)]
        public bool CloseBox
        {
            // The close box state is held only by the helper.
            get { return closeBoxHelper.Enabled; }
            set { closeBoxHelper.Enabled = value; }
        }


        /// <summary>
        /// Gets or sets which dimensions the control grows or shrinks.
        /// </summary>
        [LayoutWinFormsCategory]
        [Description("AutoSize を有効にしたとき、方向別に AutoSize の有効/無効を切り替える設定")]
        [Localizable(true)]
        [DefaultValue(ScrollBars.Both)]
        public ScrollBars AutoSizeDirection
        {
            get { return autoSizeHelper.AutoSizeDirection; }
            set { autoSizeHelper.AutoSizeDirection = value; }
        }

        /// <summary>
        /// Returns the minimum size for this object.
        /// </summary>
        public override Size MinimumSize
        {
            // The getter goes through the helper so the window procedure sees the pinned limits
            // during WM_GETMINMAXINFO. The setter stores the base value, which the helper reads
            // back through the adapter.
            get { return autoSizeHelper.GetMinimumSize(); }
            set { base.MinimumSize = value; }
        }

        /// <summary>
        /// Overrides Control.MaximumSize
        /// </summary>
        public override Size MaximumSize
        {
            get { return autoSizeHelper.GetMaximumSize(); }
            set { base.MaximumSize = value; }
        }


        public BaseForm()
        {
            // The helpers are created before the font and scaling settings below, because OnLayout
            // and SetBoundsCore use autoSizeHelper without a null check and a font change can lay
            // out the form.
            autoScaleHelper = new AutoScaleHelper
            {
                Owner = this,
                Adapter = new AutoScaleAdapter(this)
            };
            // These handlers use ?. because autoScaleHelper is set to null once the handle exists.
            Disposed += (sender, e) => { autoScaleHelper?.Dispose(); };

            autoSizeHelper = new AutoSizeHelper
            {
                Owner = this,
                Adapter = new AutoSizeAdapter(this)
            };
            Disposed += (sender, e) => { autoSizeHelper?.Dispose(); };

            closeBoxHelper = new CloseBoxHelper
            {
                Owner = this
            };
            Disposed += (sender, e) => { closeBoxHelper?.Dispose(); };


            ResetFont();

            // With AutoScaleMode.Font the form compares these 7 by 15 design dimensions with its
            // current font; a font measuring 8 by 17 would give a factor of about 1.14 by 1.13.
            AutoScaleDimensions = new SizeF(7F, 15F);
            autoScaleHelper.Initialize();
            AutoScaleMode = AutoScaleMode.Font;
        }


        public void ResetFont()
        {
            Font = SystemFonts.MessageBoxFont;
        }

        /// <summary>
        /// Designer hook paired with ResetFont: Font is written to designer code only when it
        /// differs from the message box font.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return !SystemFonts.MessageBoxFont.Equals(Font);
        }


        protected override void OnCreateControl()
        {
            // コードやビジュアルデザイナを使ってフォームを作成すると
            // CreateControl を遅延して呼び出す。
            // 初期化後は直呼びされるため、以降のタイミングで位置調整をする。
            this.FitScreen();

            base.OnCreateControl();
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


        /// <summary>
        /// Uses the helper's answer while the helper exists and the base value once it has been
        /// disposed.
        /// </summary>
        protected override bool ScaleChildren =>
            autoScaleHelper?.IsScaleChildren() ?? IsScaleChildrenBase();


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

            // From handle creation onward the scaling helper is gone, so ScaleControl and
            // ScaleChildren use the base behaviour and BeginInit and EndInit do nothing.
            if (autoScaleHelper != null)
            {
                autoScaleHelper.Dispose();
                autoScaleHelper = null;
            }
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (autoScaleHelper != null)
                autoScaleHelper.Scale(factor, specified);
            else
                ScaleControlBase(factor, specified);
        }


        #region AutoSize

        protected Size GetMinimumSizeBase()
        {
            return base.MinimumSize;
        }

        protected Size GetMaximumSizeBase()
        {
            return base.MaximumSize;
        }

        protected void SetBoundsCoreBase(
            int x, int y, int width, int height,
            BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);
        }


        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            // After the base layout, the helper may resize the form to fit its content.
            autoSizeHelper.OnLayouted();
        }

        protected override void SetBoundsCore(
            int x, int y, int width, int height,
            BoundsSpecified specified)
        {
            // Every bounds change of the form passes through the auto-size helper, which may
            // replace the size and then reaches SetBoundsCoreBase through the adapter.
            autoSizeHelper.SetBoundsCore(x, y, width, height, specified);
        }

        #endregion AutoSize
    }
}
