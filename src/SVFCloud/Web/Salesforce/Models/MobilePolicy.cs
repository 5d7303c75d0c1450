/*
 * Holds a mobile policy's screen-lock and PIN-length values as ints bound to the snake_case keys
 * "screen_lock" and "pin_length", with writes routed through notifier.Set.
 */
using System.Runtime.Serialization;

namespace SVFCloud.Web.Salesforce.Models
{
    /// <summary>
    /// モバイルポリシー情報
    /// </summary>
    public class MobilePolicy : SalesforceItem
    {
        #region プロパティ

        /// <summary>
        /// スクリーンロックの時間制限
        /// </summary>
        [DataMember(Name = "screen_lock")]
        public int ScreenLock
        {
            get { return screenLock; }
            // Both values are 0 until set, and the code attaches no unit or range to them.
            set { notifier.Set(ref screenLock, value); }
        }

        /// <summary>
        /// PINロックの桁数
        /// </summary>
        [DataMember(Name = "pin_length")]
        public int PinLength
        {
            get { return pinLength; }
            set { notifier.Set(ref pinLength, value); }
        }

        #endregion


        #region フィールド

        /// <summary>
        /// スクリーンロックの時間制限
        /// </summary>
        private int screenLock;

        /// <summary>
        /// PINロックの桁数
        /// </summary>
        private int pinLength;

        #endregion
    }
}
