/*
 * Maps each Office Open XML namespace to its URI string and a short XML prefix, with the two
 * values attached to every member as a ValueAttribute and a PrefixAttribute from Namespaces. None
 * of the members set an explicit number, so each takes its position in declaration order starting
 * at zero. Inserting or reordering members therefore shifts the numeric value of every later
 * member, including UNKNOWN. Prefixes are not unique across members: COT and CT both carry "ct",
 * so a lookup from prefix to member cannot assume a single match, while the URI strings differ
 * between members.
 */
namespace landenex.ooxlib.jaxb
{
    /// <summary>
    /// The OOXML namespaces defined in 
    /// <a href="http://msdn.microsoft.com/en-us/library/mt634850(v=office.12).aspx">Part3_SchemaDescriptions_Second Edition.docx</a>,
    /// section 9.1.3.
    /// </summary>
    public enum Namespace
    {
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/package/2006/content-types</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/package/2006/content-types")]
        [Namespaces.PrefixAttribute("ct")]
        COT,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/package/2006/relationships</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/package/2006/relationships")]
        [Namespaces.PrefixAttribute("rel")]
        REL,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/2006/xmlPackage</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/2006/xmlPackage")]
        [Namespaces.PrefixAttribute("pkg")]
        PKG,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/aml/2001/core</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/aml/2001/core")]
        [Namespaces.PrefixAttribute("aml")]
        AML,
        /// <summary>
        /// Namespace string: <code>http://www.w3.org/2001/XMLSchema-instance</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://www.w3.org/2001/XMLSchema-instance")]
        [Namespaces.PrefixAttribute("xsi")]
        XSI,
        /// <summary>
        /// Namespace string: <code>http://www.w3.org/XML/1998/namespace</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://www.w3.org/XML/1998/namespace")]
        [Namespaces.PrefixAttribute("xml")]
        XML,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/package/2006/metadata/core-properties</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/package/2006/metadata/core-properties")]
        [Namespaces.PrefixAttribute("cp")]
        CP,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/officeDocument/2006/extended-properties</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/officeDocument/2006/extended-properties")]
        [Namespaces.PrefixAttribute("ap")]
        AP,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/officeDocument/2006/custom-properties</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/officeDocument/2006/custom-properties")]
        [Namespaces.PrefixAttribute("op")]
        OP,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes")]
        [Namespaces.PrefixAttribute("vt")]
        VT,
        /// <summary>
        /// Namespace string: <code>http://purl.org/dc/elements/1.1/</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://purl.org/dc/elements/1.1/")]
        [Namespaces.PrefixAttribute("dc")]
        DC,
        /// <summary>
        /// Namespace string: <code>http://purl.org/dc/terms/</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://purl.org/dc/terms/")]
        [Namespaces.PrefixAttribute("dcterms")]
        DCTERMS,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/officeDocument/2006/characteristics</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/officeDocument/2006/characteristics")]
        [Namespaces.PrefixAttribute("ac")]
        AC,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/officeDocument/2006/bibliography</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/officeDocument/2006/bibliography")]
        [Namespaces.PrefixAttribute("b")]
        B,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/drawingml/2006/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/drawingml/2006/main")]
        [Namespaces.PrefixAttribute("a")]
        A,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/drawingml/2006/chart</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/drawingml/2006/chart")]
        [Namespaces.PrefixAttribute("c")]
        C,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/drawingml/2006/chartDrawing</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/drawingml/2006/chartDrawing")]
        [Namespaces.PrefixAttribute("cdr")]
        CDR,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/drawingml/2006/compatibility</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/drawingml/2006/compatibility")]
        [Namespaces.PrefixAttribute("comp")]
        COMP,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/drawingml/2006/diagram</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/drawingml/2006/diagram")]
        [Namespaces.PrefixAttribute("dgm")]
        DGM,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/drawingml/2006/lockedCanvas</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/drawingml/2006/lockedCanvas")]
        [Namespaces.PrefixAttribute("lc")]
        LC,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing")]
        [Namespaces.PrefixAttribute("wp")]
        WP,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/drawingml/2006/picture</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/drawingml/2006/picture")]
        [Namespaces.PrefixAttribute("pic")]
        PIC,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing")]
        [Namespaces.PrefixAttribute("xdr")]
        XDR,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/officeDocument/2006/relationships</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/officeDocument/2006/relationships")]
        [Namespaces.PrefixAttribute("r")]
        R,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/officeDocument/2006/customXml</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/officeDocument/2006/customXml")]
        [Namespaces.PrefixAttribute("ds")]
        DS,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/officeDocument/2006/math</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/officeDocument/2006/math")]
        [Namespaces.PrefixAttribute("m")]
        M,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/spreadsheetml/2006/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/spreadsheetml/2006/main")]
        [Namespaces.PrefixAttribute("x")]
        X,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/wordprocessingml/2006/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/wordprocessingml/2006/main")]
        [Namespaces.PrefixAttribute("w")]
        W,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/presentationml/2006/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/presentationml/2006/main")]
        [Namespaces.PrefixAttribute("p")]
        P,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/schemaLibrary/2006/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/schemaLibrary/2006/main")]
        [Namespaces.PrefixAttribute("sl")]
        SL,
        /// <summary>
        /// Namespace string: <code>urn:schemas-microsoft-com:vml</code>
        /// </summary>
        [Namespaces.ValueAttribute("urn:schemas-microsoft-com:vml")]
        [Namespaces.PrefixAttribute("v")]
        V,
        /// <summary>
        /// Namespace string: <code>urn:schemas-microsoft-com:office:office</code>
        /// </summary>
        [Namespaces.ValueAttribute("urn:schemas-microsoft-com:office:office")]
        [Namespaces.PrefixAttribute("o")]
        O,
        /// <summary>
        /// Namespace string: <code>urn:schemas-microsoft-com:office:word</code>
        /// </summary>
        [Namespaces.ValueAttribute("urn:schemas-microsoft-com:office:word")]
        [Namespaces.PrefixAttribute("w10")]
        W10,
        /// <summary>
        /// Namespace string: <code>urn:schemas-microsoft-com:office:excel</code>
        /// </summary>
        [Namespaces.ValueAttribute("urn:schemas-microsoft-com:office:excel")]
        [Namespaces.PrefixAttribute("xvml")]
        XVML,
        /// <summary>
        /// Namespace string: <code>urn:schemas-microsoft-com:office:powerpoint</code>
        /// </summary>
        [Namespaces.ValueAttribute("urn:schemas-microsoft-com:office:powerpoint")]
        [Namespaces.PrefixAttribute("pvml")]
        PVML,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/markup-compatibility/2006</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/markup-compatibility/2006")]
        [Namespaces.PrefixAttribute("mc")]
        MC,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/excel/2006/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/excel/2006/main")]
        [Namespaces.PrefixAttribute("xne")]
        XNE,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/word/2006/wordml</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/word/2006/wordml")]
        [Namespaces.PrefixAttribute("wne")]
        WNE,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/2006/01/customui</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/2006/01/customui")]
        [Namespaces.PrefixAttribute("mso")]
        MSO,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/2006/activeX</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/2006/activeX")]
        [Namespaces.PrefixAttribute("ax")]
        AX,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/2006/coverPageProps</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/2006/coverPageProps")]
        [Namespaces.PrefixAttribute("cppr")]
        CPPR,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/2006/customDocumentInformationPanel</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/2006/customDocumentInformationPanel")]
        [Namespaces.PrefixAttribute("cdip")]
        CDIP,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/2006/metadata/contentType</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/2006/metadata/contentType")]
        [Namespaces.PrefixAttribute("ct")]
        CT,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/2006/metadata/customXsn</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/2006/metadata/customXsn")]
        [Namespaces.PrefixAttribute("ntns")]
        NTNS,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/2006/metadata/longProperties</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/2006/metadata/longProperties")]
        [Namespaces.PrefixAttribute("lp")]
        LP,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/2006/metadata/properties/metaAttributes</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/2006/metadata/properties/metaAttributes")]
        [Namespaces.PrefixAttribute("ma")]
        MA,
        /// <summary>
        /// Namespace string: <code>http://www.w3.org/2001/XMLSchema</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://www.w3.org/2001/XMLSchema")]
        [Namespaces.PrefixAttribute("xsd")]
        XSD,
        /// <summary>
        /// Namespace string: <code>http://www.w3.org/2003/InkML</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://www.w3.org/2003/InkML")]
        [Namespaces.PrefixAttribute("inkml")]
        INKML,
        /// <summary>
        /// Namespace string: <code>http://www.w3.org/2003/04/emma</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://www.w3.org/2003/04/emma")]
        [Namespaces.PrefixAttribute("emma")]
        EMMA,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/ink/2010/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/ink/2010/main")]
        [Namespaces.PrefixAttribute("msink")]
        MSINK,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2007/8/2/chart</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2007/8/2/chart")]
        [Namespaces.PrefixAttribute("c14")]
        C14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2010/chartDrawing</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2010/chartDrawing")]
        [Namespaces.PrefixAttribute("cdr14")]
        CDR14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2010/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2010/main")]
        [Namespaces.PrefixAttribute("a14")]
        A14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/powerpoint/2010/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/powerpoint/2010/main")]
        [Namespaces.PrefixAttribute("p14")]
        P14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2010/picture</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2010/picture")]
        [Namespaces.PrefixAttribute("pic14")]
        PIC14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing")]
        [Namespaces.PrefixAttribute("wp14")]
        WP14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/word/2010/wordml</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/word/2010/wordml")]
        [Namespaces.PrefixAttribute("w14")]
        W14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/spreadsheetml/2009/9/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main")]
        [Namespaces.PrefixAttribute("x14")]
        X14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/excel/2010/spreadsheetDrawing</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/excel/2010/spreadsheetDrawing")]
        [Namespaces.PrefixAttribute("xdr14")]
        XDR14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac")]
        [Namespaces.PrefixAttribute("x14ac")]
        X14AC,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2008/diagram</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2008/diagram")]
        [Namespaces.PrefixAttribute("dsp")]
        DSP,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/2009/07/customui</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/2009/07/customui")]
        [Namespaces.PrefixAttribute("mso14")]
        MSO14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2010/diagram</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2010/diagram")]
        [Namespaces.PrefixAttribute("dgm14")]
        DGM14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas")]
        [Namespaces.PrefixAttribute("wpc")]
        WPC14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/word/2010/wordprocessingGroup</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/word/2010/wordprocessingGroup")]
        [Namespaces.PrefixAttribute("wpg")]
        WPG,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/word/2010/wordprocessingShape</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/word/2010/wordprocessingShape")]
        [Namespaces.PrefixAttribute("wps")]
        WPS,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2010/slicer</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2010/slicer")]
        [Namespaces.PrefixAttribute("sle")]
        SLE,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2010/compatibility</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2010/compatibility")]
        [Namespaces.PrefixAttribute("com14")]
        COM14,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2012/chart</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2012/chart")]
        [Namespaces.PrefixAttribute("c15")]
        C15,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2012/chartStyle</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2012/chartStyle")]
        [Namespaces.PrefixAttribute("cs")]
        CS,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/webextensions/webextension/2010/11</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/webextensions/webextension/2010/11")]
        [Namespaces.PrefixAttribute("we")]
        WE,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2012/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2012/main")]
        [Namespaces.PrefixAttribute("a15")]
        A15,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/powerpoint/2012/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/powerpoint/2012/main")]
        [Namespaces.PrefixAttribute("p15")]
        P15,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/word/2012/wordml</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/word/2012/wordml")]
        [Namespaces.PrefixAttribute("w15")]
        W15,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/webextensions/taskpanes/2010/11</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/webextensions/taskpanes/2010/11")]
        [Namespaces.PrefixAttribute("wetp")]
        WETP,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/spreadsheetml/2010/11/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/spreadsheetml/2010/11/main")]
        [Namespaces.PrefixAttribute("x15")]
        X15,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/spreadsheetml/2011/1/ac</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/spreadsheetml/2011/1/ac")]
        [Namespaces.PrefixAttribute("x12ac")]
        X12AC,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/thememl/2012/main</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/thememl/2012/main")]
        [Namespaces.PrefixAttribute("thm15")]
        THM15,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/spreadsheetml/2010/11/ac</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/spreadsheetml/2010/11/ac")]
        [Namespaces.PrefixAttribute("x15ac")]
        X15AC,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/word/2012/wordprocessingDrawing</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/word/2012/wordprocessingDrawing")]
        [Namespaces.PrefixAttribute("wp15")]
        WP15,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/powerpoint/2012/roamingSettings</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/powerpoint/2012/roamingSettings")]
        [Namespaces.PrefixAttribute("pRoam")]
        PROAM,
        /// <summary>
        /// Namespace string: <code>http://schemas.microsoft.com/office/drawing/2012/timeslicer</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.microsoft.com/office/drawing/2012/timeslicer")]
        [Namespaces.PrefixAttribute("tsle")]
        TSLE,
        /// <summary>
        /// Namespace string: <code>http://schemas.openxmlformats.org/package/2006/digital-signature</code>
        /// </summary>
        [Namespaces.ValueAttribute("http://schemas.openxmlformats.org/package/2006/digital-signature")]
        [Namespaces.PrefixAttribute("dsig")]
        DSIG,
        /// <summary>
        /// UNKNOWN stays the final member and carries neither a URI nor a prefix of its own, unlike
        /// every member above it. Any member added after it would take a higher implicit value than
        /// UNKNOWN. Any member added before it raises UNKNOWN's own implicit value by one.
        /// </summary>
        [Namespaces.ValueAttribute("")]
        [Namespaces.PrefixAttribute("")]
        UNKNOWN
    }
}
