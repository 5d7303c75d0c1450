/*
 * Creates and edits a form record held as dynamic JSON. CreateForm fills a fixed template with an
 * SObject's name, its JSON, a path and an order. FormFields converts the nested
 * formFields.sobject.fields list to and from FormField wrappers that share the form's SObject.
 */
using SVFCloud.Excel.Models.SvfCloud.Core;
using System.Collections.Generic;
using Codeplex.Data;

namespace SVFCloud.Excel.Models.SvfCloud
{
	internal class Form : JsonObjectWrapper
	{
		private const string EMPTY_FORM = "{\"id\":null,\"formButtonId\":null,\"fields\":[],\"formFields\":{\"id\":null,\"appId\":\"Account\",\"label\":\"\",\"sobject\":{\"name\":null,\"label\":null,\"fields\":[],\"childRelationships\":[]},\"srcRelations\":[],\"dstRelations\":[],\"lastUpdated\":null},\"path\":null,\"order\":1}";

		public static Form CreateForm(SObject sobject, string path, int order)
		{
			// The template is parsed again on every call, so each new form gets its own JSON
			// object and edits to one form never reach another.
			var newForm = DynamicJson.Parse(EMPTY_FORM);
			newForm.formFields.appId = sobject.name;
			newForm.formFields.sobject = sobject.ToJson();
			newForm.path = path;
			newForm.order = order;

			return new Form(sobject, newForm);
		}

		internal Form(SObject sobject, DynamicJson json) : base(sobject, json, false)
		{
		}

		public List<FormField> FormFields
		{
			get
			{
				List<object> fields = JsonObject.formFields.sobject.fields;
				var formFields = new List<FormField>();
				// A new list is built on each read, so adding to or removing from it leaves the
				// JSON unchanged; assign the list back through the setter to store changes.
				fields.ForEach(x => formFields.Add(new FormField(SObject, (DynamicJson)x)));

				return formFields;
			}
			set
			{
				// The entries from value replace the fields already present.
				var formFields = new List<object>();
				value.ForEach(x => formFields.Add(x.JsonObject));
				JsonObject.formFields.sobject.fields = formFields;
			}
		}
	}
}
