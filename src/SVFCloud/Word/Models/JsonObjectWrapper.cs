/*
 * Holds a JSON object together with its SObject. Each assignment to JsonObject calls the
 * Invalidate hook.
 */
using Codeplex.Data;
using SVFCloud.Word.Models.SvfCloud.Core;

namespace SVFCloud.Word.Models
{
	public class JsonObjectWrapper
	{
		private object _jsonObject;
		public SObject SObject { get; set; }
		public dynamic JsonObject { get => _jsonObject; set { _jsonObject = value; Invalidate(); } }

		internal JsonObjectWrapper(SObject sobject, dynamic json, bool deepCopy = false)
		{
			SObject = sobject;
			// A deep copy round-trips through serialization, so later edits don't reach the
			// caller's object. The setter calls Invalidate before any derived constructor body
			// runs.
			JsonObject = deepCopy ? DynamicJson.Parse(DynamicJson.Serialize(json)) : json;
		}

		protected virtual void Invalidate()
		{ }
	}
}
