/*
 * Holds the Salesforce session and object metadata for the add-in. It logs in and out through a
 * login service, and reads object lists and describes through a client, keeping the object list
 * cached until the next login. Each LoggedIn event from the login service drops that cache, clears
 * the client, and rebuilds the filter provider, which decides which objects, fields and child
 * relationships callers receive. Web call failures are shown to the user and turned into
 * OperationCanceledException, so commands end through their cancel path. EndInit must run after
 * MessageBoxService is set, because EndInit passes that service on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Codeplex.Data;
using Microsoft.Win32;
using NLog;
using SVFCloud.Threading.Tasks;
using SVFCloud.UI;
using SVFCloud.Web.Salesforce.Filters;
using SVFCloud.Web.Salesforce.Filters.Providers;
using SVFCloud.Web.WebAPI;
using SVFCloud.Web.WebAPI.Login;
using SVFCloud.Windows.Forms;
using SVFCloud.Word.Models.Salesforce;
using SVFCloud.Word.Resources;
using SVFCloud.Word.WebAPI;
using DraveNix.Utilities;

namespace SVFCloud.Word.App
{
    public class MainController : EventDisposable, IRetrievable, ISupportInitialize
    {

        #region "Public Members"

        public IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// Not cached: the login service is queried on every read.
        /// </summary>
        public bool Connected => salesforceLoginService.IsLoggedin();
        #endregion

        #region "Constructors"
        
        public MainController() : base() {
            // Field initializers have already created the three services, so these handlers
            // dispose each of them when the controller is disposed.
            Disposing += (sender, e) => salesforceLoginService.Dispose();
            Disposing += (sender, e) => salesforceClient.Dispose();
            Disposing += (sender, e) => salesforceFilterProvider.Dispose();

        }
        #endregion

        #region "Public Methods"

        public void BeginInit() { }

        public void EndInit()
        {
            // Copies MessageBoxService once. Assigning a new one afterwards does not reach the
            // login service.
            salesforceLoginService.MessageBoxService = MessageBoxService;
            salesforceLoginService.LoggedIn += SalesforceService_AfterLogin;
        }

        /// <summary>
        /// When already logged in, it only optionally reports the current session. Otherwise it
        /// starts the login service's login with owner as the dialog parent and waits on it through
        /// WaitSync.
        /// </summary>
        public void Login(IWin32Window owner, bool showState = false)
        {
            if (salesforceLoginService.IsLoggedin())
            {
                if (showState)
                {
                    var session = salesforceLoginService.GetCurrentSession();
                    // The host comes from the session URL and is tagged for sandbox sessions. For
                    // example, a sandbox session on host h for user u fills the message with "h
                    // (Sandbox)" and u.
                    MessageBoxService.Alert(owner, String.Format(Resources.Messages.DIALOG_TEXT_ALREADY_LOGIN, $"{new Uri(session.Url).Host}{(session.Sandbox ? " (Sandbox)" : "")}", session.User), null, MessageBoxIconType.Information);
                }
                return;
            }

            salesforceLoginService.LoginAsync(owner)
                .WaitSync();
        }

        public void Logout(IWin32Window owner)
        {
            if (!salesforceLoginService.IsLoggedin())
            {
                MessageBoxService.Alert(owner, Resources.Messages.DIALOG_TEXT_ALREADY_LOGOUT, null, MessageBoxIconType.Information);
                return;
            }

            try
            {
                // Wait wraps any failure in AggregateException. That failure is only logged, and
                // the logged-out message below is shown even when logout failed.
                salesforceLoginService.LogoutAsync(owner).Wait();
            }
            catch (Exception e)
            {
                logger.Warn(e);
            }
            MessageBoxService.Alert(owner, Resources.Messages.DIALOG_TEXT_LOGOUT, null, MessageBoxIconType.Information);
        }

        /// <summary>
        /// Returns the filtered, sorted object list. The filter receives the whole list together
        /// with each object it judges.
        /// </summary>
        public List<SObjectListItem> GetSObjects(IWin32Window owner)
        {
            var sobjects = GetSObjectsJson(owner);

            var items = new List<SObjectListItem>();

            var sobjectFilter = GetSalesforceFilter();
            foreach (var sobject in sobjects)
            {
                var name = sobject.Get<string>("name");
                if (sobjectFilter.AcceptSObject(sobjects, sobject))
                {
                    var item = CreateSObjectListItem(sobject);
                    items.Add(item);
                }
            }

            // Order comes from SObjectListItem.Comparer. These items carry only name, label and
            // raw JSON, with no field or relationship maps.
            items.Sort(new SObjectListItem.Comparer());
            return items;
        }

        /// <summary>
        /// Finds an object in the cached list by name, ignoring case, and returns null when none
        /// matches. sobjectName must not be null, because Equals is called on it. The item's maps
        /// are filled only if the list entry carries "fields" or "childRelationships" arrays;
        /// otherwise they come back empty.
        /// </summary>
        public SObjectListItem GetSObject(IWin32Window owner, string sobjectName)
        {
            var sobjects = GetSObjectsJson(owner);

            // sobjectの検索する
            var sobject = sobjects.FirstOrDefault(s => sobjectName.Equals(s.Get<string>("name"), StringComparison.OrdinalIgnoreCase));
            if (sobject == null)
            {
                return null;
            }

            // ListItemに詳細情報を格納する
            return CreateFullSObjectListItem(sobjects, sobject);
        }

        /// <summary>
        /// Unlike GetSObject, this fetches a new describe for the name on every call. The cached
        /// object list is loaded only as context for the filter.
        /// </summary>
        public SObjectListItem GetSObjectDescribe(IWin32Window owner, string sobjectName)
        {
            var sobjects = GetSObjectsJson(owner);

            // sobjectのdescribeを取得する
            var sobject = GetSObjectDescribeJson(owner, sobjectName);

            // ListItemに詳細情報を格納する
            return CreateFullSObjectListItem(sobjects, sobject);
        }
        #endregion

        #region "Private Fields"

        /// <summary>
        /// Cached object list. Null means it is not loaded yet, and the login handler resets it to
        /// null.
        /// </summary>
        private IEnumerable<DynamicJson> sobjects;

        private ISalesforceLoginService salesforceLoginService = new WebAPI.Login.SalesforceLoginService();

        private SalesforceClient salesforceClient = new SalesforceClient();

        private SalesforceDefaultFilterProvider salesforceFilterProvider = new SalesforceDefaultFilterProvider();

        #endregion

        #region "Private Methods"

        private ISalesforceFilter GetSalesforceFilter()
        {
            // フィルタを作成
            // フィルタを返す
            return salesforceFilterProvider.Provide();
        }

        private string GetBlacklistPath()
        {
            // Resolves to blacklist.json in a "list" folder under the application base directory.
            return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "list"), "blacklist.json");
        }

        private string GetBlacklistUrl()
        {
            // まずレジストリから検索する
            var value = (string)Registry.GetValue(@"HKEY_CURRENT_USER\Software\DraveNix1st\SVF Cloud", "blacklist", "https://repo.reportservice.example/service/sfdc/release-rg/list/blacklist.json");
            // Registry.GetValue returns the supplied default when the value name is missing, but
            // null when the key itself is missing, so both cases end at the built-in address.
            if (value == null)
            {
                // 決められたURLにする
                value = "https://repo.reportservice.example/service/sfdc/release-rg/list/blacklist.json";
            }
            logger.Info("blacklist = {0}", value);
            return value;
        }

        private IEnumerable<DynamicJson> GetSObjectsJson(IWin32Window owner)
        {
            // Once loaded, the list is reused for every later call until a login clears it,
            // whatever owner is passed.
            if (sobjects != null)
            {
                return sobjects;
            }

            try
            {
                using (var session = salesforceLoginService.GetSessionService(owner))
                {
                    // The session service lives only for this request. The cache is assigned only
                    // when the call returns a result.
                    return sobjects = salesforceClient.GetSObjectsAsync(session)
                        .WaitLoop();
                }
            }
            catch (AggregateException e)
            {
                // ThrowException shows the inner error and throws OperationCanceledException, so
                // callers see a cancellation instead of the AggregateException.
                ThrowException(owner, e.InnerException);
                throw;
            }
        }

        private DynamicJson GetSObjectDescribeJson(IWin32Window owner, string name)
        {
            try
            {
                using (var session = salesforceLoginService.GetSessionService(owner))
                {
                    // Describes are not cached: each call opens a new session service and sends a
                    // new request.
                    return salesforceClient.GetSObjectDescribeAsync(session, name)
                        .WaitLoop();
                }
            }
            catch (AggregateException e)
            {
                ThrowException(owner, e.InnerException);
                throw;
            }
        }

        private SObjectListItem CreateSObjectListItem(DynamicJson sobject)
        {
            // アイテム作成
            return new SObjectListItem(sobject.Get<string>("name"))
            {
                Label = sobject.Get<string>("label"),
                SObject = sobject,

            };
        }

        /// <summary>
        /// Builds the list item plus filtered field, reference and child relationship maps. A
        /// missing array in the JSON leaves the matching map empty.
        /// </summary>
        private SObjectListItem CreateFullSObjectListItem(IEnumerable<DynamicJson> sobjects, DynamicJson sobject)
        {
            // アイテム作成
            var item = CreateSObjectListItem(sobject);

            var sobjectFilter = GetSalesforceFilter();

            // 項目解析
            var fields = new Dictionary<string, object>();
            var references = new Dictionary<string, object>();
            var entries = sobject.Get<DynamicJson[]>("fields");
            if (entries != null)
            {
                foreach (var field in entries)
                {
                    if (sobjectFilter.AcceptField(sobjects, sobject, field))
                    {
                        // Keys are field names, so a later duplicate name replaces an earlier one.
                        fields[field.Get<string>("name")] = field;
                        var relationName = field.Get<string>("relationshipName");
                        if (relationName != null)
                        {
                            // Only fields with a relationshipName also go into references, keyed
                            // by that name. For example, a field named AccountId with
                            // relationshipName Account is stored as fields["AccountId"] and
                            // references["Account"].
                            references[relationName] = field;
                        }
                    }
                }
            }
            item.Fields = fields;
            item.References = references;

            // リレーション解析
            var childRelationships = new Dictionary<string, object>();
            entries = sobject.Get<DynamicJson[]>("childRelationships");
            if (entries != null)
            {
                foreach (var relation in entries)
                {
                    if (sobjectFilter.AcceptChildRelationship(sobjects, sobject, relation))
                    {
                        // Child relationships are keyed by relationshipName. The filter decides
                        // each one using the full list and the parent object.
                        childRelationships[relation.Get<string>("relationshipName")] = relation;
                    }
                }
            }
            item.ChildRelationships = childRelationships;

            // アイテムを返す
            return item;
        }

        /// <summary>
        /// Never returns normally: it logs the error, shows the most detailed message available,
        /// then throws OperationCanceledException.
        /// </summary>
        private void ThrowException(object owner, Exception e)
        {
            logger.Warn(e, "Error Occurred: {0}", e.Message);
            // Falls back to the generic system error text when no detailed message is produced.
            var detail = WebAPI.Login.SalesforceLoginService.GetErrorDetailMessage(Resources.Messages.DIALOG_TEXT_ERR_WEBAPI_GENERAL, e) ?? Resources.Messages.DIALOG_TEXT_SYSTEM_ERROR;
            MessageBoxService.Alert(owner, detail, null, MessageBoxIconType.Information);
            throw new OperationCanceledException();
        }
        #endregion

        #region "Event Handlers"

        /// <summary>
        /// Runs on each LoggedIn event so that metadata from an earlier session is not reused. The
        /// object cache and client cache are dropped, and the filter provider is cleared and
        /// rebuilt.
        /// </summary>
        private void SalesforceService_AfterLogin(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // キャッシュをクリアする
            sobjects = null;

            // クライアントのキャッシュをクリアする
            salesforceClient.Clear();
            salesforceFilterProvider.Clear();
            // The URL comes from the registry or from the built-in default. The local file path is
            // set only when the provider's BlacklistUrl reads back null.
            salesforceFilterProvider.BlacklistUrl = GetBlacklistUrl();
            salesforceFilterProvider.BlacklistFile = null;
            if (salesforceFilterProvider.BlacklistUrl == null)
            {
                // 外部プログラムのListフォルダを参照する
                salesforceFilterProvider.BlacklistFile = GetBlacklistPath();
            }
            
            // フィルタプロバイダを作成する
            salesforceFilterProvider.Provide();
        }
        #endregion

        #region "Private Fields"

        /// <summary>
        /// Shared NLog logger for web call warnings and the chosen blacklist address.
        /// </summary>
        static Logger logger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
