/*
 * Data holder that carries only a tenant identifier string.
 */
namespace SVFCloud.Word.Models.SvfCloud.Core
{
    public class Tenant
    {
        public string tenantId { get; set; }
    }
}
