/*
 * Loads a WordprocessingML package into memory and refuses inputs it does not handle. load opens a
 * read-only package from a file or a stream and copies the caller's options over the defaults.
 * init then runs checks in a fixed order: signature relationships, then strict-namespace
 * relationships, then the main document, found through the single officeDocument relationship.
 * After that come the 97-2003 compatibility flag, the trackRevisions setting, tracked revisions
 * inside each known part, and finally the theme font languages. A rejected input surfaces as an
 * OoxlibException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using landenex.ooxlib.exceptions;
using landenex.ooxlib.opc.parts;
using landenex.ooxlib.opc.parts.xlinq;
using landenex.ooxlib.jaxb;
using landenex.ooxlib.compat;
using NLog;
using landenex.ooxlib.structures.wml;

namespace landenex.ooxlib.opc.packages
{
    /*
     * Top object representing a WordprocessingML file in memory
     */
    public class Wordprocessing
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Settings child element that holds the theme font languages; it is read once, at the end
        /// of init.
        /// </summary>
        private static readonly XName W_THEMEFONTLANG = XLinq.xnameOf(Namespace.W.getValue(), "themeFontLang");

        /*
         * Languages of the theme fonts as set in the document settings
         */
        public class ThemeFontLang
        {

            /// <summary>
            /// Attribute names looked up on the themeFontLang element; val holds the Latin-script
            /// language.
            /// </summary>
            private readonly XName W_VAL = XLinq.xnameOf(Namespace.W.getValue(), "val");
            private readonly XName W_EASTASIA = XLinq.xnameOf(Namespace.W.getValue(), "eastAsia");
            private readonly XName W_BIDI = XLinq.xnameOf(Namespace.W.getValue(), "bidi");

            public ThemeFontLang(XElement themeFontLang)
            {
                // A document without the element yields an object whose three languages are all
                // null, instead of a null object.
                if (themeFontLang == null)
                {
                    latin = null;
                    eastAsian = null;
                    bidi = null;
                    return;
                }

                XAttribute val = themeFontLang.Attribute(W_VAL);
                // Each missing attribute leaves its own language null, so one language can be set
                // while the others stay null.
                latin = val == null ? null : val.Value;
                val = themeFontLang.Attribute(W_EASTASIA);
                eastAsian = val == null ? null : val.Value;
                val = themeFontLang.Attribute(W_BIDI);
                bidi = val == null ? null : val.Value;
            }

            public String getLatinFontLang()
            {
                return latin;
            }

            public String getEastAsianFontLang()
            {
                return eastAsian;
            }

            public String getBidiFontLang()
            {
                return bidi;
            }

            private String latin;
            private String eastAsian;
            private String bidi;
        }

        /// <summary>
        /// Stays null when the package has no settings part, because init returns before it is
        /// created.
        /// </summary>
        private ThemeFontLang themeFontLang;

        public System.IO.Packaging.Package OpenXmlPackage { get; set; }


        public DocumentPart MainDocumentPart { get; set; }


        /// <summary>
        /// Minus one means unset; raiseOoxlibExceptionIf97_2003CompatiblityMode overwrites it when
        /// it finds a numeric compatibilityMode setting.
        /// </summary>
        private int compatibilityMode = -1;


        // Enabled options
        private EnumSet<Options> _options = new EnumSet<Options> {Options.SUPPORT_MCE, Options.SUPPORT_SDT};


        /// <summary>
        /// Private, so instances come only from load, which always runs init.
        /// </summary>
        private Wordprocessing()
        {
        }

        /**
          * @return the compatibilityMode, -1 if it is not set
          */
        public int getCompatibilityMode()
        {
            return compatibilityMode;
        }

        /*
         * Returns the theme font languages
         */
        public ThemeFontLang getThemeFontLang()
        {
            return themeFontLang;
        }

        /**
         * @return the mainDoc
         */
        public PackagePart getDocumentPart()
        {
            return (PackagePart) MainDocumentPart;
        }

        /** (convenience method) */
        public static Wordprocessing load(string path, EnumSet<Options> options = null)
        {
            // The file is opened for reading, and its stream is handed to the stream overload.
            using (FileStream s = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return load(s, options);
            }
        }

        /** (convenience method) */
        public static Wordprocessing load(Stream input, EnumSet<Options> options = null)
        {
            Wordprocessing me = new Wordprocessing();
            // Opened for reading only, so the stream must already hold a package, and the package
            // cannot be modified through it.
            me.OpenXmlPackage = System.IO.Packaging.Package.Open(input, FileMode.Open, FileAccess.Read);
            // Options are applied before init, so its debug log and any later support checks see
            // the caller's set.
            me.options(options);
            return me.init();
        }

        private Wordprocessing init()
        {
            log.Debug("Wordprocessing options: " + _options);

            // The package-level checks run first because they need only the relationships, not any
            // parsed part.
            raiseOoxlibExceptionIfContainsDSIG(this);
            raiseOoxlibExceptionIfStrictModeRelationFound(this);

            PackageRelationshipCollection packageRelationshipCollection = OpenXmlPackage.GetRelationshipsByType(Catalog.OFFICE_DOCUMENT.getRelationshipType());
            if (packageRelationshipCollection != null && packageRelationshipCollection.Count() == 1)
            {
                // Resolving against the package root turns a relative target such as
                // word/document.xml into the part name /word/document.xml.
                Uri docUri = PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), packageRelationshipCollection.First().TargetUri);
                MainDocumentPart = new DocumentPart(this, OpenXmlPackage.GetPart(docUri));
                MainDocumentPart.traverseChildren();
            }

            // These checks read parts reached through MainDocumentPart, so they follow its
            // construction; the settings-level revision check comes before the scan of every part.
            raiseOoxlibExceptionIf97_2003CompatiblityMode(this);
            raiseOoxlibExceptionIfTrackRevisionsDefined(this);
            raiseOoxlibExceptionIfTrackRevisionsFound(this);

            OpenXmlPart documentSettingsPart = MainDocumentPart.DocumentSettingsPart;
            if (documentSettingsPart == null)
            {
                return this;
            }

            themeFontLang = new ThemeFontLang(documentSettingsPart.XDocument.Root.Element(W_THEMEFONTLANG));
            return this;
        }

        private static void raiseOoxlibExceptionIfContainsDSIG(Wordprocessing wp)
        {
            // Any digital-signature origin relationship at package level rejects the document,
            // whatever its target.
            PackageRelationshipCollection packageRelationshipCollection = wp.OpenXmlPackage.GetRelationshipsByType("http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/origin");
            if (packageRelationshipCollection != null && packageRelationshipCollection.Count() > 0)
            {
                throw new OoxlibException(ExceptionMessage.EXC10460);
            }
        }

        private static void raiseOoxlibExceptionIfStrictModeRelationFound(Wordprocessing wp)
        {
            foreach (var r in wp.OpenXmlPackage.GetRelationships())
            {
                // Relationship types under this prefix belong to the ISO strict form of Office
                // Open XML; only package-level relationships are inspected here.
                if (r.RelationshipType.StartsWith("http://purl.oclc.org/ooxml/"))
                {
                    throw new OoxlibException(ExceptionMessage.EXC10260);
                }
            }
        }

        /**
         * Throws {@link OoxlibException} if the "uiCompat97To2003" element is set,
         * otherwise reads the compatibility mode from the compat settings
         */
        private static void raiseOoxlibExceptionIf97_2003CompatiblityMode(Wordprocessing wp)
        {
            OpenXmlPart documentSettingsPart = wp.MainDocumentPart.DocumentSettingsPart;
            if (documentSettingsPart == null)
            {
                return;
            }

            XName uiCompat97To2003 = XLinq.xnameOf(Namespace.W.getValue(), "uiCompat97To2003");
            // The element's presence alone rejects the document; its value is not read.
            if (documentSettingsPart.XDocument.Root.Element(uiCompat97To2003) != null)
            {
                throw new OoxlibException(ExceptionMessage.EXC20020);
            }

            XName w_compat = XLinq.xnameOf(Namespace.W.getValue(), "compat");
            XName compatSetting = XLinq.xnameOf(Namespace.W.getValue(), "compatSetting");
            XName W_NAME = XLinq.xnameOf(Namespace.W.getValue(), "name");
            XName W_VAL = XLinq.xnameOf(Namespace.W.getValue(), "val");

            var element = documentSettingsPart.XDocument.Root.Element(w_compat);
            if (element == null)
            {
                return;
            }

            // Takes the first compatSetting whose w:name is compatibilityMode and returns its
            // w:val attribute, or null when none matches.
            XAttribute val = element
                .Elements(compatSetting)
                .ToList()
                .InDocumentOrder()
                .Where(setting => "compatibilityMode".Equals(setting.Attribute(W_NAME).Value))
                .Select(setting => setting.Attribute(W_VAL))
                .FirstOrDefault();

            if (val == null)
            {
                return;
            }

            // TryParse writes 0 when it fails, so the field is reset to -1. Example: a val of "15"
            // stores 15, and a val of "abc" stores -1.
            if (!int.TryParse(val.Value, out wp.compatibilityMode))
            {
                wp.compatibilityMode = -1;
            }
        }

        private static void raiseOoxlibExceptionIfTrackRevisionsDefined(Wordprocessing wp)
        {
            // A null document is ignored instead of rejected.
            if (wp == null)
            {
                return;
            }

            XName w_trackRevisions = XLinq.xnameOf(Namespace.W.getValue(), "trackRevisions");

            OpenXmlPart documentSettingsPart = wp.MainDocumentPart.DocumentSettingsPart;
            if (documentSettingsPart == null)
            {
                return;
            }

            // The presence of the trackRevisions element rejects the document, whatever its value.
            if (documentSettingsPart.XDocument.Root.Element(w_trackRevisions) != null)
            {
                throw new OoxlibException(ExceptionMessage.EXC20010);
            }
        }

        private static void raiseOoxlibExceptionIfTrackRevisionsFound(Wordprocessing wp)
        {
            List<OpenXmlPart> documentParts = wp.getKnownParts().ToList();
            // Stops at the first part with tracked revisions, because detectTrackedRevisions
            // throws.
            for (int i = 0, documentPartsSize = documentParts.Count; i < documentPartsSize; i++)
            {
                detectTrackedRevisions(documentParts[i]);
            }
        }

        private static void detectTrackedRevisions(OpenXmlPart part)
        {
            // Uses the same exception message as the trackRevisions setting check, so callers see
            // both causes alike.
            if (TrackedRevisionsDetector.hasTrackedRevisions(part.XDocument))
            {
                throw new OoxlibException(ExceptionMessage.EXC20010);
            }
        }

        public IEnumerable<OpenXmlPart> getContentParts()
        {
            // Main document, headers, footers, endnotes and footnotes, in that order; each call
            // builds a new list.
            List<OpenXmlPart> parts = new List<OpenXmlPart> {MainDocumentPart};
            parts.AddRange(MainDocumentPart.HeaderParts);
            parts.AddRange(MainDocumentPart.FooterParts);
            parts.Add(MainDocumentPart.EndnotesPart);
            parts.Add(MainDocumentPart.FootnotesPart);

            // Absent single parts are dropped, so callers never see null entries.
            parts.RemoveAll(element => element == null);

            return parts;
        }

        public IEnumerable<OpenXmlPart> getKnownParts()
        {
            // Extends the content parts with comments, settings, glossary, web settings, styles
            // and numbering; this is the set scanned for tracked revisions.
            List<OpenXmlPart> parts = new List<OpenXmlPart> {MainDocumentPart};
            parts.AddRange(MainDocumentPart.HeaderParts);
            parts.AddRange(MainDocumentPart.FooterParts);
            parts.Add(MainDocumentPart.EndnotesPart);
            parts.Add(MainDocumentPart.FootnotesPart);
            parts.Add(MainDocumentPart.WordprocessingCommentsPart);
            parts.Add(MainDocumentPart.DocumentSettingsPart);
            parts.Add(MainDocumentPart.GlossaryDocumentPart);
            parts.Add(MainDocumentPart.WebSettingsPart);
            parts.Add(MainDocumentPart.StyleDefinitionsPart);
            parts.Add(MainDocumentPart.NumberingDefinitionsPart);

            parts.RemoveAll(element => element == null);

            return parts;
        }

        public enum Options
        {
            /*
                * Option to enable/disable Markup Compatibility and Extensibility
                */
            SUPPORT_MCE,

            /*
                * Option to enable/disable Structured Document Tags
                */
            SUPPORT_SDT
        }

        // Logging levels
        public enum Level
        {
            TRACE, DEBUG, INFO, WARN, ERROR
        }

        public EnumSet<Options> options() // List all options enabled
        {
            // Returns the live set, so adding or removing options through it changes what support
            // reports.
            return _options;
        }

        protected void options(EnumSet<Options> options) // Shallow copy
        {
            // Null keeps the defaults, MCE and SDT support; otherwise a fresh set with the
            // caller's options replaces them, so later edits by the caller have no effect here.
            if (options != null)
            {
                _options = new EnumSet<Options>(options);
            }
        }

        public Boolean support(Options option)
        {
            // True only when the option is in the enabled set.
            return _options.Contains(option);
        }
    }
}
