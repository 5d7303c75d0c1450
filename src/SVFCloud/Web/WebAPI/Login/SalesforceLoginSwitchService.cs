/*
 * Lets a subclass choose which ISalesforceLoginService the adapter hosts, based on the subclass's
 * pending login type. LoginAsync re-checks the pending type before every login and replaces the
 * host only when the type has changed. GetSessionService creates a host only if none exists yet.
 * The loginType field records the type of the current host, and GetLoginType reads it back.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

using NLog;

using SVFCloud.UI;
using SVFCloud.Windows.Forms.Properties;

namespace SVFCloud.Web.WebAPI.Login
{
    /// <summary>
    /// 保留中のログイン種別に応じて、提供者となる ISalesforceLoginService を切り替える SalesforceLoginServiceAdapter の基底クラス。
    /// </summary>
    public abstract class SalesforceLoginSwitchService : SalesforceLoginServiceAdapter
    {
        /// <summary>
        /// This holds the type of the host set most recently. It keeps the enum's default value
        /// until the first switch.
        /// </summary>
        private SalesforceLoginType loginType;

        protected abstract SalesforceLoginType GetPendingLoginType();
        protected abstract ISalesforceLoginService CreateService(SalesforceLoginType loginType);

        /// <summary>
        /// SalesforceSessionService を取得します。
        /// </summary>
        public override ISalesforceSessionService GetSessionService(object owner)
        {
            // An existing host is left in place here, so a session lookup never switches away from
            // the current service.
            if (GetHost() == null)
            {
                SwitchHost();
            }
            return base.GetSessionService(owner);
        }

        /// <inheritdoc/>
        public override Task<SalesforceSessionContext> LoginAsync(object owner, CancellationToken? token = null)
        {
            // Switching before each login lets a changed pending type take effect on the next
            // login.
            SwitchHost();
            return base.LoginAsync(owner, token);
        }

        public SalesforceLoginType GetLoginType()
        {
            return loginType;
        }

        private void SwitchHost()
        {
            var switchLoginType = GetSwitchLoginType();
            if (switchLoginType == null)
            {
                return;
            }
            // The service is created before the field and host are updated. If CreateService
            // throws, both keep their previous values.
            ISalesforceLoginService service = CreateService(switchLoginType.Value);
            this.loginType = switchLoginType.Value;
            SetHost(service);
        }

        /// <summary>
        /// Null means "keep the current host". For example, with a host created for type A, a
        /// pending A returns null and nothing new is created. A pending B returns B and triggers a
        /// new service.
        /// </summary>
        private SalesforceLoginType? GetSwitchLoginType()
        {
            var loginType = GetPendingLoginType();
            if (GetHost() == null)
            {
                return loginType;
            }
            else if (this.loginType == loginType)
            {
                return null;
            }
            else
            {
                return loginType;
            }
        }
    }
}
