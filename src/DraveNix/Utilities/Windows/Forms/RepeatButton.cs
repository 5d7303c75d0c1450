/*
 * A WinForms button that keeps raising Click while the left mouse button or the Space key is held
 * down on it. The constructor hands the button to a RepeatControlHelper, which listens to the
 * button's input events and runs the repeat timer. The helper's Click, MouseLeftDown and
 * MouseLeftUp are re-raised here as the button's own events. Delay, Interval and DownClick only
 * forward to the helper, which keeps their values.
 */
using System.ComponentModel;
using SWF = System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
    [DesignerCategory("Code")]
    public class RepeatButton : SWF.Button
    {
        RepeatControlHelper helper;

        public RepeatButton()
        {
            this.helper = new RepeatControlHelper(this);
            // Helper clicks go to OnClickBase, not OnClick, so they reach base.OnClick even when
            // DownClick is set.
            this.helper.Click += (sender, e) => this.OnClickBase(e);
            this.helper.MouseLeftDown += (sender, e) => this.OnMouseLeftDown(e);
            this.helper.MouseLeftUp += (sender, e) => this.OnMouseLeftUp(e);
        }

        [MouseWinFormsCategory]
        [Description("マウスの左ボタンを押したときのイベントハンドラ")]
        public event SWF.MouseEventHandler MouseLeftDown;

        [MouseWinFormsCategory]
        [Description("マウスの左ボタンを離したときのイベントハンドラ")]
        public event SWF.MouseEventHandler MouseLeftUp;

        [BehaviorWinFormsCategory]
        [Description("押しっぱなしにした時、最初のイベントが発行されるまでの時間(ms)\n負数にした場合、キーボード設定のデフォルト値が使用される。")]
        [DefaultValue(-1)]
        public int Delay
        {
            get { return this.helper.Delay; }
            set { this.helper.Delay = value; }
        }

        [BehaviorWinFormsCategory]
        [Description("押しっぱなしにしているとき、イベントが発行される間隔(ms)\n負数にした場合、キーボード設定のデフォルト値が使用される。")]
        [DefaultValue(-1)]
        public int Interval
        {
            get { return this.helper.Interval; }
            set { this.helper.Interval = value; }
        }

        [BehaviorWinFormsCategory]
        [Description("KeyDown, MouseDown したときにクリックしたことにするかどうか？")]
        [DefaultValue(false)]
        public bool DownClick
        {
            get { return this.helper.DownClick; }
            set { this.helper.DownClick = value; }
        }

        protected override void OnClick(System.EventArgs e)
        {
            // With DownClick the helper has already raised Click on press, so the button's own
            // click on release is dropped to avoid a second one.
            if (this.helper.DownClick)
                return;

            this.OnClickBase(e);
        }

        protected virtual void OnClickBase(System.EventArgs e)
        {
            base.OnClick(e);
        }

        protected virtual void OnMouseLeftDown(SWF.MouseEventArgs e)
        {
            this.MouseLeftDown?.Invoke(this, e);
        }

        protected virtual void OnMouseLeftUp(SWF.MouseEventArgs e)
        {
            this.MouseLeftUp?.Invoke(this, e);
        }
    }
}
