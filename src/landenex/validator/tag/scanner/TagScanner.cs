/*
 * Builds a tag tree from the structured fields of a Word document and reports most problems as
 * messages in the collector. scan visits the fields in document order and turns each one into a
 * closed TagObject through toTagObject and toTagType. It then places the tag under the root or
 * under the record of the list that is currently open. A field that fails a check is reported and
 * skipped, so the returned tree holds only accepted tags.
 */
using System.Collections.Generic;
using landenex.ooxlib.compat;
using landenex.ooxlib.structures.wml;
using landenex.validator.message;
using landenex.validator.util;
using landenex.validator.wrapper;
using landenex.validator.wrapper.exception.parse_error;

namespace landenex.validator.tag.scanner
{
    using Attrs = LinkedHashMap<string, string>;
    using SMFieldList = List<SMField>;
    using TagObjectList = List<TagObject>;

    public sealed class TagScanner
    {
        private DocxFormConvertParam convertParam;

        public TagScanner(DocxFormConvertParam convertParam)
        {
            this.convertParam = convertParam;
        }

        public TagObject scan(WDoc doc, ICollection<DocxFcMsgObject> collector)
        {
            // Starts from a placeholder form root; the first FORM field later replaces it and
            // takes over any children gathered so far.
            TagObject root = TagObject.createFormTagInstance();
            SMFieldList smFields = doc.getSMFields();
            int recordCount = 0;
            // recordParent and currentListDef describe the open list: fields whose related ListDef
            // is the same one go into recordParent. recordCount counts the lists that were
            // accepted.
            TagObject recordParent = null;
            ListDef currentListDef = null;
            bool containerSet = false;
            foreach (SMField smField in smFields)
            {
                if (smField.isBadNested())
                {
                    collector.Add(new DocxFcMsgObject("P1.InvalidTagDesign").withSomething(smField));
                }
                else if (smField.isParagraphSplitted())
                {
                    collector.Add(new DocxFcMsgObject("P1.ParagraphSplitted").withSomething(smField));
                }
                else
                {
                    TagObject newTagObj;
                    // Each parse exception below maps to its own message key and skips the field.
                    // Any other AbstractParseErrorException is treated as impossible and raised as
                    // AssertionError.
                    try
                    {
                        newTagObj = toTagObject(smField);
                    }
                    catch (AttributeKeyFoundTwiceException ex)
                    {
                        collector.Add(new DocxFcMsgObject("P1.AttributeKeyFoundTwice", ex.getAttrKey()).withSomething(smField));
                        continue;
                    }
                    catch (AttrSyntaxErrorException ex)
                    {
                        collector.Add(new DocxFcMsgObject("P1.AttrSyntaxError", ex.getContents(), ex.getErrorPos()).withSomething(smField));
                        continue;
                    }
                    catch (IllegalTypeException ex)
                    {
                        collector.Add(new DocxFcMsgObject("P1.IllegalType", ex.getTypeStr()).withSomething(smField));
                        continue;
                    }
                    catch (NameEmptyException)
                    {
                        collector.Add(new DocxFcMsgObject("P1.NameEmpty").withSomething(smField));
                        continue;
                    }
                    catch (OverArgumentSupplyException)
                    {
                        collector.Add(new DocxFcMsgObject("P1.OverArgumentSupply").withSomething(smField));
                        continue;
                    }
                    catch (AbstractParseErrorException ex)
                    {
                        throw new AssertionError(ex.ToString());
                    }
                    ListDef listDef = smField.getRelatedListDef();
                    if (newTagObj.getTagType() == TagType.FORM)
                    {
                        // Only the first FORM field becomes the root; later FORM fields are
                        // dropped without a message.
                        if (!containerSet)
                        {
                            containerSet = true;
                            foreach (TagObject child in root.getChildren())
                            {
                                newTagObj.addChild(child);
                            }
                            root = newTagObj;
                        }
                    }
                    else if (newTagObj.getTagType() == TagType.LIST)
                    {
                        // A list start is rejected if its field has an MC_ALTERNATECONTENT
                        // ancestor, has no related list definition, or its table row has vertical
                        // merging. The checks run in that order, and only the first failure is
                        // reported.
                        if (WDomUtil.findInAncestors(((FieldDefinition)smField.getWordField()).target(),
                                WDomUtil.MC_ALTERNATECONTENT) != null)
                        {
                            collector.Add(new DocxFcMsgObject("P1.InvalidTagDesign")
                                    .withSomething(newTagObj, null, null));
                        }
                        else if (listDef == null)
                        {
                            collector.Add(new DocxFcMsgObject("P1.InvalidListStartDesign")
                                    .withSomething(newTagObj, null, null));
                        }
                        else if (WDomUtil.isVerticalMerginExistInTr(listDef.getTr()))
                        {
                            collector.Add(new DocxFcMsgObject("P1.IllegalMergedCells")
                                    .withSomething(newTagObj, null, null));
                        }
                        else
                        {
                            TagObject record = createRecordTag("SVFCloud_Record_1");
                            newTagObj.addChild(record);
                            root.addChild(newTagObj);
                            recordParent = record;
                            currentListDef = listDef;
                            recordCount++;
                        }
                    }
                    else
                    {
                        // A field outside the open list goes straight under the root.
                        // currentListDef takes this field's ListDef, but recordParent is now null,
                        // so later fields keep going under the root until another list is
                        // accepted.
                        if (recordParent != null && currentListDef == listDef)
                        {
                            recordParent.addChild(newTagObj);
                        }
                        else
                        {
                            root.addChild(newTagObj);
                            recordParent = null;
                            currentListDef = smField.getRelatedListDef();
                        }
                    }
                }
            }
            // The tree keeps every accepted list; having two or more only adds this message.
            if (recordCount >= 2)
            {
                collector.Add(new DocxFcMsgObject("P1.MultipleContainersAreNotSupported"));
            }
            return root;
        }

        /// <summary>
        /// The over-supply check runs before parsing, and SMData.parse raises the other exceptions
        /// caught in scan. Attributes are copied into an ordered map, and the tag is closed right
        /// after it is created.
        /// </summary>
        private static TagObject toTagObject(SMField smField)
        {
            if (smField.isOverArgumentSupply())
            {
                throw new OverArgumentSupplyException();
            }
            SMData smData = SMData.parse(smField.getSMDataString());
            TagType tagType = toTagType(smData.getType());
            Attrs attrs = new Attrs();
            attrs.AddRange(smData.getAttrMap());
            TagObject tagObj = TagObject.createOpenInstance(tagType, attrs, smField);
            tagObj.close();
            return tagObj;
        }

        /// <summary>
        /// TEXT maps to STRING, and the other types keep their names. A null or unlisted type
        /// raises AssertionError.
        /// </summary>
        private static TagType toTagType(SMFieldType? type)
        {
            if (type == SMFieldType.FORM)
            {
                return TagType.FORM;
            }
            if (type == SMFieldType.LIST_START)
            {
                return TagType.LIST;
            }
            if (type == SMFieldType.TEXT)
            {
                return TagType.STRING;
            }
            if (type == SMFieldType.NUMBER)
            {
                return TagType.NUMBER;
            }
            if (type == SMFieldType.BOOLEAN)
            {
                return TagType.BOOLEAN;
            }
            if (type == SMFieldType.DATE)
            {
                return TagType.DATE;
            }
            if (type == SMFieldType.IMAGE)
            {
                return TagType.IMAGE;
            }
            if (type == SMFieldType.BARCODE)
            {
                return TagType.BARCODE;
            }
            throw new AssertionError(type.ToString());
        }

        /// <summary>
        /// Records have no source field (null) and carry their name in the _HIDDEN_name attribute;
        /// scan passes the same name for every list.
        /// </summary>
        private static TagObject createRecordTag(string name)
        {
            Attrs attrs = new Attrs();
            attrs.Add("_HIDDEN_name", name);
            TagObject tag = TagObject.createOpenInstance(TagType.RECORD, attrs, null);
            tag.close(true);
            tag.setAutoGenerated(true);
            return tag;
        }
    }
}
