using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using landenex.ooxlib.compat;
using landenex.validator.landenex;
using landenex.validator.tag;
using landenex.validator.tag.util;
using landenex.validator.wrapper;

namespace landenex.validator.message
{
    /// <summary>
    /// Ｗｏｒｄ帳票テンプレートの検査で見つかった問題点ひとつ。
    /// The text comes from the message key and the arguments; the place is the field and tag
    /// attached through withSomething. The texts are read from
    /// <c>LandeNex.Properties.Resources.msg_docxfc_common_conf</c>, and for Japanese from
    /// <c>msg_docxfc_locale_ja_JP_conf</c>, both in NexProperties key=value form; the order of the
    /// keys in the common file is the message key order.
    /// </summary>
    public sealed class DocxFcMsgObject
    {
        private static NexProperties messages;

        private readonly string msgKey;
        private readonly object[] args;
        private SMField smField;
        private TagObject tag;

        public DocxFcMsgObject(string msgKey, params object[] args)
        {
            this.msgKey = msgKey;
            this.args = args;
        }

        public DocxFcMsgObject withSomething(SMField smField)
        {
            this.smField = smField;
            return this;
        }

        /// <summary>
        /// Any argument may be null; the field is taken from the tag. The attribute's key and value
        /// stand in the message arguments already and are not kept.
        /// </summary>
        public DocxFcMsgObject withSomething(TagObject tag, string attrKey, string attrValue)
        {
            this.tag = tag;
            this.smField = tag == null ? null : tag.getSMField();
            return this;
        }

        public DocxFcMsgObject withSomething(Attrs attrs, string attrKey, string attrValue)
        {
            return withSomething(attrs == null ? null : attrs.getTagObject(), attrKey, attrValue);
        }

        public string getMsgKey()
        {
            return msgKey;
        }

        /// <returns>The field the problem was found in, or null.</returns>
        public SMField getSMField()
        {
            return smField;
        }

        /// <returns>The name of the tag the problem was found in, or null.</returns>
        public string getTagName()
        {
            return tag == null ? null : tag.getName();
        }

        /// <returns>The text of the message in the current UI culture.</returns>
        public string getMessage()
        {
            return getMessage(CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Japanese cultures get the ja_JP text; every culture falls back to the common text, and
        /// an unknown key to the key itself.
        /// </summary>
        public string getMessage(CultureInfo culture)
        {
            NexProperties props = getMessages();
            string text = null;
            if (culture != null && culture.TwoLetterISOLanguageName == "ja")
            {
                text = props.getProperty(msgKey, (string)null, Locales.JAPAN);
            }
            text = text ?? props.getProperty(msgKey, msgKey);
            return string.Format(text, MessageUtil.toMessageObjects(args));
        }

        /// <summary>
        /// The message text followed by the field code it was found in, if any.
        /// </summary>
        public override string ToString()
        {
            return smField == null ? getMessage() : getMessage() + " " + smField;
        }

        /// <summary>
        /// Sorts by the order of the keys in the message file; the sort is stable, and keys the
        /// file lacks go last.
        /// </summary>
        public static List<DocxFcMsgObject> sortByMsgKeyOrder(List<DocxFcMsgObject> list)
        {
            List<string> keys = getMessages().Keys.ToList();
            return list.OrderBy(m => { int i = keys.IndexOf(m.msgKey); return i < 0 ? int.MaxValue : i; }).ToList();
        }

        private static NexProperties getMessages()
        {
            lock (typeof(DocxFcMsgObject))
            {
                if (messages == null)
                {
                    NexProperties props = load(global::LandeNex.Properties.Resources.msg_docxfc_common_conf);
                    props.setLocalePropertiesLoader(new ResourceLocaleLoader());
                    messages = props;
                }
                return messages;
            }
        }

        private static NexProperties load(byte[] conf)
        {
            return NexProperties.createInstance(new StreamReader(new MemoryStream(conf), Encoding.UTF8));
        }

        private sealed class ResourceLocaleLoader : NexProperties.LocalePropertiesLoader
        {
            public NexProperties loadProperties(Locale locale)
            {
                return Locales.JAPAN.Equals(locale) ? load(global::LandeNex.Properties.Resources.msg_docxfc_locale_ja_JP_conf) : null;
            }
        }
    }
}
