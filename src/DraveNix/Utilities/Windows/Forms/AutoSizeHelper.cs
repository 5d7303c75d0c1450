/*
 * Keeps a form's size tied to its content along the directions chosen by AutoSizeDirection, both
 * when code sets the bounds and when the user drags the frame. Bounds passed to SetBoundsCore have
 * their auto-sized dimension replaced by the preferred size before the adapter applies them. After
 * each layout, RefreshAutoSize resizes the form if its content now wants a different size. While
 * the form has a window handle, the window is subclassed so that WM_GETMINMAXINFO pins the
 * auto-sized dimension to the current size, which stops frame dragging from changing it.
 * Programmatic resizes run inside SuspendSizeLimit, which sets AutoSizeDirection to None so that
 * neither the pinning nor the size replacement gets in their way.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DraveNix.Utilities.Runtime.InteropServices.Win32;

using WinUser = DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser;


namespace DraveNix.Utilities.Windows.Forms
{
    public class AutoSizeHelper :
        OwnerControlHelper<Form>
    {
        /// <summary>
        /// Lets the helper reach the owner's base implementations. The helper's own GetMinimumSize,
        /// GetMaximumSize and SetBoundsCore call into these, so an adapter that called back into
        /// the helper would recurse.
        /// </summary>
        public interface IAutoSizeAdapter
        {
            Size GetMinimumSize();
            Size GetMaximumSize();

            void SetBoundsCore(
                int x, int y, int width, int height,
                BoundsSpecified specified);
        }


        public IAutoSizeAdapter Adapter { get; set; }


        #region Automatic size

        /// <summary>
        /// Gets or sets the auto size direction when <c>AutoSize</c> is true.
        /// </summary>
        public ScrollBars AutoSizeDirection { get; set; }
            = ScrollBars.Both;


        /// <summary>
        /// Pinned limits that are valid only while handlingGetMinMaxInfo is set during a
        /// WM_GETMINMAXINFO; outside that window the getters ignore them.
        /// </summary>
        private Size minSize = Size.Empty;
        private Size maxSize = Size.Empty;

        /// <summary>
        /// Returns the pinned minimum while the min/max message is being handled and the owner's
        /// configured minimum otherwise.
        /// </summary>
        public Size GetMinimumSize()
        {
            if (handlingGetMinMaxInfo) return minSize;

            return GetMinimumSizeBase();
        }

        public Size GetMaximumSize()
        {
            if (handlingGetMinMaxInfo) return maxSize;

            return GetMaximumSizeBase();
        }


        /// <summary>
        /// Size the form last had while its WindowState was Normal; GetBoundsCore uses it in place
        /// of any size requested while the form is minimized or maximized.
        /// </summary>
        private Size lastWindowSize;

        public void SetBoundsCore(
            int x, int y, int width, int height,
            BoundsSpecified specified)
        {
            var bounds = GetBoundsCore(x, y, width, height, specified);

            // The normal-state size is recorded after auto-size substitution, so it already holds
            // the preferred dimension.
            if (Owner.WindowState == FormWindowState.Normal)
                lastWindowSize = bounds.Size;

            // The base call runs with the size limit suspended so that a WM_GETMINMAXINFO raised
            // by the resize does not pin the old size and block the new one.
            SuspendSizeLimit(() =>
            {
                SetBoundsCoreBase(
                    bounds.X, bounds.Y,
                    bounds.Width, bounds.Height,
                    specified);
            });
        }


        public void OnLayouted()
        {
            RefreshAutoSize();
        }

        #endregion Automatic size


        #region Subclass

        /// <summary>
        /// A recreated handle is a new window, so it must be subclassed again;
        /// owner_HandleDestroyed releases the old subclass.
        /// </summary>
        private void owner_HandleCreated(object sender, EventArgs e)
        {
            SubclassOwner(Owner);
        }

        private void owner_HandleDestroyed(object sender, EventArgs e)
        {
            UnsubclassOwner();
        }


        /// <summary>
        /// Subscribes to the handle events and subclasses at once if the handle already exists; a
        /// null owner is ignored.
        /// </summary>
        protected override void AttatchOwner(Form owner)
        {
            if (owner == null) return;

            owner.HandleCreated += owner_HandleCreated;
            owner.HandleDestroyed += owner_HandleDestroyed;

            SubclassOwner(owner);
        }

        protected override void DetachOwner(Form owner)
        {
            if (owner == null) return;

            owner.HandleCreated -= owner_HandleCreated;
            owner.HandleDestroyed -= owner_HandleDestroyed;

            UnsubclassOwner();
        }


        /// <summary>
        /// These go through the adapter, so Adapter must be set before any of them runs or a
        /// NullReferenceException follows.
        /// </summary>
        protected Size GetMinimumSizeBase()
        {
            return Adapter.GetMinimumSize();
        }

        protected Size GetMaximumSizeBase()
        {
            return Adapter.GetMaximumSize();
        }

        protected void SetBoundsCoreBase(
            int x, int y, int width, int height,
            BoundsSpecified specified)
        {
            Adapter.SetBoundsCore(
                x, y, width, height,
                specified);
        }


        DraveNix.Utilities.Runtime.InteropServices.Win32.WindowSubclass subclass;

        protected void SubclassOwner(Form owner)
        {
            if (owner.IsHandleCreated)
            {
                subclass = DraveNix.Utilities.Runtime.InteropServices.Win32.WindowSubclass
                    .Subclass2(owner.Handle, SubclassCallback);
            }
        }

        protected void UnsubclassOwner()
        {
            if (subclass == null) return;

            subclass.Dispose();
            subclass = null;
        }

        /// <summary>
        /// Returns true only for a WM_GETMINMAXINFO for which WmGetMinMaxInfo produced lResult; the
        /// &amp;&amp; short-circuit keeps every other message away from it.
        /// </summary>
        protected bool SubclassCallback(
            IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam,
            ref IntPtr lResult, WndProc wndProc)
        {
            return
                msg == WinUser.WM.GETMINMAXINFO &&
                WmGetMinMaxInfo(hWnd, msg, wParam, lParam, ref lResult, wndProc);
        }

        #endregion Subclass


        #region Helpers

        /// <summary>
        /// Does nothing without a handle, with AutoSize off, with direction None, or when the size
        /// already matches. The equality check means that when a resize triggers another layout,
        /// the chain stops instead of setting the same size again.
        /// </summary>
        protected void RefreshAutoSize()
        {
            if (!Owner.IsHandleCreated) return;

            var autoSizeDirection = AutoSizeDirection;
            if (!Owner.AutoSize || autoSizeDirection == ScrollBars.None) return;

            var size = Owner.Size;
            ReplaceAutoPreferredSize(autoSizeDirection, ref size);

            if (Owner.Size.Equals(size)) return;

            // With the limit suspended, the nested SetBoundsCore sees direction None, so the size
            // passes through GetBoundsCore unchanged and is not pinned by WM_GETMINMAXINFO.
            SuspendSizeLimit(() =>
            {
                Owner.Size = size;
            });
        }

        /// <summary>
        /// Restores the previous direction even if the action throws; nested calls each restore the
        /// value they saw.
        /// </summary>
        protected void SuspendSizeLimit(Action action)
        {
            var autoSizeDirection = AutoSizeDirection;

            try
            {
                AutoSizeDirection = ScrollBars.None;
                action();
            }
            finally
            {
                AutoSizeDirection = autoSizeDirection;
            }
        }


        /// <summary>
        /// For a single direction the visible children are measured instead of using PreferredSize.
        /// For example, padding 5 on every side and visible children ending at Right 150 and Bottom
        /// 80 give 155 by 85 before the client padding is added. With no visible children, only the
        /// padding remains.
        /// </summary>
        protected Size GetAutoPreferredSize(ScrollBars autoSizeDirection)
        {
            if (!Owner.IsHandleCreated ||
                autoSizeDirection == ScrollBars.Both ||
                autoSizeDirection == ScrollBars.None)
            {
                return Owner.PreferredSize;
            }

            var padding = Owner.Padding;

            var childSpan = Owner.GetChildren()
                .Where(c => c.Visible)
                .Select(c => c.Bounds)
                .Aggregate(
                    new Size(padding.Left, padding.Top),
                    (acc, rect) =>
                    {
                        acc.Width = Math.Max(acc.Width, rect.Right);
                        acc.Height = Math.Max(acc.Height, rect.Bottom);

                        return acc;
                    });

            childSpan.Width += padding.Right;
            childSpan.Height += padding.Bottom;

            var clientPadding = Owner.GetClientPadding();

            childSpan.Width += clientPadding.Horizontal;
            childSpan.Height += clientPadding.Vertical;

            return childSpan;
        }

        /// <summary>
        /// Both replaces the whole size, Horizontal only the width and Vertical only the height;
        /// None leaves the size untouched.
        /// </summary>
        protected void ReplaceAutoPreferredSize(
            ScrollBars autoSizeDirection,
            ref Size size)
        {
            if (autoSizeDirection == ScrollBars.None) return;

            var sz = GetAutoPreferredSize(autoSizeDirection);

            switch (autoSizeDirection)
            {
                case ScrollBars.Both: size = sz; break;
                case ScrollBars.Horizontal: size.Width = sz.Width; break;
                case ScrollBars.Vertical: size.Height = sz.Height; break;
            }
        }


        /// <summary>
        /// Auto sizing applies only when the owner has AutoSize on and IsResizable reports true;
        /// otherwise bounds and min/max limits pass through unchanged.
        /// </summary>
        protected bool UseAutoSizeDirection()
        {
            return Owner.AutoSize && Owner.IsResizable();
        }

        /// <summary>
        /// Outside the Normal state, the requested size is replaced by lastWindowSize. With auto
        /// sizing active, a call that specifies no bounds keeps the current size, and a Width,
        /// Height, Size or All call keeps the requested size; either then has its auto-sized
        /// dimension replaced. Other values, such as a location-only move, keep the requested size
        /// as given.
        /// </summary>
        protected Rectangle GetBoundsCore(
            int x, int y, int width, int height,
            BoundsSpecified specified)
        {
            var location = new Point(x, y);

            if (Owner.WindowState != FormWindowState.Normal)
                return new Rectangle(location, lastWindowSize);

            var size = new Size(width, height);

            if (UseAutoSizeDirection())
            {
                switch (specified)
                {
                    case BoundsSpecified.None:
                        size = Owner.Size;
                        ReplaceAutoPreferredSize(AutoSizeDirection, ref size);
                        break;
                    case BoundsSpecified.Width:
                    case BoundsSpecified.Height:
                    case BoundsSpecified.Size:
                    case BoundsSpecified.All:
                        ReplaceAutoPreferredSize(AutoSizeDirection, ref size);
                        break;
                }
            }

            return new Rectangle(location, size);
        }

        /// <summary>
        /// Cleared in finally, so an exception from the window procedure cannot leave the getters
        /// returning pinned values.
        /// </summary>
        bool handlingGetMinMaxInfo;

        protected bool WmGetMinMaxInfo(
            IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam,
            ref IntPtr lResult, WndProc wndProc)
        {
            // Returning false here is also how SuspendSizeLimit switches the pinning off.
            if (!UseAutoSizeDirection() || AutoSizeDirection == ScrollBars.None)
                return false;

            var currentSize = Owner.Size;

            minSize = Adapter.GetMinimumSize();
            maxSize = Adapter.GetMaximumSize();
            handlingGetMinMaxInfo = true;

            try
            {
                // Each auto-sized dimension gets equal minimum and maximum, both set to the
                // current size. For a 400 by 300 form with Vertical, the height is fixed at 300
                // while the width stays free.
                switch (AutoSizeDirection)
                {
                    case ScrollBars.Both:
                        minSize.Height = maxSize.Height = currentSize.Height;
                        minSize.Width = maxSize.Width = currentSize.Width;
                        break;
                    case ScrollBars.Vertical:
                        // Once the height is pinned, the maximum is no longer Size.Empty, which
                        // WinForms treats as no limit. An unset width of zero is therefore widened
                        // to int.MaxValue so the width stays unlimited.
                        if (maxSize.Width <= 0) maxSize.Width = int.MaxValue;
                        minSize.Height = maxSize.Height = currentSize.Height;
                        break;
                    case ScrollBars.Horizontal:
                        if (maxSize.Height <= 0) maxSize.Height = int.MaxValue;
                        minSize.Width = maxSize.Width = currentSize.Width;
                        break;
                }

                // The original window procedure runs while handlingGetMinMaxInfo is set, so the form's
                // MinimumSize and MaximumSize return the pinned values while it fills in the
                // message.
                lResult = wndProc(hWnd, msg, wParam, lParam);

                return true;
            }
            finally
            {
                handlingGetMinMaxInfo = false;
            }
        }

        #endregion Helpers
    }
}
