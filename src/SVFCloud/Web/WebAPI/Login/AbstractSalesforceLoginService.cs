using System.Threading;
using System.Threading.Tasks;

using NLog;
using SVFCloud.UI;
using SVFCloud.Web;
using DraveNix.Utilities;

namespace SVFCloud.Web.WebAPI.Login
{
    /// <summary>
    /// ログインクラスの拡張性を残すための抽象クラスです。
    /// </summary>
    public abstract class AbstractSalesforceLoginService : EventDisposable, ISalesforceLoginService
    {
        /// <summary>
        /// ロギング用クラスです。
        /// </summary>
        protected readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// コンストラクターです。
        /// </summary>
        protected AbstractSalesforceLoginService()
        {
            // Subscribers are dropped after dispose so the disposed service keeps no handlers
            // alive.
            Disposed += (sender, e) =>
            {
                LoggedIn = null;
            };
        }

        #region ISalesforceLogin
        /// <summary>
        /// <see cref="MessageBoxService"/>をこのクラスでは利用しません。
        /// </summary>
        public virtual IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// Salesforceのセッションを取得します。
        /// </summary>
        public abstract SalesforceSessionContext GetCurrentSession();

        /// <summary>
        /// Salesforceのセッションを更新するインスタンスを取得します。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <returns>Salesforceのセッションを更新するインスタンスを戻します。</returns>
        public abstract ISalesforceSessionService GetSessionService(object owner);

        /// <summary>
        /// Salesforceにログイン済みであるかを取得します。
        /// </summary>
        /// <returns>ログイン済みない場合は、 false を返却します。</returns>
        public abstract bool IsLoggedin();

        /// <summary>
        /// Salesforceにログインします。
        /// </summary>
        /// <remarks>戻り値が null の場合、キャンセルを戻します。</remarks>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        /// <returns>セッションの情報を返却します。</returns>
        public abstract Task<SalesforceSessionContext> LoginAsync(object owner, CancellationToken? token = null);

        /// <summary>
        /// Salesforceからのログアウトします。
        /// </summary>
        /// <param name="owner">呼び出し者(非同期UI処理でのオーナー指定用)を指定します。</param>
        /// <param name="token">非同期処理用のキャンセルトークンを指定します。</param>
        public abstract Task LogoutAsync(object owner, CancellationToken? token = null);

        /// <summary>
        /// <see cref="LoggedIn"/> イベントを発生させます。
        /// </summary>
        /// <param name="e">イベント用の引数を指定します。</param>
        protected virtual void OnLoggedIn(ThreadExceptionEventArgs e)
        {
            // The event is raised on the calling thread; handlers doing UI work must marshal to
            // the UI thread themselves.
            LoggedIn?.Invoke(this, e);
        }

        /// <summary>
        /// Salesforceにログインが成功すると発生するイベントです。
        /// </summary>
        /// <remarks>
        /// 非同期のログイン処理を実行した場合、awaitで待っているスレッドとUIスレッドは、
        /// 異なる場合があり、awaitで待っているスレッドでUI処理のDoEventsなどを実行すると、
        /// アプリケーションが終了してしまう可能性があります。
        /// そのため、通知を受けたスレッドがUIスレッドではない場合は、
        /// メッセージを送信してから処理を戻す必要があります。
        /// (C#の非同期中では、UI処理を受け付けるスレッドは、
        /// UIスレッドで、非UIスレッドでUI処理をするのは NG という認識。)
        /// このため、例外を含んだ場合は、ThreadExceptionEventArgs内に例外が格納されます。
        /// </remarks>
        public event ThreadExceptionEventHandler LoggedIn;
        #endregion
    }
}
