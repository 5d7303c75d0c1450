/*
 * Data holder for a child relationship's label, name, relationship name and fetchable flag.
 */
namespace SVFCloud.Word.Models.SvfCloud.Core
{
    public class SChildRelationship
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public string RelationshipName { get; set; }
        public bool Fetchable { get; set; }
    }
}
