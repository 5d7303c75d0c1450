/*
 * A tool strip drop-down that hosts a single control, which the user can resize by dragging the
 * right edge, the bottom edge or the bottom-right corner. The renderer draws a size grip, and
 * padding on the right and bottom reserves room for it. WndProc answers WM_NCHITTEST with Windows
 * sizing-border codes inside those grip areas, so Windows itself carries out the drag. OnLayout
 * turns the hosted control's preferred size and MaximumSize into drop-down sizes, and
 * WM_GETMINMAXINFO applies them, combined with the drop-down's own MinimumSize and MaximumSize, as
 * tracking limits. OnResize then fits the host to the new client area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using SWF = System.Windows.Forms;
using DraveNix.Utilities.Drawing;
using DraveNix.Utilities.Runtime.InteropServices;
using DraveNix.Utilities.Runtime.InteropServices.Win32;
using WinUser = DraveNix.Utilities.Runtime.InteropServices.Win32.WinUser;

namespace DraveNix.Utilities.Windows.Forms
{
    [ToolboxItem(false)]
    [DesignerCategory("Code")]
    public class ResizableToolStripDropDown : SWF.ToolStripDropDown
    {
        class NativeMethods
        {
            public const int WM_NCHITTEST = 0x84;
            public const int WM_GETMINMAXINFO = 0x24;
            public const int HTRIGHT = 11;
            public const int HTBOTTOM = 15;
            public const int HTBOTTOMRIGHT = 17;
        }

        /// <summary>
        /// GRIP_SIZE is the thickness of the right and bottom edge bands and of the extra padding.
        /// GRIP_HIT_TEST_SIZE is the side of the corner square that is drawn and hit-tested.
        /// </summary>
        const int GRIP_SIZE = 6;
        const int GRIP_HIT_TEST_SIZE = 12;

        class SizingGrip : SWF.ToolStripSystemRenderer
        {
            protected override void OnRenderToolStripBorder(SWF.ToolStripRenderEventArgs e)
            {
                base.OnRenderToolStripBorder(e);

                int size = GRIP_HIT_TEST_SIZE;
                // The grip square sits in the bottom-right corner, one pixel in from the right.
                // For a 200x100 border area it is (187, 88, 12, 12).
                Rectangle sizingGrabArea = new Rectangle(
                    e.AffectedBounds.Size.Width - size - 1,
                    e.AffectedBounds.Size.Height - size,
                    size,
                    size
                );

                SWF.ControlPaint.DrawSizeGrip(e.Graphics, SystemColors.ButtonHighlight, sizingGrabArea);
            }
        }

        Size minLayoutSize;
        Size maxLayoutSize;

        public ResizableToolStripDropDown()
        {
            // AutoSize is off so that the size set by SetControl and by the user's drag is kept.
            this.AutoSize = false;
            this.ResizeRedraw = true;
            this.Renderer = new SizingGrip();
            // The left and top padding are kept, while right and bottom grow to the grip band so
            // the hosted control never covers it.
            this.Padding = new SWF.Padding(this.Padding.Left, this.Padding.Top, GRIP_SIZE, GRIP_SIZE);
        }

        public SWF.Control Control
        {
            get
            {
                return this.ControlHost?.Control;
            }

            set
            {
                SetControl(value);
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override SWF.ToolStripItemCollection Items { get { return base.Items; } }

        protected SWF.ToolStripControlHost ControlHost
        {
            get
            {
                // Only the first item counts, and only if it is a ToolStripControlHost; otherwise
                // there is no hosted control.
                if (this.Items.Count > 0)
                    return this.Items[0] as SWF.ToolStripControlHost;
                return null;
            }
        }

        protected void SetControl(SWF.Control control)
        {
            // The old host is removed before the new control is added, so at most one host
            // exists. The host is not disposed, as that would dispose the caller's control too.
            if (this.ControlHost != null)
            {
                this.Items.Clear();
            }
            if (control == null)
                return;

            // The host has no padding and a 2-pixel left and top margin, which ControlSizeToSize
            // adds back when sizing the drop-down.
            var host = new SWF.ToolStripControlHost(control)
            {
                Padding = new SWF.Padding(),
                Margin = new SWF.Padding(2, 2, 0, 0)
            };
            this.Items.Add(host);
            // The drop-down starts at a size that lets the control keep its current size inside
            // the padding, margin and host padding.
            this.Size = ControlSizeToSize(this.Control.Size);
        }

        Size ControlSizeToSize(Size size)
        {
            var host = this.ControlHost;
            return
                size.Add(this.Padding)
                .Add(host.Margin)
                .Add(host.Padding)
                ;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // OnLayout only measures once a handle exists, so a layout is forced here to set the
            // size limits as soon as the handle appears.
            this.PerformLayout();
        }

        protected override void OnOpened(EventArgs e)
        {
            // Focus goes to the hosted control so keyboard input reaches it while the drop-down is
            // open.
            this.Control?.Focus();
            base.OnOpened(e);
        }

        protected override void OnLayout(SWF.LayoutEventArgs e)
        {
            if (this.IsHandleCreated)
            {
                var control = this.Control;
                if (control != null)
                {
                    Size maximumSize = control.MaximumSize;
                    // An empty MaximumSize means no limit. Otherwise a zero or negative axis stays
                    // unbounded, stored as 0.
                    if (maximumSize.IsEmpty)
                    {
                        this.maxLayoutSize = Size.Empty;
                    }
                    else
                    {
                        this.maxLayoutSize = ControlSizeToSize(maximumSize);
                        if (maximumSize.Width <= 0)
                            this.maxLayoutSize.Width = 0;
                        if (maximumSize.Height <= 0)
                            this.maxLayoutSize.Height = 0;
                    }

                    bool autoSize = control.AutoSize;
                    Size size = control.Size;
                    try
                    {
                        // The control is briefly set to auto-size and shrunk to empty so
                        // PreferredSize gives its smallest natural size, which becomes the
                        // minimum. The finally block restores its AutoSize and Size even if this
                        // throws.
                        control.AutoSize = true;
                        control.Size = Size.Empty;
                        this.minLayoutSize = ControlSizeToSize(control.PreferredSize);
                    }
                    finally
                    {
                        control.AutoSize = autoSize;
                        control.Size = size;
                    }
                }
            }

            base.OnLayout(e);
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            var rect = this.ClientRectangle;
            var host = this.ControlHost;
            if (host == null)
                return;

            var size =
                rect.Size
                .Subtract(this.Padding + host.Margin)
                .Normalize(0)
                ;

            // The host fills the client area minus the drop-down padding and the host margin, so
            // the control follows every resize.
            host.Size = size;
        }

        Rectangle GetGripBounds(int hitTest)
        {
            var rect = this.ClientRectangle;
            // Client coordinates start at 0,0, so for a 200x100 client the corner is (188, 88, 12,
            // 12), the right band (194, 0, 6, 100) and the bottom band (0, 94, 200, 6).
            if (hitTest == NativeMethods.HTBOTTOMRIGHT)
            {
                int gripSize = GRIP_HIT_TEST_SIZE;
                rect.X = rect.Width - gripSize;
                rect.Width = gripSize;

                rect.Y = rect.Bottom - gripSize;
                rect.Height = gripSize;
            }
            if (hitTest == NativeMethods.HTRIGHT)
            {
                rect.X = rect.Width - GRIP_SIZE;
                rect.Width = GRIP_SIZE;
            }
            if (hitTest == NativeMethods.HTBOTTOM)
            {
                rect.Y = rect.Bottom - GRIP_SIZE;
                rect.Height = GRIP_SIZE;
            }
            return rect;
        }

        bool HitTestGripBounds(int hitTest, ref Point point, ref SWF.Message m)
        {
            var gripRect = this.GetGripBounds(hitTest);
            if (gripRect.Contains(point))
            {
                // Returning an edge code in Result makes Windows treat the point as that sizing
                // border.
                m.Result = (IntPtr)hitTest;
                return true;
            }
            return false;
        }

        protected override void WndProc(ref SWF.Message m)
        {
            switch (m.Msg)
            {
                case NativeMethods.WM_NCHITTEST:
                    this.WmNcHitTest(ref m);
                    break;

                case NativeMethods.WM_GETMINMAXINFO:
                    this.WmGetMinMaxInfo(ref m);
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        void WmNcHitTest(ref SWF.Message m)
        {
            // WM_NCHITTEST carries the cursor in screen coordinates, so it is converted to client
            // coordinates before testing the grip areas.
            int x = m.LParam.LoWord();
            int y = m.LParam.HiWord();
            var point = this.PointToClient(new Point(x, y));

            // The corner is tested first because it overlaps both edge bands and must win there.
            if (this.HitTestGripBounds(NativeMethods.HTBOTTOMRIGHT, ref point, ref m))
                return;
            if (this.HitTestGripBounds(NativeMethods.HTRIGHT, ref point, ref m))
                return;
            if (this.HitTestGripBounds(NativeMethods.HTBOTTOM, ref point, ref m))
                return;

            // Points outside every grip area get the default hit test.
            base.WndProc(ref m);
        }

        void WmGetMinMaxInfo(ref SWF.Message m)
        {
            Size minLayoutSize = this.minLayoutSize.Union(this.MinimumSize);
            Size maxLayoutSize = this.maxLayoutSize.ConvertZeroToUnbound().Intersect(this.MaximumSize.ConvertZeroToUnbound()).ConvertUnboundToZero();
            // With no limit on either side the structure is left as Windows filled it, and the
            // message is not passed to the base class.
            if (minLayoutSize.IsEmpty && maxLayoutSize.IsEmpty)
                return;

            WmGetMinMaxInfo(ref m, minLayoutSize, maxLayoutSize);
        }

        void WmGetMinMaxInfo(ref SWF.Message m, Size minTrack, Size maxTrack)
        {
            var minMax = m.GetLParam<WinUser.MINMAXINFO>();

            if (!minTrack.IsEmpty)
            {
                minMax.ptMinTrackSize = minTrack;

                if (maxTrack.IsEmpty)
                {
                    // With no maximum, a minimum larger than the virtual screen could exceed the
                    // default maximum track size. That axis's maximum is therefore raised to
                    // int.MaxValue.
                    var virtualScreenSize = SWF.SystemInformation.VirtualScreen.Size;
                    if (minTrack.Height > virtualScreenSize.Height)
                        minMax.ptMaxTrackSize.Height = int.MaxValue;
                    if (minTrack.Width > virtualScreenSize.Width)
                        minMax.ptMaxTrackSize.Width = int.MaxValue;
                }
            }

            if (!maxTrack.IsEmpty)
            {
                var minWindowTrackSize = SWF.SystemInformation.MinWindowTrackSize;
                // A zero axis keeps the default maximum, and a set maximum is never allowed below
                // the system's minimum window track size.
                if (maxTrack.Width > 0)
                    minMax.ptMaxTrackSize.Width = Math.Max(maxTrack.Width, minWindowTrackSize.Width);
                if (maxTrack.Height > 0)
                    minMax.ptMaxTrackSize.Height = Math.Max(maxTrack.Height, minWindowTrackSize.Height);
            }

            // The changed structure is copied back into the memory that lParam points to; a result
            // of zero tells Windows the message was handled.
            System.Runtime.InteropServices.Marshal.StructureToPtr(minMax, m.LParam, false);
            m.Result = IntPtr.Zero;
        }
    }
}
