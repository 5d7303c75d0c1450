/*
 * Checks a tag's attribute names against a fixed table of allowed names per tag type and records
 * each unknown name as a message rather than throwing. The static constructor builds the table
 * once. FORM gets a hand-written set of names. Every other listed type takes its set from
 * ItemMethodShortcutTable for one item implementation class, and NUMBER, BOOLEAN and DATE also add
 * "format". validateAttributes reads that table, so validation can keep collecting messages across
 * many tags.
 */
using landenex.ooxlib.compat;
using landenex.validator.item.impl;
using landenex.validator.message;
using landenex.validator.tag;
using System;
using System.Collections.Generic;
using System.Linq;

namespace landenex.validator
{
	/// <summary>
	/// タグの属性のバリデーション。
	/// ユーザ定義タグ。
	/// 
	/// </summary>
	public sealed class AttrValidator
    {
		/// <summary>
		/// タグ種別毎の属性定義Key、ルール。
		///  
		/// タグ種別（Key）毎に、SETでバインドされる属性名のSetを定義する。（_HIDDEN_nameを含む）
		///  
		/// </summary>
		private static readonly LinkedHashMap<TagType, LinkedHashSet<string>> attributeKeySetMap;
		/// <summary>
		/// Insertion order is kept, so each set lists "format" before the names taken from the item
		/// class. STRING, NUMBER, BOOLEAN and DATE all draw on TextItemImpl and differ only by that
		/// extra "format" entry.
		/// </summary>
		static AttrValidator()
		{

			attributeKeySetMap = new LinkedHashMap<TagType, LinkedHashSet<string>>();

			LinkedHashSet<string> form = new LinkedHashSet<string>();
			form.Add(Def.ATTR_NAME);
			form.Add(Def.ATTR_LOCALE);
			form.Add(Def.ATTR_THOUSANDSEPARATOR);
			form.Add(Def.ATTR_DECIMALSEPARATOR);
			attributeKeySetMap.Add(TagType.FORM, form);

			LinkedHashSet<string> list = new LinkedHashSet<string>();
			list.AddRange(ItemMethodShortcutTable.getAttributeKeySet(typeof(ListItemImpl)).ToArray());
			attributeKeySetMap.Add(TagType.LIST, list);

			LinkedHashSet<string> record = new LinkedHashSet<string>();
			record.AddRange(ItemMethodShortcutTable.getAttributeKeySet(typeof(RecordItemImpl)).ToArray());
			attributeKeySetMap.Add(TagType.RECORD, record);

			LinkedHashSet<string> strings = new LinkedHashSet<string>();
			strings.AddRange(ItemMethodShortcutTable.getAttributeKeySet(typeof(TextItemImpl)).ToArray());
			attributeKeySetMap.Add(TagType.STRING, strings);

			LinkedHashSet<string> number = new LinkedHashSet<string>();
			number.Add(Def.ATTR_FORMAT);
			number.AddRange(ItemMethodShortcutTable.getAttributeKeySet(typeof(TextItemImpl)).ToArray());
			attributeKeySetMap.Add(TagType.NUMBER, number);

			LinkedHashSet<string> boolean_ = new LinkedHashSet<string>();
			boolean_.Add(Def.ATTR_FORMAT);
			boolean_.AddRange(ItemMethodShortcutTable.getAttributeKeySet(typeof(TextItemImpl)).ToArray());
			attributeKeySetMap.Add(TagType.BOOLEAN, boolean_);

			LinkedHashSet<string> date = new LinkedHashSet<string>();
			date.Add(Def.ATTR_FORMAT);
			date.AddRange(ItemMethodShortcutTable.getAttributeKeySet(typeof(TextItemImpl)).ToArray());
			attributeKeySetMap.Add(TagType.DATE, date);

			LinkedHashSet<string> image = new LinkedHashSet<string>();
			image.AddRange(ItemMethodShortcutTable.getAttributeKeySet(typeof(ImageItemImpl)).ToArray());
			attributeKeySetMap.Add(TagType.IMAGE, image);

			LinkedHashSet<string> barcode = new LinkedHashSet<string>();
			barcode.AddRange(ItemMethodShortcutTable.getAttributeKeySet(typeof(BarcodeItemImpl)).ToArray());
			attributeKeySetMap.Add(TagType.BARCODE, barcode);

		}

		/// <summary>
		/// Private so the class is used only through its static members.
		/// </summary>
		private AttrValidator()
		{
		}

		/// <summary>
		/// タグの属性をバリデーションする。</summary>
		/// <param name="tag"> タグ </param>
		/// <param name="collector"> 収集先 </param>
		public static void validateAttributes(TagObject tag, ICollection<DocxFcMsgObject> collector)
		{
			// The allowed names come from the tag's type, so the same attribute can be accepted on
			// one tag type and reported on another.
			LinkedHashSet<string> attributeKeySet = attributeKeySetMap[tag.getTagType()];
			foreach (KeyValuePair<string, string> entry in tag.getAttributesMap())
			{
				string attrKey = entry.Key;

				// Developer
				string[] keyElements = FormConverterUtil.splitKeyAtColon(attrKey);
				// splitKeyAtColon returns null when there is no colon, and only the text before
				// the first colon is compared. For example, "dev:trace" splits to {"dev","trace"}
				// and is skipped, while "devx:trace" is still checked.
				if (keyElements != null && keyElements[0].Equals(Def.PREFIX_DEV))
				{
					continue; // skip!
				} // Developer

				// Unknown names do not stop the loop, so a tag with three unknown attributes adds
				// three messages.
				if (!attributeKeySet.Contains(attrKey))
				{
					// The message carries the tag name and the offending key, and withSomething
					// attaches the tag and key with a null value.
					collector.Add(new DocxFcMsgObject("P2.UnknownAttributeKey", tag.getName(), attrKey).withSomething(tag, attrKey, null));
					continue;
				}

			}
		}
	}
}
