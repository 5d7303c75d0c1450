/*
 * Turns press-and-hold of the left mouse button or Space on a component into repeated Click
 * events, driven by a WinForms timer. A subclass subscribes the Process* handlers to the target's
 * input events. A press sets IsPressed, but only when IsEnabled allows it, and starts the timer
 * with the initial delay. Each tick switches the timer to the repeat interval and raises Click
 * while IsPressed holds; release or loss of mouse capture stops the timer. A negative Delay or
 * Interval falls back to the system keyboard repeat settings, and the helper disposes itself when
 * the target is disposed.
 */
using System;
using System.ComponentModel;
using SWF = System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    public abstract class RepeatComponentHelper<T>
        : Disposable
        where T : Component
    {
        SWF.Timer timer;

        protected RepeatComponentHelper(T target)
        {
            this.Target = target;
            target.Disposed += target_Disposed;
        }

        public T Target { get; protected set; }

        public event SWF.MouseEventHandler MouseLeftDown;
        public event SWF.MouseEventHandler MouseLeftUp;

        public event EventHandler Click;

        public bool DownClick { get; set; }

        public bool IsPressed { get; protected set; }

        public int Delay { get; set; } = -1;

        public int Interval { get; set; } = -1;

        public void OnClick(EventArgs e)
        {
            // Click reports the target component as sender, while the mouse events below report
            // the helper itself.
            this.Click?.Invoke(this.Target, e);
        }

        public void ProcessMouseDown(object sender, SWF.MouseEventArgs e)
        {
            if (e.Button != SWF.MouseButtons.Left)
                return;

            this.SetPressed(true);

            if (this.IsPressed)
                this.StartTimer();

            this.OnMouseLeftDown(e);
        }

        public void ProcessMouseUp(object sender, SWF.MouseEventArgs e)
        {
            if (e.Button != SWF.MouseButtons.Left)
                return;

            this.SetPressed(false);
            this.StopTimer();
            this.OnMouseLeftUp(e);
        }

        public void ProcessKeyDown(object sender, SWF.KeyEventArgs e)
        {
            // KeyData is compared exactly, so Space pressed with a modifier such as Shift is
            // ignored.
            if (e.KeyData != SWF.Keys.Space)
                return;

            this.SetPressed(true);
            this.StartTimer();
        }

        public void ProcessKeyUp(object sender, SWF.KeyEventArgs e)
        {
            if (e.KeyData != SWF.Keys.Space)
                return;

            this.SetPressed(false);
            this.StopTimer();
        }

        public void ProcessMouseCaptureChanged(object sender, EventArgs e)
        {
            // Only the timer is stopped here; IsPressed keeps its value until a mouse-up or
            // key-up.
            this.StopTimer();
        }

        protected abstract bool IsEnabled();

        protected void SetPressed(bool value)
        {
            // A press on a disabled target leaves IsPressed false, so ticks raise no Click.
            this.IsPressed = value && this.IsEnabled();
        }

        protected int GetDelay()
        {
            if (this.Delay < 0)
                return GetKeyboardDelay();

            return this.Delay;
        }

        protected int GetInterval()
        {
            if (this.Interval < 0)
                return GetKeyboardSpeed();

            return this.Interval;
        }

        public static int GetKeyboardDelay()
        {
            int value = SWF.SystemInformation.KeyboardDelay;
            // The setting ranges 0..3 and maps to 250..1000 ms, for example 1 gives (1+1)*250 =
            // 500. Out-of-range values are treated as 0, giving 250 ms.
            if (value < 0 || value > 3)
                value = 0;
            return ((value + 1) * 250);
        }

        public static int GetKeyboardSpeed()
        {
            int value = SWF.SystemInformation.KeyboardSpeed;
            // Speed 0..31 maps linearly, with integer division, from 400 ms down to 33 ms. For
            // example 15 gives (16*367)/31 + 33 = 189 + 33 = 222 ms. Out-of-range values count as
            // 31, the fastest.
            if (value < 0 || value > 31)
                value = 31;
            return (((31 - value) * (400 - 33)) / 31) + 33;
        }

        void OnMouseLeftDown(SWF.MouseEventArgs e)
        {
            this.MouseLeftDown?.Invoke(this, e);
        }

        void OnMouseLeftUp(SWF.MouseEventArgs e)
        {
            this.MouseLeftUp?.Invoke(this, e);
        }

        void StartTimer()
        {
            if (this.timer == null)
            {
                this.timer = new SWF.Timer();
                this.timer.Tick += timer_Tick;
            }
            else if (this.timer.Enabled)
            {
                // Held keys auto-repeat KeyDown, so a timer that is already running is left alone:
                // the delay is not restarted and DownClick does not fire again.
                return;
            }
            // The first tick waits for the initial delay; timer_Tick then switches the timer to
            // the repeat interval.
            this.timer.Interval = this.GetDelay();
            this.timer.Start();

            // DownClick raises one Click at once on press, before any tick.
            if (this.DownClick)
            {
                if (this.IsEnabled())
                    this.OnClick(EventArgs.Empty);
            }
        }

        void StopTimer()
        {
            this.timer?.Stop();
        }

        void DisposeTimer()
        {
            if (this.timer != null)
            {
                this.timer.Dispose();
                this.timer = null;
            }
        }

        protected override void ProcessDispose(bool disposing)
        {
            try
            {
                // The finally block makes sure base disposal runs even if disposing the timer
                // throws.
                if (disposing)
                    this.DisposeTimer();
            }
            finally
            {
                base.ProcessDispose(disposing);
            }
        }

        void target_Disposed(object sender, System.EventArgs e)
        {
            this.Dispose();
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // The interval is re-read on every tick, so a changed Interval takes effect while the
            // button is still held.
            var interval = this.GetInterval();
            if (this.timer.Interval != interval)
                this.timer.Interval = interval;

            if (this.IsPressed)
            {
                this.OnClick(e);
            }
        }
    }
}
