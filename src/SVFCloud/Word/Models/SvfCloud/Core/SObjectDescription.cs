/*
 * Data holder that describes an object by label and name, with its field and child relationship
 * arrays.
 */
namespace SVFCloud.Word.Models.SvfCloud.Core
{
    public class SObjectDescription
    {
        public string label { get; set; }
        public string name { get; set; }
        public SField[] fields { get; set; }
        public SChildRelationship[] childRelationships { get; set; }
    }
}
