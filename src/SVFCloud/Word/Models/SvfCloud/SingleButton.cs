/*
 * Wraps a dynamic JSON button definition bound to an SObject. CreateSingleButton parses a fresh
 * copy of the EMPTY_BUTTON template, fills appId and label from the object, and passes both to the
 * JsonObjectWrapper base. Forms wraps the JSON forms array as new Form objects on each read, and a
 * write appends to it. Invalidate removes any mergedSObject key.
 */
using System.Collections.Generic;
using Codeplex.Data;
using SVFCloud.Word.Models.SvfCloud.Core;

namespace SVFCloud.Word.Models.SvfCloud
{
	public class SingleButton : JsonObjectWrapper
	{
		public static SingleButton CreateSingleButton(SObject sobject)
		{
			// Parsing the template on every call gives each button its own JSON, so editing one
			// button leaves the others alone.
			var json = DynamicJson.Parse(EMPTY_BUTTON);

			json.appId = sobject.name;
			json.label = sobject.label;

			return new SingleButton(sobject, json);
		}
		private const string EMPTY_BUTTON = @"{""id"":null,""appId"":null,""label"":null,""type"":""SINGLE"",""engineType"":""RG"",""uniqueName"":null,""kintoneFormButton"":null,""enabled"":true,""srcRelations"":[],""dstRelations"":[],""groupButtonId"":null,""childButtons"":[],""forms"":[],""outputConfigField"":{""actions"":[""PDF_ATTACHMENT"",""PDF_ZIP"",""PDF"",""EXCEL"",""DIRECT_PRINT"",""E_MAIL""],""config"":{""fileNameExpression"":[{""type"":""ID"",""value"":null}],""childFileNameExpression"":[{""type"":""ID"",""value"":null}],""postOutput"":{""targetField"":null,""valueExpression"":[{""type"":""BOOLEAN"",""value"":""false""}]},""outputForbiddenField"":null,""passwordConfig"":{""usePassword"":false,""passwordType"":""STRING"",""policy"":{""minLength"":8},""password"":"""",""useIndividualPassword"":false},""pdfPermConfig"":{""enabled"":false,""passwordType"":""STRING"",""password"":"""",""copy"":false,""modify"":""none"",""print"":""none""},""emailConfig"":{""bcc"":[],""cc"":[],""saveAsActivity"":false,""sender"":{""type"":""SENDER""},""template"":{""pdfTemplateId"":null,""passwordTemplateId"":null},""to"":[],""passwordType"":""NONE""}}},""lastUpdated"":null}";
		/// <summary>
		/// Id
		/// </summary>
		public string Id
		{
			get
			{
				// The setter is empty, so Id always comes from the JSON.
				return JsonObject?.id(null);
			}
			private set
			{
			}
		}
		internal SingleButton(SObject sobject, DynamicJson json) : base(sobject, json, false)
		{
		}
		/// <summary>
		/// Forms一覧を取得、代入時はFormのListを挿入します
		/// </summary>
		public List<Form> Forms
		{
			get
			{
				var forms = JsonObject.forms;
				var result = new List<Form>();

				((List<object>)forms).ForEach(x => result.Add(new Form(SObject, (dynamic)x)));

				return result;
			}
			set
			{
				List<object> forms = JsonObject.forms;

				// Appends rather than replaces: forms already in the JSON stay, and the combined
				// array is stored back.
				value.ForEach(x => { forms.Add(x.JsonObject); });

				JsonObject.forms = forms.ToArray();
			}
		}

		protected override void Invalidate()
		{
			if (JsonObject.mergedSObject(null) != null)
			{
				JsonObject.Delete("mergedSObject");
			}
		}
	}
}
