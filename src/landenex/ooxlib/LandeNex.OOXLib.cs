/*
 * Enum members carry id, message and log-level attributes that the extension methods read back,
 * and LogMessages.safelog uses them to write a message to an NLog logger at that member's level.
 * Field.gather walks a part's XML for w:p elements (plus w:sdtContent elements with no direct w:p
 * child when the package supports SDT) and hands them to a collector chosen by the package's MCE
 * option, with a Gatherer deciding each field's name. Each Field keeps its state in
 * FieldDefinition: paragraphs, target element, nested fields, alternatives, and the
 * FieldTokenizeResult that tokenize splits into a type and argument tokens. fieldCode later
 * rebuilds a brace-wrapped instruction from those tokens, re-quoting and re-escaping each one and
 * splicing nested fields in by insertPosition.
 */
namespace landenex.ooxlib {

using global::System.Text;
using System.Xml.Linq;
using landenex.ooxlib.compat;
using NLog;

public static class ExceptionMessageExtension {
    
    /// <summary>
    /// Returns the Value of the IdAttribute that EnumAttributeHelper resolves for this enum member,
    /// so each member must carry that attribute.
    /// </summary>
    public static string getId(this ExceptionMessage value) {
        return EnumAttributeHelper.GetAttribute<ExceptionMessage, ExceptionMessages.IdAttribute>(value).Value;
    } 
    
    /// <summary>
    /// Same lookup as getId, but for the MessageAttribute text of the member.
    /// </summary>
    public static string getMessage(this ExceptionMessage value) {
        return EnumAttributeHelper.GetAttribute<ExceptionMessage, ExceptionMessages.MessageAttribute>(value).Value;
    }
}

/// <summary>
/// 予め定義出来る例外メッセージを集約する
/// </summary>
public class ExceptionMessages {
    public class IdAttribute : global::System.Attribute, EnumAttribute<string> {
        public string Value { 
            get; private set; 
        }
        public IdAttribute(string value) {
            Value = value;
        }
    }
    
    public class MessageAttribute : global::System.Attribute, EnumAttribute<string> {
        public string Value {
            get; private set;
        }
        public MessageAttribute(string value) {
            Value = value;
        }
    }
}

/// <summary>
/// Mirrors ExceptionMessageExtension for LogMessage members, adding the LevelAttribute that decides
/// which logger method safelog calls.
/// </summary>
public static class LogMessageExtension {
    public static LogLevel getLogLevel(this LogMessage value) {
        return EnumAttributeHelper.GetAttribute<LogMessage, LogMessages.LevelAttribute>(value).Value;
    }
    
    public static string getId(this LogMessage value) {
        return EnumAttributeHelper.GetAttribute<LogMessage, LogMessages.IdAttribute>(value).Value;
    } 
    
    public static string getMessage(this LogMessage value) {
        return EnumAttributeHelper.GetAttribute<LogMessage, LogMessages.MessageAttribute>(value).Value;
    }
}

public class LogMessages {
    public class LevelAttribute : global::System.Attribute, EnumAttribute<LogLevel> {
        public LogLevel Value {
            get; private set;
        }
        public LevelAttribute(LogLevel value) {
            Value = value;
        }
    }

    public class IdAttribute : global::System.Attribute, EnumAttribute<string> {
        public string Value {
            get; private set;
        }
        public IdAttribute(string value) {
            Value = value;
        }
    }
    
    public class MessageAttribute : global::System.Attribute, EnumAttribute<string> {
        public string Value {
            get; private set;
        }
        public MessageAttribute(string value) {
            Value = value;
        }
    }
    
    /// <summary>
    /// A null logger or a level whose output is disabled writes nothing, and NONE or any level not
    /// listed falls through to the empty default branch, so callers need no checks of their own.
    /// </summary>
    public static void safelog(Logger l, LogMessage msg) {
        var message = msg.getMessage();
        switch (msg.getLogLevel()) {
        case LogLevel.TRACE:
            if (l != null && l.IsTraceEnabled) l.Trace(message);
            break;
        case LogLevel.DEBUG:
            if (l != null && l.IsDebugEnabled) l.Debug(message);
            break;
        case LogLevel.INFO:
            if (l != null && l.IsInfoEnabled) l.Info(message);
            break;
        case LogLevel.WARN:
            if (l != null && l.IsWarnEnabled) l.Warn(message);
            break;
        case LogLevel.ERROR:
            if (l != null && l.IsErrorEnabled) l.Error(message);
            break;
        case LogLevel.NONE:
        default:
            break;
        }
    }
    
    public static void safelog(Logger l, LogMessage msg, params object[] arguments) {
        // The message is formatted before the level is checked, so a placeholder that does not
        // match the arguments raises FormatException even when nothing would be written; for
        // example "{0} of {1}" with arguments (3, 5) becomes "3 of 5".
        var message = string.Format(msg.getMessage(), arguments);
        switch (msg.getLogLevel()) {
        case LogLevel.TRACE:
            if (l != null && l.IsTraceEnabled) l.Trace(message);
            break;
        case LogLevel.DEBUG:
            if (l != null && l.IsDebugEnabled) l.Debug(message);
            break;
        case LogLevel.INFO:
            if (l != null && l.IsInfoEnabled) l.Info(message);
            break;
        case LogLevel.WARN:
            if (l != null && l.IsWarnEnabled) l.Warn(message);
            break;
        case LogLevel.ERROR:
            if (l != null && l.IsErrorEnabled) l.Error(message);
            break;
        case LogLevel.NONE:
        default:
            break;
        }
    }
}
    
public static class XLinq {
    
    /// <summary>
    /// XNamespace.Get returns the shared namespace object for the URI, so names built from it
    /// compare equal to names read from parsed documents.
    /// </summary>
    public static global::System.Xml.Linq.XNamespace xnamespaceOf(string ns) {
        return XNamespace.Get(ns);
    }
  
    /// <summary>
    /// Argument order is swapped relative to XName.Get: the namespace comes first here, and the
    /// result is the expanded name "{ns}localName".
    /// </summary>
    public static global::System.Xml.Linq.XName xnameOf(string ns, string localName) {
        return XName.Get(localName, ns);
    }

    public static XName xnameOf(XNamespace ns, string localName) {
        return XName.Get(localName, ns.NamespaceName);
    }
}
}

namespace landenex.ooxlib.structures.wml {

using global::System.Collections.Generic;
using global::System.Xml.Linq;

/// <summary>
/// Used as Field.emptyGatherer and as the default by every gather overload that takes no Gatherer.
/// </summary>
internal class EmptyGatherer : Field.Gatherer {
    /// <summary>
    /// The name is the field's first argument, or null when the field is null or has no arguments;
    /// for a field whose tokens after the type are ["Name", "\*"], the name is "Name".
    /// </summary>
    public string decideName(Field field) {
        if (field == null) return null;
        string[] args = field.arguments();
        if (args.Length == 0) return null;
        return args[0];
    }	
}
}

namespace landenex.ooxlib.structures.wml {

using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.Linq;
using global::System.Text;
using global::System.Xml.Linq;

using landenex.ooxlib.compat;
using landenex.ooxlib.structures.wml.collectors;
using landenex.ooxlib.structures.wml.fieldcode;
using landenex.ooxlib.opc.parts.xlinq;
using landenex.ooxlib.opc.packages;
using Level = landenex.ooxlib.opc.packages.Wordprocessing.Level;

using NLog;
    
/// <summary>
/// Adds the static gathering entry points, XML sub-run helpers and trace dumps on top of the
/// per-field state held in FieldDefinition.
/// </summary>
public abstract class Field : FieldDefinition {
    
    private static Logger log = LogManager.GetCurrentClassLogger();
    
    /// <summary>
    /// Base for the per-level writers stored in the map below; it keeps the logger handed in, while
    /// each subclass shown writes its string to System.Diagnostics.Trace listeners.
    /// </summary>
    abstract class Logging : LoggingFunction {
        protected Logger _log;
        public abstract void log(string arg);
        public Logging(Logger _log) {
            this._log = _log;
        }
    }
    
    class Trace : Logging {
        public Trace(Logger _log) : base(_log) {}
        public override void log(string arg) {
            global::System.Diagnostics.Trace.WriteLine(arg);
        }
    }

    class Debug : Logging {
        public Debug(Logger _log) : base(_log) {}
        public override void log(string arg) {
            global::System.Diagnostics.Trace.WriteLine(arg);
        }
    }
    
    class Info : Logging {
        public Info(Logger _log) : base(_log) {}
        public override void log(string arg) {
            global::System.Diagnostics.Trace.WriteLine(arg);
        }
    }
    
    class Warn : Logging {
        public Warn(Logger _log) : base(_log) {}
        public override void log(string arg) {
            global::System.Diagnostics.Trace.WriteLine(arg);
        }
    }
    
    class Error : Logging {
        public Error(Logger _log) : base(_log) {}
        public override void log(string arg) {
            global::System.Diagnostics.Trace.WriteLine(arg);
        }
    }
    
    /// <summary>
    /// Shared instance so the overloads without a Gatherer argument do not allocate one per call.
    /// </summary>
    public static Gatherer emptyGatherer = new EmptyGatherer();
    
    /// <summary>
    /// Keyed by the five levels TRACE to ERROR; dump and dumpFields index it directly, so any other
    /// Level value makes the lookup throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<Level, LoggingFunction> map = new Dictionary<Level, LoggingFunction> {
        { Level.TRACE, new Trace(log) },
        { Level.DEBUG, new Debug(log) },
        { Level.INFO, new Info(log) },
        { Level.WARN, new Warn(log) },
        { Level.ERROR, new Error(log) }
    };
    
    public interface LoggingFunction {
        void log(string arg);
    }
    
    public interface Gatherer {
        string decideName(Field field);
    }
    
    public interface Collector {
        /// <summary>
        /// Receives the part, the paragraph-like elements to scan, and whether only top-level
        /// fields are wanted, and returns the fields found.
        /// </summary>
        List<Field> collect(OpenXmlPart part, global::System.Collections.Generic.IEnumerable<XElement> paragraphs, bool topLeveOnly);
    }
    
    public Field(OpenXmlPart part, XElement paragraph, int insertPosition = 0, Field parent = null) 
        : base(part, paragraph, insertPosition, parent) {}
    
    /// <summary>
    /// A null part yields an empty sequence instead of throwing, so the gather overloads that take
    /// only a part can be called with null.
    /// </summary>
    protected static global::System.Collections.Generic.IEnumerable<XElement> descendantsOf(OpenXmlPart part) {
        if (part != null) {
            return descendantsOf(part, part.XDocument);
        } else {
            return Enumerable.Empty<XElement>();
        }
    }
    
    /// <summary>
    /// When the package does not support SDT, only w:p descendants are returned in document order.
    /// </summary>
    protected static global::System.Collections.Generic.IEnumerable<XElement> descendantsOf(OpenXmlPart part, XElement element) {
        var pkg = part.Package;
        if (part != null && element != null && pkg != null) {
            if (!pkg.support(Wordprocessing.Options.SUPPORT_SDT)) {
                return element.Descendants(W_P).InDocumentOrder();
            } else {
                // With SDT support, && binds tighter than ||, so an element is kept if it is w:p,
                // or if it is w:sdtContent with no direct w:p child; content controls that hold
                // runs directly are thus scanned like paragraphs, while those wrapping paragraphs
                // are left to their inner w:p. The start element itself is never included.
                return from descendant 
                    in element.Descendants().InDocumentOrder()
                    where W_P.Equals(descendant.Name) 
                        || W_SDTCONTENT.Equals(descendant.Name) 
                            && descendant.Elements(W_P).InDocumentOrder().FirstOrDefault() == null
                    select descendant;
            }
        } else {
            return Enumerable.Empty<XElement>();
        }
    }
    
    /// <summary>
    /// All gather overloads funnel into the one taking an element sequence, differing only in where
    /// the sequence comes from and whether emptyGatherer is supplied.
    /// </summary>
    public static List<Field> gather(OpenXmlPart part, bool topLevelOnly = true, bool includeMCE = false) {
        return gather(part, descendantsOf(part), emptyGatherer, topLevelOnly, includeMCE);
    }

    public static List<Field> gather(OpenXmlPart part, Gatherer gatherer, bool topLevelOnly = true, bool includeMCE = false) {
        return gather(part, descendantsOf(part), gatherer, topLevelOnly, includeMCE);
    }
    
    /// <summary>
    /// Starts from the document root, so with SDT support a root that is itself w:p would not be
    /// returned.
    /// </summary>
    protected static global::System.Collections.Generic.IEnumerable<XElement> descendantsOf(OpenXmlPart part, XDocument document) {
        if (part != null && document != null) 
            return descendantsOf(part, document.Root);
        else
            return Enumerable.Empty<XElement>();
    }
    
    public static List<Field> gather(OpenXmlPart part, XDocument document, bool topLevelOnly = true, bool includeMCE = false) {
        return gather(part, document, emptyGatherer, topLevelOnly, includeMCE);
    }
    
    public static List<Field> gather(OpenXmlPart part, XDocument document, Gatherer gatherer, bool topLevelOnly = true, bool includeMCE = false) {
        return gather(part, descendantsOf(part, document), gatherer, topLevelOnly, includeMCE);
    }

    public static List<Field> gather(OpenXmlPart part, XElement element, bool topLevelOnly = true, bool includeMCE = false) {
        return gather(part, descendantsOf(part, element), emptyGatherer, topLevelOnly, includeMCE);
    }
    
    public static List<Field> gather(OpenXmlPart part, XElement element, Gatherer gatherer, bool topLevelOnly = true, bool includeMCE = false) {
        return gather(part, descendantsOf(part, element), gatherer, topLevelOnly, includeMCE);
    }
    
    public static List<Field> gather(OpenXmlPart part, global::System.Collections.Generic.IEnumerable<XElement> enumerable, bool topLevelOnly = true, bool includeMCE = false) {
        return gather(part, enumerable, emptyGatherer, topLevelOnly, includeMCE);
    }
    
    public static List<Field> gather(OpenXmlPart part, global::System.Collections.Generic.IEnumerable<XElement> enumerable
            , Gatherer gatherer, bool topLevelOnly = true, bool includeMCE = false) {
        // A package without MCE support, or no package at all, uses the simple collector and
        // ignores includeMCE; otherwise the MCE-aware collector receives includeMCE as well.
        var pkg = part.Package;
        if (pkg == null || !pkg.support(Wordprocessing.Options.SUPPORT_MCE)) {
            Collector collector = new SimpleFieldCollector(gatherer);
            return collector.collect(part, enumerable, topLevelOnly);
        } else {
            MCEAwareFieldCollector collector = new MCEAwareFieldCollector(gatherer);
            return collector.collect(part, enumerable, topLevelOnly, includeMCE);
        }
    }

    /// <summary>
    /// w:t and w:instrText give their text content, w:tab becomes "\t" and w:br becomes "\n"; any
    /// other element, or null, gives null, so callers can skip run properties and other markup.
    /// </summary>
    protected static string valueOf(XElement subRun) {
        
        if (subRun == null) return null;
        
        if (subRun.Name.Equals(W_T)) {
            return subRun.Value;
        } else if (subRun.Name.Equals(W_INSTRTEXT)) {
            return subRun.Value;
        } else if (subRun.Name.Equals(W_TAB)) {
            return "\t";
        } else if (subRun.Name.Equals(W_BR)) {
            return "\n";
        } else {
            return null;
        }
    }

    /// <summary>
    /// Only w:instrText and w:t hold editable text, so only they can be chosen as a field's target;
    /// tab and break elements contribute text in valueOf but are not targetable.
    /// </summary>
    protected static bool targetable(XElement subRun) {
        if (subRun == null) return false;
        if (subRun.Name.Equals(W_INSTRTEXT)) {
            return true;
        } else if (subRun.Name.Equals(W_T)) {
            return true;
        } else {
            return false;
        }
    }

    public void dump() {
        dump(Level.TRACE);
    }
	
    public void dump(Level level) {
        dump(level, "");
    }
    
    /// <summary>
    /// Writes a blank margin line first to separate fields, then each property; nested fields and
    /// alternatives are dumped recursively with two more spaces of margin, so a field nested twice
    /// is printed with four spaces.
    /// </summary>
    public void dump(Level level, string margin) {
        map[level].log(margin);
        map[level].log(margin + "decidedName: " + decidedName());
        map[level].log(margin + "parent: " + parent());
        map[level].log(margin + "instr: " + instr());
        map[level].log(margin + "insertPosition: " + insertPosition());
        map[level].log(margin + "fieldCode: " + fieldCode());
        map[level].log(margin + "splitted: " + splitted().ToString());
        map[level].log(margin + "paragraph#: " + paragraphs().Count);
        map[level].log(margin + "nested: " + nested().ToString());
        if (nested()) {
            map[level].log(margin + "nestedField:");
            nestedFields().ToList().ForEach(delegate(Field nestedField) {
                nestedField.dump(level, margin + "  ");
            });
        }
        map[level].log(margin + "representative: " + representative().ToString());
        if (representative()) {
            map[level].log(margin + "alternatives:");
            alternatives().ToList().ForEach(delegate(Field alternative) {
                alternative.dump(level, margin + "  ");
            });
        }
    }
	
    /// <summary>
    /// Defaults to TRACE with an empty title.
    /// </summary>
    public static void dumpFields(List<Field> fields) {
       dumpFields(Level.TRACE, "", fields);    	
    }
    
    public static void dumpFields(Level level, string title, List<Field> fields) {
        // A null or empty list writes nothing at all, not even the >>> and <<< markers.
        if (fields == null || fields.Count == 0) return;
        if (title == null) title = "";
        map[level].log(">>> " + title);
        fields.ForEach(delegate(Field field) {
            field.dump(level);
        });
        map[level].log("<<< " + title);
    }
    
    /// <summary>
    /// A field can be applied only when it exists and has both a target element and a part; any
    /// missing one returns false.
    /// </summary>
    public static bool applyable(Field field) {
        if (field == null ) return false;
        if (field.target() == null) return false;
        if (field.part() == null) return false;
        return true;
    }
}    
}

namespace landenex.ooxlib.structures.wml {

using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Xml.Linq;

using landenex.ooxlib.compat;
using landenex.ooxlib.structures.wml.fieldcode;
using landenex.ooxlib.opc.packages;
using landenex.ooxlib.opc.parts.xlinq;
using NLog;

/// <summary>
/// Holds one field's state as collected from the XML and its tokenized instruction; Field and the
/// collectors fill it in through target, alternative, decideName and tokenize.
/// </summary>
public abstract class FieldDefinition {
    private static Logger log = LogManager.GetCurrentClassLogger();
    
    /// <summary>
    /// WordprocessingML main namespace; every W_ name below is built from it so comparisons against
    /// parsed element names match.
    /// </summary>
    protected static XNamespace W = XLinq.xnamespaceOf("http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    protected static XName W_FLDCHAR = XLinq.xnameOf(W, "fldChar");
	protected static XName W_FLDCHARTYPE = XLinq.xnameOf(W, "fldCharType");
	protected static XName W_INSTRTEXT = XLinq.xnameOf(W, "instrText");
	protected static XName W_FLDSIMPLE = XLinq.xnameOf(W, "fldSimple");
	protected static XName W_P = XLinq.xnameOf(W, "p");
	protected static XName W_R = XLinq.xnameOf(W, "r");
	protected static XName W_RPR = XLinq.xnameOf(W, "rPr");
	protected static XName W_T = XLinq.xnameOf(W, "t");
	protected static XName W_TAB = XLinq.xnameOf(W, "tab");
	protected static XName W_BR = XLinq.xnameOf(W, "br");
	protected static XName W_SDTCONTENT = XLinq.xnameOf(W, "sdtContent");
	/// <summary>
	/// Shared static list, so any change made to it is seen by every user.
	/// </summary>
	protected static List<XElement> EMPTY_LIST = new List<XElement>();
    
	private Field _parent;
	/// <summary>
	/// The w:t or w:instrText element chosen for this field; applyable requires it to be set.
	/// </summary>
	protected XElement _target;                                            
	protected XElement _parentRun;                                         
	/// <summary>
	/// Where this field sits inside its parent's instruction: 0 means right after the parent's
	/// type, and k means after the parent's k-th argument, as fieldCode reads it.
	/// </summary>
	protected int _insertPosition;                                         
	protected OpenXmlPart _part;
	protected string _decidedName;
    protected object _annotation;
	/// <summary>
	/// Alternatives are kept as a set, so adding the same field twice keeps one entry.
	/// </summary>
	protected global::System.Collections.Generic.List<Field> _nestedFields = new List<Field>();
	protected LinkedHashSet<Field> _alternatives = new LinkedHashSet<Field>();
	protected StringBuilder fieldString = new StringBuilder();
	protected StringBuilder textString = new StringBuilder();
    
    /// <summary>
    /// The constructor seeds this with the starting paragraph; a field that spans more paragraphs
    /// has more entries, which is what splitted tests.
    /// </summary>
    private LinkedHashSet<XElement> _paragraphs = new LinkedHashSet<XElement>();
    /// <summary>
    /// Starts as the shared EMPTY result, so type() returns "" and tokens() is empty until tokenize
    /// is called.
    /// </summary>
    private FieldTokenizeResult _tokenizeResult = FieldTokenizeResult.EMPTY;
    
    public FieldDefinition(OpenXmlPart part, XElement paragraph, int insertPosition = 0, Field parent = null) {
        _part = part;
        // The paragraph is added even when null, so paragraphs().Count is at least one right after
        // construction.
        _paragraphs.Add(paragraph);
        _insertPosition = insertPosition;
        _parent = parent;
    }

    public virtual bool splitted() {
        return _paragraphs.Count > 1;
    }
    
    public Field parent() {
        return _parent;
    }
    
    public XElement target() {
        return _target;
    }
    
    public void target(XElement _target) {
        this._target = _target;
    }
    
    public List<Field> nestedFields() {
        return _nestedFields;
    }
    
    public bool nested() {
        return _nestedFields != null && _nestedFields.Count > 0;
    }
    
    public LinkedHashSet<Field> alternatives() {
        return _alternatives;
    }
    
    public void alternative(Field field) {
        _alternatives.Add(field);
    }
    
    /// <summary>
    /// A field counts as representative once at least one alternative has been added to it.
    /// </summary>
    public bool representative() {
        return _alternatives.Count > 0;
    }
    
    public int insertPosition() {
        return _insertPosition;
    }
    
    public string instr() {
        return fieldString.ToString();
    }
    
    public string text() {
        return textString.ToString();
    }
    
    /// <summary>
    /// Layout is "{ TYPE ", then nested fields with insertPosition 0, then each argument followed
    /// by nested fields whose insertPosition equals its 1-based index, then " }"; for type IF,
    /// arguments x, =, y and one nested field at position 1, the result is "{ IF x { ... } = y }".
    /// Nested fields whose insertPosition is beyond the argument count are left out.
    /// </summary>
    public string fieldCode() {
        string type = this.type();
        StringBuilder result = new StringBuilder();  
        
        result.Append("{ ");
        // An empty type appends nothing, so the output then begins with "{ " followed by the space
        // before the first argument.
        result.Append(type == null || type.Length == 0 ? "" : FieldTokenizeResult.escapeAndQuote(type, true));
      
        if (_nestedFields != null && _nestedFields.Count > 0) {
            foreach (Field nestedField in _nestedFields) {
                if (nestedField.insertPosition() == 0) {
                    result.Append(" ");
                    result.Append(nestedField.fieldCode());
                }
            }
        }
      
        // The loop bound is the token count, and arguments() is built from the same tokens, so
        // both views stay aligned.
        int numberOfArguments = arguments() == null ? 0 : tokens().Count;
        for (int index = 0; index < numberOfArguments; index++) {
            string argument = FieldTokenizeResult.escapeAndQuote(tokens()[index]._string, tokens()[index]._escaped);
            result.Append(" ");
            result.Append(argument);
            foreach (Field nestedField in _nestedFields) {
                if (nestedField.insertPosition() == index + 1) {
                    result.Append(" ");
                    result.Append(nestedField.fieldCode());
                }
            }
        }
        result.Append(" }");
        return result.ToString();
    }
    
    public OpenXmlPart part() {
        return _part;
    }
    
    /// <summary>
    /// Returns the first entry the paragraph set enumerates, or null if the set is empty.
    /// </summary>
    public XElement paragraph() {
        if (_paragraphs.Count == 0) return null;
        return _paragraphs.ToList().FirstOrDefault();
    }
    
    public LinkedHashSet<XElement> paragraphs() {
        return _paragraphs;
    }
    
    public string decidedName() {
        return _decidedName;
    }
    
    /// <summary>
    /// The same name is pushed into each alternative, which in turn pushes it to its own
    /// alternatives, so a representative and every field reached through its alternatives share one
    /// name.
    /// </summary>
    public void decideName(string _decidedName) {
        this._decidedName = _decidedName;
        _alternatives.ToList().ForEach(delegate(Field _alternative) {
            _alternative.decideName(_decidedName);
        });
    }
    
    public object annotation() {
        return _annotation;
    }
    
    public void annotate(object _annotation) {
        this._annotation = _annotation;
    }
    
    /// <summary>
    /// A null or empty instruction resets the result to EMPTY.
    /// </summary>
    public void tokenize(string field) {
        _tokenizeResult = FieldTokenizeResult.of(field);
    }
     
    public string type() {
        return _tokenizeResult.type();
    }
    
    public string[] arguments() {
        // Drops the escape hints and keeps only the token strings, in the same order as tokens().
        return tokens().Select(delegate (FieldTokenizeResult.StringWithHint s) {
            return s._string;	
        }).ToArray();
    }
    
    public List<FieldTokenizeResult.StringWithHint> tokens() {
        return _tokenizeResult.tokens();
    }
}
}

namespace landenex.ooxlib.structures.wml {
using global::System;
using global::System.Text;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Xml.Linq;

using landenex.ooxlib.structures.wml.fieldcode;
using NLog;
	
/// <summary>
/// Splits a field instruction into its type and argument tokens, and turns tokens back into
/// instruction text with quoting and escaping.
/// </summary>
public class FieldTokenizeResult {
    private static Logger log = LogManager.GetCurrentClassLogger();
    
    /// <summary>
    /// Shared result for null, empty or token-less input, with type "" and no tokens.
    /// </summary>
    public static FieldTokenizeResult EMPTY = FieldTokenizeResult.by("", new List<StringWithHint>());
	
	/// <summary>
	/// A token's text plus a flag saying whether its escapable characters should be written back
	/// with a backslash.
	/// </summary>
	public class StringWithHint {
		public string _string;
		public bool _escaped;
		public StringWithHint(string _string
				, bool _escaped = false) {
			this._string = _string;
			this._escaped = _escaped;
		}
	}
	
	private string _type;
	
	private List<StringWithHint> _tokens;
		
	private FieldTokenizeResult(string type, List<StringWithHint> tokens) {
		this._type = type;
		this._tokens = tokens;
	}
    
	public string type() {
		return _type;
	}
	
	public List<StringWithHint> tokens() {
		return _tokens;
	}
	
	public static FieldTokenizeResult by(string type, List<StringWithHint> tokens) {
		return new FieldTokenizeResult(type, tokens);
	}
	
    /// <summary>
    /// A switch is an unescaped token of exactly two characters starting with a backslash, such as
    /// "\h"; longer tokens or escaped ones are ordinary arguments.
    /// </summary>
    public static bool isSwitch(StringWithHint token) {
        return !token._escaped
            && token._string != null
            && token._string[0] == '\\'
            && token._string.Length == 2;
    }
    
	/// <summary>
	/// If the tokenizer yields A, B, C, the type is A and the tokens are B and C; if A is a switch,
	/// the type is "" and all three tokens are kept as arguments.
	/// </summary>
	public static FieldTokenizeResult of(string field) {
		if (field == null || field.Length == 0) return EMPTY;
		
        Tokenizer t = new Tokenizer(false);
        t.tokenize(field);
        List<StringWithHint> tokens = t.tokens();
		if (tokens.Count == 0) return EMPTY;
        if (isSwitch(tokens[0])) 
            return by("", tokens);
        else
            return by(tokens[0]._string, tokens.GetRange(1, tokens.Count - 1));
	}
    
    /// <summary>
    /// Joins the tokens with single spaces, each quoted and escaped by the overload below.
    /// </summary>
    public static string escapeAndQuote(List<StringWithHint> tokens) {
        StringBuilder sb = new StringBuilder();
        for (int index = 0, count = tokens.Count; index < count; index++) {
            if (index > 0) sb.Append(" ");
            sb.Append(escapeAndQuote(tokens[index]._string, tokens[index]._escaped));
        }
        return sb.ToString();
    }
    
	/// <summary>
	/// Null or empty tokens become a pair of double quotes so they still count as one argument on
	/// reparse. Whitespace anywhere wraps the whole token in quotes, and characters
	/// State.needsEscape flags get a backslash only when escaped is true; for example "a b" with
	/// escaped false becomes "a b" wrapped in double quotes.
	/// </summary>
	public static string escapeAndQuote(string token, bool escaped) {
		if (token == null || token.Length == 0) return "\"\"";
		
        bool needsQuote = false;
		StringBuilder sb = new StringBuilder(); 
        foreach (char c in token.ToCharArray()) {
            if (State.whitespace(c))
				needsQuote = true;
            if (State.needsEscape(c) && escaped)
				sb.Append('\\');
			sb.Append(c);
		}
		if (needsQuote) {
			sb.Insert(0, '"');
			sb.Append('"');
        }
        return sb.ToString(); 
    }
    
    public string toString() {
        StringBuilder sb = new StringBuilder();
        sb.Append("type = ");
        sb.Append(_type);
        sb.Append(", ");
        sb.Append("arguments = ");
        sb.Append(DeepToString(_tokens.ToArray()));
        return sb.ToString();
    }
    
    /// <summary>
    /// Items that are IEnumerable&lt;object&gt; are expanded recursively; other items use their
    /// ToString, null items are dropped, and the rest are joined with ", " inside braces, so two
    /// tokens print as {t1, t2}.
    /// </summary>
    private static string DeepToString(Object[] array) {
        var tokens = array.Select(item => {
            IEnumerable<object> enumerableItem = item as IEnumerable<Object>;
            if (enumerableItem != null) {
                return DeepToString(item as Object[]);
            } else {
                return item == null ? null : item.ToString();
            }
        }).Where(item => {
            return item != null;
        });

        var contents = tokens.Select(r => {
            return r.ToString();
        });
        return "{" + string.Join(", ", contents) + "}";
    }
}
}
