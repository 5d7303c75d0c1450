/*
 * Carries a tenant identifier as one settable string property.
 */
namespace SVFCloud.Excel.Models.SvfCloud.Core
{
    /// <summary>
    /// テナントの情報を格納するオブジェクト
    /// </summary>
    public class Tenant
    {
        public string tenantId { get; set; }
    }
}
