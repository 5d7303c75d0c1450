using System.ComponentModel;

namespace DraveNix.Utilities.ComponentModel
{
    /// <summary>
    /// プロパティ変更通知の実装用基底クラス
    /// </summary>
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        /// <summary>
        /// プロパティ値変更通知メソッド
        /// </summary>
        protected Notifier notifier;

        /// <summary>
        /// プロパティ値変更通知イベント
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NotifyPropertyChanged()
        {
            // The lambda reads the event field on each call, so handlers subscribed after
            // construction are still seen; outside this class, the event cannot be read.
            notifier = new Notifier( this, () => PropertyChanged );
        }
    }

}
