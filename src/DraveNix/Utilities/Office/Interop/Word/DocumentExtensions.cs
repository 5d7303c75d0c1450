/*
 * Exposes a Word document's built-in and user-defined property collections as Office Core
 * DocumentProperties by passing the late-bound object Word returns to
 * DocumentPropertiesExtensions.Wrap; a null document gives null without touching Word.
 */
using Microsoft.Office.Interop.Word;
using DraveNix.Utilities.Office.Core;

namespace DraveNix.Utilities.Office.Interop.Word
{
    public static class DocumentExtensions
    {
        /// <summary>
        /// 標準の文書プロパティを返す
        /// </summary>
        /// <param name="document">文書オブジェクト</param>
        /// <returns>文書プロパティオブジェクト</returns>
        public static Microsoft.Office.Core.DocumentProperties GetBuiltInDocumentProperties(this Document document)
        {
            if (document == null)
                return null;
            // The interop property is typed as object, so Wrap is what produces the typed
            // DocumentProperties that callers receive.
            return DocumentPropertiesExtensions.Wrap(document.BuiltInDocumentProperties);
        }

        /// <summary>
        /// ユーザー定義の文書プロパティを返す
        /// </summary>
        /// <param name="document">文書オブジェクト</param>
        /// <returns>文書プロパティオブジェクト</returns>
        public static Microsoft.Office.Core.DocumentProperties GetCustomDocumentProperties(this Microsoft.Office.Interop.Word.Document document)
        {
            if (document == null)
                return null;
            return DocumentPropertiesExtensions.Wrap(document.CustomDocumentProperties);
        }
    }
}
