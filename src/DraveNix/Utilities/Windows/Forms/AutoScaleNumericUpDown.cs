/*
 * A NumericUpDown that scales itself through an AutoScaleHelper until its window handle exists.
 * The constructor attaches the helper with an adapter onto its protected base members. It also
 * fixes the design dimensions at (7, 15) in font mode and records them as every reference.
 * ScaleControl, ScaleChildren, BeginInit/EndInit and the size-limit setters forward to the helper.
 * Once the handle is created the helper is disposed, and each of these falls back to the plain
 * base behaviour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    public class AutoScaleNumericUpDown : BaseNumericUpDown
    {
        #region パブリックプロパティ

        /// <see cref="Control.Font"/>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        #endregion
        #region パブリック メソッド

        /// <summary>
        /// <see cref="AutoScaleNumericUpDown"/> の新しいインスタンスを初期化する。
        /// </summary>
        public AutoScaleNumericUpDown()
        {
            // Attaching the owner only subscribes its change events, so no adapter call happens
            // before Adapter is assigned on the next line of the initializer.
            autoScaleHelper = new AutoScaleHelper
            {
                Owner = this,
                Adapter = new AutoScaleAdapter(this),
            };

            // Starting with SystemFonts.MessageBoxFont makes ShouldSerializeFont false for a new
            // control, so the designer writes a Font only once it is changed.
            ResetFont();
            AutoScaleDimensions = new SizeF(7, 15);
            // Must follow the AutoScaleDimensions assignment so that (7, 15) becomes the reference
            // for every property name.
            autoScaleHelper.Initialize();
            AutoScaleMode = AutoScaleMode.Font;
        }

        /// <summary>
        /// <see cref="Font"/> を既定のメッセージボックスのフォントに戻す。
        /// </summary>
        public void ResetFont()
        {
            Font = SystemFonts.MessageBoxFont;
        }

        /// <summary>
        /// <see cref="Font"/> が既定値から変更されているか。
        /// </summary>
        private bool ShouldSerializeFont()
        {
            // The designer finds this together with ResetFont by name; Equals compares against the
            // current system message box font.
            return !SystemFonts.MessageBoxFont.Equals(Font);
        }

        /// <remarks>基底クラスの <see cref="ScaleChildren"/> の呼び出し。</remarks>
        protected bool IsScaleChildrenBase()
        {
            return base.ScaleChildren;
        }

        /// <remarks>基底クラスの <see cref="Control.ScaleControl(SizeF, BoundsSpecified)"/> の呼び出し。</remarks>
        protected void ScaleControlBase(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
        }

        /// <see cref="MinimumSize"/> プロパティの変更を <see cref="autoScaleHelper"/> に通知する。
        public override Size MinimumSize
        {
            get
            {
                return base.MinimumSize;
            }
            set
            {
                base.MinimumSize = value;
                // The null check covers any assignment while autoScaleHelper is null, for example
                // after OnHandleCreated has discarded it.
                autoScaleHelper?.OnMinimumSizeChanged();
            }
        }
        /// <see cref="MaximumSize"/> プロパティの変更を <see cref="autoScaleHelper"/> に通知する。
        public override Size MaximumSize
        {
            get
            {
                return base.MaximumSize;
            }
            set
            {
                base.MaximumSize = value;
                autoScaleHelper?.OnMaximumSizeChanged();
            }
        }
        /// <see cref="ScaleChildren"/> プロパティを <see cref="autoScaleHelper"/> に委譲する。
        protected override bool ScaleChildren
        {
            get
            {
                if (autoScaleHelper != null)
                {
                    // With the helper present this is false (see AutoScaleHelper.IsScaleChildren);
                    // after handle creation the base value applies again.
                    return autoScaleHelper.IsScaleChildren();
                }
                return IsScaleChildrenBase();
            }
        }

        /// <see cref="NumericUpDown.BeginInit()"/>
        public override void BeginInit()
        {
            // The helper's initializing window opens before the base's and closes after it (see
            // EndInit), so property changes made inside base.BeginInit or base.EndInit also clear
            // references.
            autoScaleHelper?.BeginInit();
            base.BeginInit();
        }

        /// <see cref="NumericUpDown.EndInit()"/>
        public override void EndInit()
        {
            base.EndInit();
            autoScaleHelper?.EndInit();
        }

        /// <see cref="Control.OnHandleCreated(EventArgs)"/>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            if (autoScaleHelper != null)
            {
                // Scaling through the helper ends here: once it is disposed and set to null,
                // ScaleControl, ScaleChildren and the other forwarding members take their base
                // paths.
                autoScaleHelper.Dispose();
                autoScaleHelper = null;
            }
        }

        /// <see cref="Control.ScaleControl(SizeF, BoundsSpecified)"/>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (autoScaleHelper != null)
            {
                // While the helper exists it replaces base scaling entirely; ScaleControlBase is
                // otherwise reached only through the helper's Owner-null path.
                autoScaleHelper.Scale(factor, specified);
                return;
            }
            ScaleControlBase(factor, specified);
        }

        #endregion
        #region プライベートメソッド

        /// <summary>
        /// プロパティやコントロールなどの拡大率を算出するヘルパオブジェクト。オーバーライドできないメソッドを
        /// オーバーライドしているような動作をするメソッドを呼ぶ <see cref="AutoScaleHelper.IAutoScaleAdapter"/>
        /// も実装して、必要なプロパティやメソッドをこのオブジェクトに委譲する。
        /// </summary>
        private AutoScaleHelper autoScaleHelper;

        /// <summary>
        /// <see cref="AutoScaleHelper.IAutoScaleAdapter"/> の <see cref="AutoScaleAdapter.owner"/> への委譲。
        /// </summary>
        private class AutoScaleAdapter : AutoScaleHelper.IAutoScaleAdapter
        {
            private AutoScaleNumericUpDown owner;

            /// <summary>
            /// A nested class may call protected members of its enclosing class through a reference
            /// of that type, which is how the helper reaches GetScaledBounds, SetBoundsCore and
            /// GetStyle.
            /// </summary>
            public AutoScaleAdapter(AutoScaleNumericUpDown owner)
            {
                this.owner = owner;
            }

            /// <see cref="Control.GetScaledBounds(Rectangle, SizeF, BoundsSpecified)"/>
            public Rectangle GetScaledBounds(Rectangle bounds, SizeF factor, BoundsSpecified specified)
            {
                return owner.GetScaledBounds(bounds, factor, specified);
            }
            /// <see cref="Control.SetBoundsCore(int, int, int, int, BoundsSpecified)"/>
            public void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            {
                owner.SetBoundsCore(x, y, width, height, specified);
            }
            /// <see cref="Control.GetStyle(ControlStyles)"/>
            public bool GetStyle(ControlStyles flag)
            {
                return owner.GetStyle(flag);
            }
            /// <see cref="ContainerControl.ScaleChildren"/>
            public bool IsScaleChildren()
            {
                // Returns base.ScaleChildren through IsScaleChildrenBase; going through the
                // overridden ScaleChildren here would loop back into the helper and recurse.
                return owner.IsScaleChildrenBase();
            }
            /// <see cref="Control.ScaleControl(SizeF, BoundsSpecified)"/>
            public void ScaleControl(SizeF factor, BoundsSpecified specified)
            {
                // Likewise calls the base ScaleControl; the override would send the call back to
                // AutoScaleHelper.Scale.
                owner.ScaleControlBase(factor, specified);
            }
        }

        #endregion
    }
}
