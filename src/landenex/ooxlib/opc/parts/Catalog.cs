using System;

namespace landenex.ooxlib.opc.parts
{
    /// <summary>
    /// Catalog of all of the Office Open XML parts that can be encountered in an Open Packaging Conventions (OPC) package.
    /// See <a href="http://msdn.microsoft.com/en-us/library/mt634850(v=office.12).aspx">Part3_SchemaDescriptions_Second Edition.docx</a>,
    /// section 1.4.1.
    /// </summary>
    public enum Catalog
    {
        /// <summary>
        /// The Office Document is the root element in the Open Packaging Conventions (OPC) package.
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument
        /// </strong>
        /// 
        /// Format Extensions: <b>.pptx</b>, <b>.potx</b>, <b>.xlsx</b>, <b>.xltx</b>, <b>.docx</b>, <b>.dotx</b>
        /// </summary>

        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument")]
        [Catalogs.ContentTypeAttribute("")]
        [Catalogs.NameAttribute("")]
        OFFICE_DOCUMENT = 0,
        /// <summary>
        /// WordprocessingML Document
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/document.xml
        /// ]]>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml")]
        [Catalogs.NameAttribute("/word/document.xml")]
        DOCUMENT = 1,
        /// <summary>
        /// Macro-Enabled WordprocessingML Document
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/document.xml
        /// ]]>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.ms-word.document.macroEnabled.main+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("")]
        [Catalogs.ContentTypeAttribute("application/vnd.ms-word.document.macroEnabled.main+xml")]
        [Catalogs.NameAttribute("/word/document.xml")]
        DOCUMENT_MACROENABLED = 2,
        /// <summary>
        /// WordprocessingML Template
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/document.xml
        /// ]]>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.template.main+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.dotx</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.template.main+xml")]
        [Catalogs.NameAttribute("/word/document.xml")]
        DOCUMENT_TEMPLATE = 3,
        /// <summary>
        /// Macro-Enabled WordprocessingML Template
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/document.xml
        /// ]]>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.ms-word.template.macroEnabledTemplate.main+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("")]
        [Catalogs.ContentTypeAttribute("application/vnd.ms-word.template.macroEnabledTemplate.main+xml")]
        [Catalogs.NameAttribute("/word/document.xml")]
        DOCUMENT_TEMPLATE_MACROENABLED = 4,
        /// <summary>
        /// Styles Definitions
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/styles.xml
        /// ]]>
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.dotx</b>, <b>.docm</b>, <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml")]
        [Catalogs.NameAttribute("/word/styles.xml")]
        DOCUMENT_STYLES = 5,
        /// <summary>
        /// Document Settings
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/settings.xml
        /// ]]>
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/settings
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.dotx</b>, <b>.docm</b>, <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/settings")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml")]
        [Catalogs.NameAttribute("/word/settings.xml")]
        DOCUMENT_SETTINGS = 6,
        /// <summary>
        /// Endnotes
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/endnotes.xml
        /// ]]>
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/endnotes
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.endnotes+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.dotx</b>, <b>.docm</b>, <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/endnotes")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.endnotes+xml")]
        [Catalogs.NameAttribute("/word/endnotes.xml")]
        DOCUMENT_ENDNOTES = 7,
        /// <summary>
        /// Document Font Table
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/fontTable.xml
        /// ]]>
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/fontTable
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.fontTable+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.dotx</b>, <b>.docm</b>, <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/fontTable")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.fontTable+xml")]
        [Catalogs.NameAttribute("/word/fontTable.xml")]
        DOCUMENT_FONTTABLE = 8,
        /// <summary>
        /// Footer
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/footer1.xml
        /// ]]>
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/footer
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.dotx</b>, <b>.docm</b>, <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/footer")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml")]
        [Catalogs.NameAttribute("/word/footer1.xml")]
        DOCUMENT_FOOTER = 9,
        /// <summary>
        /// Footnotes
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/footnotes.xml
        /// ]]>
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/footnotes
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.footnotes+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.dotx</b>, <b>.docm</b>, <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/footnotes")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.footnotes+xml")]
        [Catalogs.NameAttribute("/word/footnotes.xml")]
        DOCUMENT_FOOTNOTES = 10,
        /// <summary>
        /// Glossary Document
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/glossary/document.xml
        /// ]]>
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/glossaryDocument
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.document.glossary+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.docm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/glossaryDocument")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.document.glossary+xml")]
        [Catalogs.NameAttribute("/word/glossary/document.xml")]
        DOCUMENT_GLOSSARYDOCUMENT = 11,
        /// <summary>
        /// Header
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/header1.xml
        /// ]]>
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/header
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.header+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.dotx</b>, <b>.docm</b>, <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/header")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.header+xml")]
        [Catalogs.NameAttribute("/word/header1.xml")]
        DOCUMENT_HEADER = 12,
        /// <summary>
        /// Numbering Definitions
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/numbering.xml
        /// ]]>
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/numbering
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.dotx</b>, <b>.docm</b>, <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/numbering")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml")]
        [Catalogs.NameAttribute("/word/numbering.xml")]
        DOCUMENT_NUMBERING = 13,
        /// <summary>
        /// Web Document Settings
        /// 
        /// Name: 
        /// <![CDATA[
        /// /word/webSettings.xml
        /// ]]>
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/webSettings
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.webSettings+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.dotx</b>, <b>.docm</b>, <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/webSettings")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.webSettings+xml")]
        [Catalogs.NameAttribute("/word/webSettings.xml")]
        DOCUMENT_WEB_SETTINGS = 14,
        /// <summary>
        /// Comments
        /// 
        /// Relationship Type: 
        /// <strong>
        /// http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments
        /// </strong>
        /// 
        /// Content Type: 
        /// <![CDATA[
        /// application/vnd.openxmlformats-officedocument.wordprocessingml.comments+xml
        /// ]]>
        /// 
        /// Format Extensions: <b>.docx</b>, <b>.dotx</b>, <b>.docm</b>, <b>.dotm</b>
        /// </summary>
        [Catalogs.RelationshipTypeAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments")]
        [Catalogs.ContentTypeAttribute("application/vnd.openxmlformats-officedocument.wordprocessingml.comments+xml")]
        [Catalogs.NameAttribute("")]
        DOCUMENT_COMMENTS = 15
    }
}
