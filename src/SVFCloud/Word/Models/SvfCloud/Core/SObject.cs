/*
 * Holds an object's label, name and queryable flag. ToJson builds an anonymous object with the
 * label and name and empty childRelationships and fields arrays, leaving out queryable.
 */
using Codeplex.Data;

namespace SVFCloud.Word.Models.SvfCloud.Core
{
	public class SObject
	{
		public string label { get; set; }
		public string name { get; set; }
		public bool queryable { get; set; }
		public object ToJson()
		{
			return new
			{
				label = label,
				name = name,
				childRelationships = new object[0],
				fields = new object[0]
			};
		}
	}
}
