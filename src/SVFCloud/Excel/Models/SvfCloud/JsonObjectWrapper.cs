/*
 * Pairs a dynamic JSON object with the SObject it describes. Every assignment to JsonObject,
 * including the one in the constructor, calls Invalidate so that subclasses can react to the new
 * content.
 */
namespace SVFCloud.Excel.Models.SvfCloud
{
    using Core;
    using Codeplex.Data;

    internal class JsonObjectWrapper
    {
        private object _jsonObject;

        public SObject SObject
        {
            get;
            set;
        }

        public dynamic JsonObject
        {
            get
            {
                return _jsonObject;
            }

            internal set
            {
                _jsonObject = value;
                // Because the constructor assigns through this setter, an override of Invalidate
                // runs before the derived constructor's body.
                Invalidate();
            }
        }

        internal JsonObjectWrapper(SObject sobject, object json, bool deepCopy = false)
        {
            SObject = sobject;
            // With deepCopy, a serialize-and-parse round trip yields a separate DynamicJson, so
            // later edits leave the caller's object untouched.
            JsonObject = (deepCopy) ? DynamicJson.Parse(DynamicJson.Serialize(json)) : json;
        }

        /// <summary>
        /// フィールド更新時にコールされるメソッド
        /// </summary>
        protected virtual void Invalidate()
        {
        }
    }
}
