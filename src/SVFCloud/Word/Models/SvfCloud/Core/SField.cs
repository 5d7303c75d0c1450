/*
 * Data holder for a field's label, name and type strings.
 */
namespace SVFCloud.Word.Models.SvfCloud.Core
{
    public class SField
    {
        public string label { get; set; }
        public string name { get; set; }
        public string type { get; set; }
    }
}
