using Codeplex.Data;
using SVFCloud.Word.Models.SvfCloud.Core;

namespace SVFCloud.Word.Models.SvfCloud
{
	/// <summary>
	/// Wraps one form entry of a button's JSON.
	/// </summary>
	public class Form : JsonObjectWrapper
	{
		internal Form(SObject sobject, DynamicJson json) : base(sobject, json, false)
		{
		}
	}
}
