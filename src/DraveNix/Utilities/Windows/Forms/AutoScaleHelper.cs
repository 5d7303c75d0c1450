/*
 * Gives a ContainerControl its own auto-scaling, one property at a time. A dictionary maps Bounds,
 * Padding, Margin, MaximumSize, MinimumSize and child-control names each to a reference
 * AutoScaleDimensions, and a property's factor is the current dimensions divided by its reference.
 * The owning control forwards ScaleControl, ScaleChildren, BeginInit/EndInit and size-limit
 * changes to the helper. The helper reaches the control's protected base members back through the
 * IAutoScaleAdapter it is given. Between BeginInit and EndInit, a change to a watched property
 * drops that property's reference, so it falls back to the caller's dimensions. After each scaling
 * pass, every adjusted property's reference is set to the current dimensions, so a repeated pass
 * with unchanged dimensions computes a factor of 1 and nothing grows twice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DraveNix.Utilities.Drawing;

namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// このオブジェクトは、対象の <see cref="Owner"/> のオーバーライドできないメソッドをラッピングし、
    ///<para>
    /// <c>Base</c> を伴ったオーバーライドできないプロパティやメソッドに対して、
    /// オーバーライドしているような動作をするクラスです。これらのプロパティやメソッドは
    /// <see cref="Adapter"/> に委譲することで、このオブジェクトにオーバーライドしているような
    /// 動作をさせることができます。
    ///</para>
    /// </summary>
    public class AutoScaleHelper : OwnerControlHelper<ContainerControl>, ISupportInitialize
    {
        #region パブリック型

        /// <summary>
        /// <see cref="AutoScaleHelper"/> が、オーバーライドできない <c>Base</c> を伴ったプロパティやメソッドを呼ぶためのインターフェイス。
        /// それらのプロパティやメソッドをオーバーライドしているようにするために、
        /// <see cref="AutoScaleHelper"/> を使用するコントロールはこのインターフェイスを実装する必要がある。
        /// </summary>
        public interface IAutoScaleAdapter
        {
            /// <summary>関連として <see cref="Control.GetScaledBounds(Rectangle, SizeF, BoundsSpecified)"/> 。</summary>
            Rectangle GetScaledBounds(Rectangle bounds, SizeF factor, BoundsSpecified specified);
            /// <summary>関連として <see cref="Control.SetBoundsCore(int, int, int, int, BoundsSpecified)"/> 。</summary>
            void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified);
            /// <summary>関連として <see cref="Control.GetStyle(ControlStyles)"/> 。</summary>
            bool GetStyle(ControlStyles flag);
            /// <summary>関連として <see cref="ContainerControl.ScaleChildren"/> 。</summary>
            bool IsScaleChildren();
            /// <summary>関連として <see cref="Control.ScaleControl(SizeF, BoundsSpecified)"/> 。</summary>
            void ScaleControl(SizeF factor, BoundsSpecified specified);
        }

        #endregion
        #region パブリック プロパティ

        /// <summary>
        /// <c>Base</c> を伴ったプロパティやメソッドを呼び出すアダプター。
        /// </summary>
        public IAutoScaleAdapter Adapter
        {
            // Must be assigned before any scaling runs: the ...Base wrappers below dereference it
            // without a check, and Scale uses it even when Owner is null.
            get;
            set;
        }

        #endregion
        #region パブリック メソッド

        /// <summary>
        /// <see cref="AutoScaleHelper"/> の新しいインスタンスを初期化する。
        /// </summary>
        public AutoScaleHelper()
        {
            // At design time the helper disposes itself at once. The inherited SetOwner returns
            // early once IsDisposed() reports disposal, so Owner stays null there and Scale and
            // IsScaleChildren take their base paths through Adapter.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                Dispose();
            }
        }

        /// <summary>
        /// プロパティなどを初期化する。
        /// <see cref="SetAllPropertyAutoScaleDimensions(SizeF)"/> の呼び出しもこのメソッドから行うと便利。
        /// </summary>
        public void Initialize()
        {
            // Without an Owner there are no dimensions to record, so no references are stored and
            // every lookup falls back to the dimensions passed by the caller.
            if (Owner == null)
            {
                return;
            }
            // Records the owner's AutoScaleDimensions as the reference for every AutoScaleProperty
            // name, including the bare ChildControl key; per-control keys are not touched. If
            // AutoScaleDimensions was just set to (7, 15), every later factor is current / (7,
            // 15).
            SetAllPropertyAutoScaleDimensions(Owner.AutoScaleDimensions);
        }

        /// <summary>
        /// <see cref="ISupportInitialize.BeginInit()"/> 。
        /// </summary>
        public void BeginInit()
        {
            // While this is true, the owner change handlers below remove the reference of
            // whichever property changed.
            initializing = true;
        }
        /// <summary>
        /// <see cref="ISupportInitialize.EndInit()"/> 。
        /// </summary>
        public void EndInit()
        {
            // Values assigned after this point keep their stored reference, because the handlers
            // only clear while the flag is true.
            initializing = false;
        }
        /// <summary>
        /// <see cref="Form.MinimumSize"/> プロパティが変更されたことを <see cref="AutoScaleHelper"/> に通知する。
        /// </summary>
        public void OnMinimumSizeChanged()
        {
            // Form owners are skipped because AttatchOwner subscribes their MinimumSizeChanged
            // event, which already reaches the same handler.
            if (Owner != null && !(Owner is Form))
            {
                // 通常のコントロールでは、これを通知するイベントは発生しない。
                owner_MinimumSizeChanged(Owner, EventArgs.Empty);
            }
        }
        /// <summary>
        /// <see cref="Form.MaximumSize"/> プロパティが変更されたことを <see cref="AutoScaleHelper"/> に通知する。
        /// </summary>
        public void OnMaximumSizeChanged()
        {
            // As above: a Form reports MaximumSizeChanged itself through the subscribed event.
            if (Owner != null && !(Owner is Form))
            {
                // 通常のコントロールでは、これを通知するイベントは発生しない。
                owner_MaximumSizeChanged(Owner, EventArgs.Empty);
            }
        }
        /// <see cref="ContainerControl.ScaleChildren"/> 。
        public bool IsScaleChildren()
        {
            // Reports false whenever an Owner is attached, so the framework's own child scaling is
            // switched off and Scale handles child containers itself; only without an Owner does
            // the base value pass through.
            return Owner == null && IsScaleChildrenBase();
        }
        /// <see cref="ContainerControl.Scale(SizeF)"/> 。
        public void Scale(SizeF factor, BoundsSpecified specified)
        {
            // With no Owner (design time, or after disposal) the control's base ScaleControl runs
            // unchanged.
            if (Owner == null)
            {
                ScaleControlBase(factor, specified);
                return;
            }
            // The flag is saved and restored in finally, so a scale during BeginInit/EndInit
            // resumes clearing afterwards even if scaling throws. It is also needed because
            // ScaleControlCore first sets MinimumSize and MaximumSize to Size.Empty; with the flag
            // still true, those assignments would drop both references before their factors are
            // read.
            var beforeInitializing = initializing;
            try
            {
                // Base.ScaleControl() では、ControlCollection.ScaleControls(factor, specified) を呼び出して、
                // 子コントロールを拡大するので、このオブジェクトは initializing を false にして、
                // Base.Scale() からの Base.ScaleControl() の呼び出しから制御できるようにしないといけない。
                initializing = false;
                // Factors come from the root container's dimensions, or from the owner's if the
                // root is not a ContainerControl, and not from the factor argument. For example, a
                // root with AutoScaleDimensions (7, 15) and CurrentAutoScaleDimensions (14, 30)
                // scales the owner by 2 on each axis.
                var root = Owner.GetRoot() as ContainerControl ?? Owner;
                // specified only limits which parts of the bounds GetScaledBounds changes; the
                // final SetBoundsCoreBase call always passes BoundsSpecified.All.
                ScaleControlCore(root.CurrentAutoScaleDimensions, root.AutoScaleDimensions, specified);
                // Only children that are ContainerControls are scaled in this loop, each by the
                // factor argument through ContainerControl.Scale(SizeF); other child controls are
                // left as they are here.
                foreach (var child in Owner.GetChildren())
                {
                    if (child is ContainerControl)
                    {
                        (child as ContainerControl)?.Scale(factor);
                    }
                }
            }
            finally
            {
                initializing = beforeInitializing;
            }
        }

        /// <summary>
        /// 子コントロールの自動スケール調整の参照値のキー名を返す。
        /// </summary>
        protected string GetControlName(Control control)
        {
            // Example: a child whose Name is "valueBox" gets the key "ChildControl/valueBox"; two
            // children with the same Name share one key.
            return AutoScaleProperty.ChildControl + "/" + control.Name;
        }
        /// <summary>
        /// <see cref="ContainerControl.AutoScaleDimensions"/> から <see cref="ContainerControl.CurrentAutoScaleDimensions"/> の拡大率を返す。
        /// </summary>
        protected SizeF GetAutoScaleFactor(SizeF currentAutoScaleDimensions, SizeF autoScaleDimensions)
        {
            // A reference whose width and height are both 0 means no scaling, so the factor is (1,
            // 1) instead of a division by zero.
            if (autoScaleDimensions.IsEmpty)
            {
                return new SizeF(1, 1);
            }
            // Each axis is scaled independently: current (14, 30) over reference (7, 15) gives (2,
            // 2), and current (14, 15) over (7, 15) gives (2, 1).
            return new SizeF(currentAutoScaleDimensions.Width / autoScaleDimensions.Width, currentAutoScaleDimensions.Height / autoScaleDimensions.Height);
        }

        /// <summary>
        /// 子コントロールの拡大率を返す。
        /// </summary>
        protected SizeF GetControlAutoScaleFactor(Control control, SizeF currentAutoScaleDimensions, SizeF autoScaleDimensions)
        {
            return GetNamedAutoScaleFactor(GetControlName(control), currentAutoScaleDimensions, autoScaleDimensions);
        }
        /// <summary>
        /// 子コントロールの自動スケール調整の参照値に現在値を設定する。
        /// </summary>
        protected void SetControlAutoScaleDimensions(Control control, SizeF currentAutoScaleDimensions)
        {
            SetNamedAutoScaleDimensions(GetControlName(control), currentAutoScaleDimensions);
        }

        /// <summary>
        /// プロパティの拡大率を返す。
        /// </summary>
        protected SizeF GetPropertyAutoScaleFactor(AutoScaleProperty propertyName, SizeF currentAutoScaleDimensions, SizeF autoScaleDimensions)
        {
            // The enum member's name is the dictionary key, so AutoScaleProperty.Padding maps to
            // "Padding" and shares one dictionary with the "ChildControl/..." keys.
            return GetNamedAutoScaleFactor(propertyName.ToString(), currentAutoScaleDimensions, autoScaleDimensions);
        }
        /// <summary>
        /// プロパティの自動スケール調整の参照値に現在値を設定する。
        /// </summary>
        protected void SetPropertyAutoScaleDimensions(AutoScaleProperty propertyName, SizeF currentAutoScaleDimensions)
        {
            SetNamedAutoScaleDimensions(propertyName.ToString(), currentAutoScaleDimensions);
        }
        /// <summary>
        /// プロパティの自動スケール調整の参照値をすべて初期化する。
        /// <seealso cref="Initialize"/>
        /// </summary>
        protected void SetAllPropertyAutoScaleDimensions(SizeF currentAutoScaleDimensions)
        {
            // Enum.GetValues yields every AutoScaleProperty member, so a member added to the enum
            // gets a reference here with no further change.
            foreach (var property in Enum.GetValues(typeof(AutoScaleProperty)).Cast<AutoScaleProperty>())
            {
                propertyAutoScaleDimensions[property.ToString()] = currentAutoScaleDimensions;
            }
        }
        /// <summary>
        /// プロパティの自動スケール調整の参照値をクリアする。
        /// クリアすると、プロパティの拡大率の算出処理は <see cref="AutoScaleMode"/> と同一の値を返すようになる。
        /// </summary>
        protected void ClearPropertyAutoScaleDimensions(AutoScaleProperty name)
        {
            // - "Bounds"           - Window bounds, or child control location and size.
            // - "Padding"          - Padding area of a control.
            // - "Margin"           - Margin area of a control.
            // - "MaximumSize"      - Window maximum size.
            // - "MinimumSize"      - Window minimum size.
            // - "ChildControl/xxx" - Control named "xxx".
            ClearNamedAutoScaleDimensions(name.ToString());
        }

        /// <summary>
        /// 指定名から、自動スケール調整の参照値を取得して、参照値から拡大率を返す。
        /// </summary>
        protected SizeF GetNamedAutoScaleFactor(string name, SizeF currentAutoScaleDimensions, SizeF autoScaleDimensions)
        {
            // A name with no stored reference, because it was never set or was cleared during
            // initialization, scales by the caller's overall dimensions instead.
            if (!propertyAutoScaleDimensions.ContainsKey(name))
            {
                return GetAutoScaleFactor(currentAutoScaleDimensions, autoScaleDimensions);
            }
            // Example: Padding recorded at (7, 15) with current (10.5, 15) gives a factor of (1.5,
            // 1), whatever the caller's AutoScaleDimensions are.
            return GetAutoScaleFactor(currentAutoScaleDimensions, propertyAutoScaleDimensions[name]);
        }
        /// <summary>
        /// 指定名の自動スケール調整の参照値に現在値を設定する。
        /// </summary>
        protected void SetNamedAutoScaleDimensions(string name, SizeF currentAutoScaleDimensions)
        {
            // Overwrites any earlier reference for the name; from then on the name's factor is 1
            // until the current dimensions change.
            propertyAutoScaleDimensions[name] = currentAutoScaleDimensions;
        }
        /// <summary>
        /// 指定名の自動スケール調整の参照値をクリアする。
        /// クリアすると、プロパティの拡大率の算出処理は <see cref="AutoScaleMode"/> と同一の値を返すようになる。
        /// </summary>
        protected void ClearNamedAutoScaleDimensions(string name)
        {
            // Removing a name that is not stored has no effect, so repeated clears change nothing.
            propertyAutoScaleDimensions.Remove(name);
        }

        /// <summary>
        /// <see cref="ContainerControl.AutoScaleDimensions"/> と <see cref="ContainerControl.CurrentAutoScaleDimensions"/>
        /// を比較して拡大率を算出して <see cref="Owner"/> の表示位置や表示サイズなどを調整する。
        /// <see cref="Scale(SizeF, BoundsSpecified)"/>
        /// </summary>
        protected void ScaleControlCore(SizeF currentAutoScaleDimensions, SizeF autoScaleDimensions, BoundsSpecified specified)
        {
            // The order matters here. Limits are cleared before the bounds change, and the
            // non-client size is measured before any resize. Each reference is recorded only after
            // its factor was read, and the limits are restored last so they cannot hold back the
            // new size.
            var owner = Owner;
            // フォームなどのウィンドウは MinimumSize , MaximumSize プロパティを使用すると、
            // フォームの表示位置調整だけしか行われず、
            // フォームの表示サイズは調整されないので、一時的に MinimumSize , MaximumSize をクリアする。
            var beforeMinimumSize = owner.MinimumSize;
            var beforeMaximumSize = owner.MaximumSize;
            // Size.Empty lifts both limits while the window is resized; the old values are kept in
            // beforeMinimumSize and beforeMaximumSize, scaled, and written back at the end.
            owner.MinimumSize = Size.Empty;
            owner.MaximumSize = Size.Empty;

            // ウインドウの影やボーダーの大きさを得る。ウインドウの大きさを書き換えると得られなくなるので先に処理する。
            var nonClientBounds = GetScaledBoundsBase(Rectangle.Empty, new SizeF(1, 1), BoundsSpecified.All);

            // 表示位置を調整する。
            var bounds = owner.Bounds;
            // The bounds are recomputed only when a factor differs from 1 on some axis, so an
            // unchanged reference leaves position and size exactly as they are.
            var boundsFactor = GetPropertyAutoScaleFactor(AutoScaleProperty.Bounds, currentAutoScaleDimensions, autoScaleDimensions);
            if (boundsFactor.Width != 1 || boundsFactor.Height != 1)
            {
                bounds = GetScaledBoundsBase(bounds, boundsFactor, specified);
            }

            // パディングを調整する。
            ScaleControlPadding(owner, currentAutoScaleDimensions, autoScaleDimensions);

            // マージンを調整する。
            ScaleControlMargin(owner, currentAutoScaleDimensions, autoScaleDimensions);

            // 最大サイズ、最低サイズを調整する。
            var ncsize = nonClientBounds.Size;
            var maxFactor = GetPropertyAutoScaleFactor(AutoScaleProperty.MaximumSize, currentAutoScaleDimensions, autoScaleDimensions);
            // An empty limit stays empty, so it is neither scaled nor given the non-client size.
            if (!beforeMaximumSize.IsEmpty)
            {
                // The non-client part is removed before scaling and added back after. Example:
                // MaximumSize (416, 339) with a non-client size of (16, 39) and factor 2 becomes
                // (400, 300) * 2 + (16, 39) = (816, 639).
                beforeMaximumSize -= ncsize;
                // ScaleSize leaves an axis unscaled when the control has FixedWidth or
                // FixedHeight.
                beforeMaximumSize = ScaleSize(beforeMaximumSize.Normalize(0), maxFactor.Width, maxFactor.Height) + ncsize;
            }
            var minFactor = GetPropertyAutoScaleFactor(AutoScaleProperty.MinimumSize, currentAutoScaleDimensions, autoScaleDimensions);
            if (!beforeMinimumSize.IsEmpty)
            {
                beforeMinimumSize -= ncsize;
                beforeMinimumSize = ScaleSize(beforeMinimumSize.Normalize(0), minFactor.Width, minFactor.Height) + ncsize;
            }

            // 表示サイズを調整する。
            var maxSize = beforeMaximumSize.ConvertZeroToUnbound();
            // The scaled size is combined with the scaled maximum through Intersect and then with
            // the scaled minimum through Union. The result is applied together with the position
            // in one SetBoundsCoreBase call.
            var size = bounds.Size.Intersect(maxSize);
            size = size.Union(beforeMinimumSize);
            SetBoundsCoreBase(bounds.X, bounds.Y, size.Width, size.Height, BoundsSpecified.All);

            // 自動スケール調整の参照値を記憶する。
            SetPropertyAutoScaleDimensions(AutoScaleProperty.Bounds, currentAutoScaleDimensions);

            // 最大サイズを調整する。
            owner.MaximumSize = beforeMaximumSize;
            // As with Bounds above, recording the current dimensions after restoring each limit
            // means a second pass with the same dimensions computes factor 1 for it.
            SetPropertyAutoScaleDimensions(AutoScaleProperty.MaximumSize, currentAutoScaleDimensions);

            // 最低サイズを調整する。
            owner.MinimumSize = beforeMinimumSize;
            SetPropertyAutoScaleDimensions(AutoScaleProperty.MinimumSize, currentAutoScaleDimensions);
        }
        /// <summary>
        /// <see cref="ContainerControl.AutoScaleDimensions"/> と <see cref="ContainerControl.CurrentAutoScaleDimensions"/>
        /// を比較して拡大率を算出して <see cref="Owner"/> のパディングを調整する。
        /// </summary>
        protected void ScaleControlPadding(Control owner, SizeF currentAutoScaleDimensions, SizeF autoScaleDimensions)
        {
            var padding = owner.Padding;
            var paddingFactor = GetPropertyAutoScaleFactor(AutoScaleProperty.Padding, currentAutoScaleDimensions, autoScaleDimensions);
            if (paddingFactor.Width != 1)
            {
                // Each axis is rounded separately with Math.Round, which rounds halves to even:
                // with a factor of 1.5, a Left of 3 becomes 4 (4.5 → 4) and a Right of 5 becomes 8
                // (7.5 → 8).
                padding.Left = (int)Math.Round(padding.Left * paddingFactor.Width);
                padding.Right = (int)Math.Round(padding.Right * paddingFactor.Width);
            }
            if (paddingFactor.Height != 1)
            {
                padding.Top = (int)Math.Round(padding.Top * paddingFactor.Height);
                padding.Bottom = (int)Math.Round(padding.Bottom * paddingFactor.Height);
            }
            // Assigning Padding raises PaddingChanged. When called from Scale, initializing is
            // false by then, so the handler keeps its hands off the reference written on the next
            // line.
            owner.Padding = padding;
            SetPropertyAutoScaleDimensions(AutoScaleProperty.Padding, currentAutoScaleDimensions);
        }
        /// <summary>
        /// <see cref="ContainerControl.AutoScaleDimensions"/> と <see cref="ContainerControl.CurrentAutoScaleDimensions"/>
        /// を比較して拡大率を算出して <see cref="Owner"/> のマージン調整する。
        /// </summary>
        protected void ScaleControlMargin(Control owner, SizeF currentAutoScaleDimensions, SizeF autoScaleDimensions)
        {
            // Same per-axis rounding as ScaleControlPadding, applied to Margin with its own Margin
            // reference.
            var margin = owner.Margin;
            var marginFactor = GetPropertyAutoScaleFactor(AutoScaleProperty.Margin, currentAutoScaleDimensions, autoScaleDimensions);
            if (marginFactor.Width != 1)
            {
                margin.Left = (int)Math.Round(margin.Left * marginFactor.Width);
                margin.Right = (int)Math.Round(margin.Right * marginFactor.Width);
            }
            if (marginFactor.Height != 1)
            {
                margin.Top = (int)Math.Round(margin.Top * marginFactor.Height);
                margin.Bottom = (int)Math.Round(margin.Bottom * marginFactor.Height);
            }
            owner.Margin = margin;
            SetPropertyAutoScaleDimensions(AutoScaleProperty.Margin, currentAutoScaleDimensions);
        }
        /// <summary>
        /// 各軸の拡大率から調整した <see cref="Size"/> の値を返す。
        /// <para>
        /// <see cref="Control.GetStyle(ControlStyles)"/> の値が <c>true</c> の場合、軸ごとの拡大を抑制する。
        /// </para>
        /// </summary>
        protected Size ScaleSize(Size size, float x, float y)
        {
            // A FixedWidth or FixedHeight control style keeps that axis as it was: size (100, 20)
            // scaled by (2, 2) with FixedHeight set becomes (200, 20).
            if (!GetStyleBase(ControlStyles.FixedWidth))
            {
                size.Width = (int)Math.Round(size.Width * x);
            }
            if (!GetStyleBase(ControlStyles.FixedHeight))
            {
                size.Height = (int)Math.Round(size.Height * y);
            }
            return size;
        }

        #endregion
        #region プライベート メソッド

        /// <see cref="Form.MinimumSizeChanged"/> ハンドラ。
        private void owner_MinimumSizeChanged(object sender, EventArgs e)
        {
            // Only while initializing: a MinimumSize assigned between BeginInit and EndInit loses
            // its reference and then scales by the caller's dimensions, while later changes keep
            // the stored reference.
            if (initializing)
            {
                ClearPropertyAutoScaleDimensions(AutoScaleProperty.MinimumSize);
            }
        }
        /// <see cref="Form.MaximumSizeChanged"/> ハンドラ。
        private void owner_MaximumSizeChanged(object sender, EventArgs e)
        {
            if (initializing)
            {
                ClearPropertyAutoScaleDimensions(AutoScaleProperty.MaximumSize);
            }
        }
        /// <see cref="Control.PaddingChanged"/> ハンドラ。
        private void owner_PaddingChanged(object sender, EventArgs e)
        {
            if (initializing)
            {
                ClearPropertyAutoScaleDimensions(AutoScaleProperty.Padding);
            }
        }

        /// <see cref="Control.MarginChanged"/> ハンドラ。
        private void owner_MarginChanged(object sender, EventArgs e)
        {
            if (initializing)
            {
                ClearPropertyAutoScaleDimensions(AutoScaleProperty.Margin);
            }
        }
        /// <see cref="Control.SizeChanged"/> ハンドラ。
        private void owner_SizeChanged(object sender, EventArgs e)
        {
            // SizeChanged and ClientSizeChanged both clear the single Bounds reference, since
            // either change alters the control's bounds.
            if (initializing)
            {
                ClearPropertyAutoScaleDimensions(AutoScaleProperty.Bounds);
            }
        }
        /// <see cref="Control.ClientSizeChanged"/> ハンドラ。
        private void owner_ClientSizeChanged(object sender, EventArgs e)
        {
            if (initializing)
            {
                ClearPropertyAutoScaleDimensions(AutoScaleProperty.Bounds);
            }
        }

        /// <see cref="OwnerControlHelper{TControl}.AttatchOwner(TControl)"/> をオーバーライドする。
        protected override void AttatchOwner(ContainerControl owner)
        {
            // SetOwner passes the new owner even when it is null, as when disposal resets Owner,
            // so both attach and detach return early on null.
            if (owner == null)
            {
                return;
            }
            owner.PaddingChanged += owner_PaddingChanged;
            owner.MarginChanged += owner_MarginChanged;
            owner.SizeChanged += owner_SizeChanged;
            owner.ClientSizeChanged += owner_ClientSizeChanged;
            // The size-limit events are subscribed only on a Form; other owners report these
            // changes through OnMinimumSizeChanged and OnMaximumSizeChanged.
            if (owner is Form)
            {
                (owner as Form).MinimumSizeChanged += owner_MinimumSizeChanged;
                (owner as Form).MaximumSizeChanged += owner_MaximumSizeChanged;
            }
        }
        /// <see cref="OwnerControlHelper{TControl}.DetachOwner(TControl)"/> をオーバーライドする。
        protected override void DetachOwner(ContainerControl owner)
        {
            // Removes exactly the handlers AttatchOwner added, so replacing Owner leaves the
            // previous control with no handlers from this helper.
            if (owner == null)
            {
                return;
            }
            owner.PaddingChanged -= owner_PaddingChanged;
            owner.MarginChanged -= owner_MarginChanged;
            owner.SizeChanged -= owner_SizeChanged;
            owner.ClientSizeChanged -= owner_ClientSizeChanged;
            if (owner is Form)
            {
                (owner as Form).MinimumSizeChanged -= owner_MinimumSizeChanged;
                (owner as Form).MaximumSizeChanged -= owner_MaximumSizeChanged;
            }
        }

        /// <remarks>オーバーライドできないメソッドの呼び出し。</remarks>
        protected Rectangle GetScaledBoundsBase(Rectangle bounds, SizeF factor, BoundsSpecified specified)
        {
            // GetScaledBounds, SetBoundsCore and GetStyle are protected on Control, so the helper
            // can reach them only through the adapter that the owning control supplies.
            return Adapter.GetScaledBounds(bounds, factor, specified);
        }
        /// <remarks>オーバーライドできないメソッドの呼び出し。</remarks>
        protected void SetBoundsCoreBase(int x, int y, int width, int height, BoundsSpecified specified)
        {
            Adapter.SetBoundsCore(x, y, width, height, specified);
        }
        /// <remarks>オーバーライドできないメソッドの呼び出し。</remarks>
        protected bool GetStyleBase(ControlStyles flag)
        {
            return Adapter.GetStyle(flag);
        }
        /// <remarks>オーバーライドできないメソッドの呼び出し。</remarks>
        protected bool IsScaleChildrenBase()
        {
            return Adapter.IsScaleChildren();
        }
        /// <remarks>オーバーライドできないメソッドの呼び出し。</remarks>
        protected void ScaleControlBase(SizeF factor, BoundsSpecified specified)
        {
            Adapter.ScaleControl(factor, specified);
        }

        #endregion
        #region プライベートデータメンバ

        /// <summary>
        /// オブジェクトが <see cref="ISupportInitialize.BeginInit()"/> メソッドを呼び出した以降に
        /// <see cref="ISupportInitialize.EndInit()"/> メソッドを呼ばれるまで <c>true</c> 。
        /// </summary>
        private bool initializing = false;

        #endregion

        #region 列挙体

        /// <summary>
        /// 自動スケール調整の参照値のキー名。
        /// </summary>
        protected enum AutoScaleProperty
        {
            Bounds,
            Padding,
            Margin,
            MaximumSize,
            MinimumSize,
            /// <summary>
            /// Serves as the prefix of per-control keys "ChildControl/name"; Initialize also stores
            /// a reference under the bare "ChildControl" key.
            /// </summary>
            ChildControl
        }

        #endregion

        #region プライベートデータメンバ

        /// <summary>
        /// 自動スケール調整のスケーリング計算のための参照値を保持するコレクション。
        /// </summary>
        private Dictionary<string, SizeF> propertyAutoScaleDimensions = new Dictionary<string, SizeF>();

        #endregion
    }


}
