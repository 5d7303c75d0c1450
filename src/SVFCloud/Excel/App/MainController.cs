/*
 * Connects the add-in UI to Salesforce. It owns a login service, a REST client and a filter
 * provider, and turns the org's sObject list and describe results into SObjectListItem objects
 * that pass the provider's filter. EndInit must run after MessageBoxService is set, because it
 * hands that service to the login service and subscribes to its LoggedIn event. Each login clears
 * the cached sObject list, the client and the filter provider, then loads a fresh filter. Network
 * calls block the calling thread. A failure wrapped in an AggregateException is shown in a message
 * box and becomes an OperationCanceledException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Codeplex.Data;
using Microsoft.Win32;
using NLog;
using SCRG;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Resources;
using SVFCloud.Excel.WebAPI;
using SVFCloud.Excel.WebAPI.Login;
using SVFCloud.Threading.Tasks;
using SVFCloud.UI;
using SVFCloud.Web.Salesforce.Filters;
using SVFCloud.Web.Salesforce.Filters.Providers;
using SVFCloud.Web.WebAPI;
using SVFCloud.Web.WebAPI.Login;
using SVFCloud.Windows.Forms;
using DraveNix.Utilities;

namespace SVFCloud.Excel.App
{
    public class MainController : EventDisposable, IRetrievable, ISupportInitialize
    {
        private static global::NLog.Logger logger = global::NLog.LogManager.GetCurrentClassLogger();

        public UI.IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// Asks the login service every time; the state is not cached here.
        /// </summary>
        public bool Connected => salesforceLoginService.IsLoggedin();

        /// <summary>
        /// Owned by this controller and disposed in a Disposing handler, as are the client and
        /// filter provider below.
        /// </summary>
        private ISalesforceLoginService salesforceLoginService = new SalesforceLoginService();

        private SalesforceClient salesforceClient = new SalesforceClient();

        private SalesforceDefaultFilterProvider salesforceFilterProvider = new SalesforceDefaultFilterProvider();

        /// <summary>
        /// Cached global sObject list; null means not fetched yet. It is reset to null after every
        /// login, so a new session never reuses the previous org's list.
        /// </summary>
        private IEnumerable<DynamicJson> sobjects;

        public MainController()
        {
            // Each owned member gets its own Disposing handler.
            Disposing += (sender, e) =>
            {
                salesforceLoginService.Dispose();
            };
            Disposing += (sender, e) =>
            {
                salesforceClient.Dispose();
            };
            Disposing += (sender, e) =>
            {
                salesforceFilterProvider.Dispose();
            };
        }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Call this after assigning MessageBoxService. The login service gets the value present at
        /// this moment, so a later assignment is not forwarded to it.
        /// </summary>
        public void EndInit()
        {
            salesforceLoginService.MessageBoxService = MessageBoxService;
            salesforceLoginService.LoggedIn += SalesforceService_AfterLogin;
        }

        /// <summary>
        /// When already logged in, this shows something only if showState is true. It then reports
        /// the host of the session URL, a " (Sandbox)" suffix for sandbox orgs, and the user.
        /// Otherwise it blocks until the login flow finishes.
        /// </summary>
        public void Login(IWin32Window owner, bool showState = false)
        {
            if (salesforceLoginService.IsLoggedin())
            {
                if (showState)
                {
                    SalesforceSessionContext session = salesforceLoginService.GetCurrentSession();
                    MessageBoxService.Alert(owner, string.Format(Messages.DIALOG_TEXT_ALREADY_LOGIN, string.Format("{0}{1}", new Uri(session.Url).Host, session.Sandbox ? " (Sandbox)" : ""), session.User), icon: UI.MessageBoxIconType.Information);
                }
            }
            else
            {
                salesforceLoginService.LoginAsync(owner).WaitSync();
            }
        }

        public void Logout(IWin32Window owner)
        {
            if (!salesforceLoginService.IsLoggedin())
            {
                MessageBoxService.Alert(owner, Messages.DIALOG_TEXT_ALREADY_LOGOUT, icon: UI.MessageBoxIconType.Information);
                return;
            }
            // A failed logout is only logged; the user still sees the logged-out message below.
            try
            {
                salesforceLoginService.LogoutAsync(owner).Wait();
            }
            catch (Exception e)
            {
                logger.Warn(e);
            }
            MessageBoxService.Alert(owner, Messages.DIALOG_TEXT_LOGOUT, icon: UI.MessageBoxIconType.Information);
        }

        /// <summary>
        /// Keeps each sObject from the cached list only if the filter accepts it. The whole list is
        /// passed so the filter can judge each entry against the others. Items carry only name,
        /// label and the raw JSON, not field maps.
        /// </summary>
        public List<SObjectListItem> GetSObjects(IWin32Window owner)
        {
            IEnumerable<DynamicJson> sobjects = GetSObjectsJson(owner);
            List<SObjectListItem> sobjectItems = new List<SObjectListItem>();
            ISalesforceFilter filter = GetSalesforceFilter();
            foreach (var sobject in sobjects)
            {
                if (filter.AcceptSObject(sobjects, sobject))
                {
                    sobjectItems.Add(CreateSObjectListItem(sobject));
                }
            }

            // SObjectName 昇順
            sobjectItems.Sort(new SObjectListItem.Comparer());

            return sobjectItems;
        }

        public SObjectListItem GetSObject(IWin32Window owner, string sobjectName)
        {
            IEnumerable<DynamicJson> sobjects = GetSObjectsJson(owner);
            // Matches case-insensitively, so "account" finds "Account". The item is built from the
            // list entry, so its maps stay empty unless that entry has "fields" or
            // "childRelationships" arrays.
            DynamicJson sobject = sobjects.FirstOrDefault(s => sobjectName.Equals(s.Get<string>("name"), StringComparison.OrdinalIgnoreCase));
            if (sobject == null)
            {
                return null;
            }

            return CreateFullSObjectListItem(sobjects, sobject);
        }

        /// <summary>
        /// Fetches describe JSON on every call, with no cache in this class, and builds a full item
        /// with filtered fields, references and child relationships.
        /// </summary>
        public SObjectListItem GetSObjectDescribe(IWin32Window owner, string sobjectName)
        {
            IEnumerable<DynamicJson> sobjects = GetSObjectsJson(owner);
            DynamicJson sobject = GetSObjectDescribeJson(owner, sobjectName);

            return CreateFullSObjectListItem(sobjects, sobject);
        }

        private ISalesforceFilter GetSalesforceFilter()
        {
            return salesforceFilterProvider.Provide();
        }

        private string GetBlacklistPath()
        {
            return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "list"), "blacklist.json");
        }

        /// <summary>
        /// Registry.GetValue returns its default argument when the value is missing but null when
        /// the key itself is missing, so the same default is applied again after a null result.
        /// </summary>
        private string GetBlacklistUrl()
        {
            // 検証用に参照先は レジストリーで上書きできるようにしています。
            // レジストリーが存在しないときは既定の URL を参照する想定です。
            string url = (string)Registry.GetValue(@"HKEY_CURRENT_USER\Software\DraveNix1st\SVF Cloud", "blacklist", @"https://repo.vendor.example/service/sfdc/release-rg/list/blacklist.json");
            if (url == null)
            {
                url = @"https://repo.vendor.example/service/sfdc/release-rg/list/blacklist.json";
            }

            logger.Info("blacklist = {0}", url);
            return url;
        }

        /// <summary>
        /// Only the first successful call reaches the network; the list is stored in the field for
        /// later calls. The session service is disposed after each request. The inner error of an
        /// AggregateException is shown to the user and turned into OperationCanceledException.
        /// </summary>
        private IEnumerable<DynamicJson> GetSObjectsJson(IWin32Window owner)
        {
            if (sobjects != null)
            {
                return sobjects;
            }

            try
            {
                using (ISalesforceSessionService service = salesforceLoginService.GetSessionService(owner))
                {
                    return sobjects = salesforceClient.GetSObjectsAsync(service).WaitLoop();
                }
            }
            catch (AggregateException ex)
            {
                ThrowException(owner, ex.InnerException);
                throw;
            }
        }

        private DynamicJson GetSObjectDescribeJson(IWin32Window owner, string name)
        {
            try
            {
                using (ISalesforceSessionService service = salesforceLoginService.GetSessionService(owner))
                {
                    return salesforceClient.GetSObjectDescribeAsync(service, name).WaitLoop();
                }
            }
            catch (AggregateException ex)
            {
                ThrowException(owner, ex.InnerException);
                throw;
            }
        }

        private SObjectListItem CreateSObjectListItem(DynamicJson sobject)
        {
            return new SObjectListItem(sobject.Get<string>("name"))
            {
                Label = sobject.Get<string>("label"),
                SObject = sobject,
            };
        }

        /// <summary>
        /// Fields holds accepted fields keyed by name. Accepted fields with a non-null
        /// relationshipName also go into References under that name, so a field "AccountId" with
        /// relationship "Account" appears once in each map. A repeated key keeps the last entry,
        /// and a missing array leaves its map empty.
        /// </summary>
        private SObjectListItem CreateFullSObjectListItem(IEnumerable<DynamicJson> sobjects, DynamicJson sobject)
        {
            SObjectListItem sobjectItem = CreateSObjectListItem(sobject);
            ISalesforceFilter filter = GetSalesforceFilter();

            Dictionary<string, object> fields = new Dictionary<string, object>();
            Dictionary<string, object> references = new Dictionary<string, object>();
            DynamicJson[] sfields = sobject.Get<DynamicJson[]>("fields");
            if (sfields != null)
            {
                foreach (DynamicJson sfield in sfields)
                {
                    if (filter.AcceptField(sobjects, sobject, sfield))
                    {
                        fields[sfield.Get<string>("name")] = sfield;

                        string relationshipName = sfield.Get<string>("relationshipName");
                        if (relationshipName != null)
                        {
                            references[relationshipName] = sfield;
                        }
                    }
                }
            }
            sobjectItem.Fields = fields;
            sobjectItem.References = references;

            Dictionary<string, object> childRelationships = new Dictionary<string, object>();
            DynamicJson[] schildRelationships = sobject.Get<DynamicJson[]>("childRelationships");
            if (schildRelationships != null)
            {
                foreach (DynamicJson schildRelationship in schildRelationships)
                {
                    if (filter.AcceptChildRelationship(sobjects, sobject, schildRelationship))
                    {
                        childRelationships[schildRelationship.Get<string>("relationshipName")] = schildRelationship;
                    }
                }
            }
            sobjectItem.ChildRelationships = childRelationships;

            return sobjectItem;
        }

        /// <summary>
        /// Never returns normally. It logs, shows the detail message or the generic system error
        /// when that is null, and throws OperationCanceledException, marking the failure as already
        /// reported to the user.
        /// </summary>
        private void ThrowException(object owner, Exception e)
        {
            logger.Warn(e, "Error Occurred: {0}", e.Message);
            MessageBoxService.Alert(owner, SalesforceLoginService.GetErrorDetailMessage(Messages.DIALOG_TEXT_ERR_WEBAPI_GENERAL, e) ?? Messages.DIALOG_TEXT_SYSTEM_ERROR, icon: UI.MessageBoxIconType.Information);
            throw new OperationCanceledException();
        }

        /// <summary>
        /// Runs after each login. Caches are cleared before the blacklist source is set and Provide
        /// is called, so the first filter is built for the new session.
        /// </summary>
        private void SalesforceService_AfterLogin(object sender, ThreadExceptionEventArgs e)
        {
            sobjects = null;

            salesforceClient.Clear();

            salesforceFilterProvider.Clear();
            salesforceFilterProvider.BlacklistUrl = GetBlacklistUrl();
            salesforceFilterProvider.BlacklistFile = null;
            if (salesforceFilterProvider.BlacklistUrl == null)
            {
                salesforceFilterProvider.BlacklistFile = GetBlacklistPath();
            }
            salesforceFilterProvider.Provide();
        }
    }
}
