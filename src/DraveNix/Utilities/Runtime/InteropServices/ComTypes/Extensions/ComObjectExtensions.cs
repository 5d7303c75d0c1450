/*
 * Gives any reference-type COM object two fluent helpers: a disposable that releases it in a using
 * block, and an AddRef that returns the same object.
 */
using System;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes.Extensions
{
    public static class ComObjectExtensions
    {
        /// <summary>
        /// 建立一個IDispose，可用using 方式自動Release COM OBJECT。
        /// </summary>
        public static IDisposable ToComRelease<T>(this T com, bool forceCreate = false) where T : class
        {
            return ComObjectReleaser.Create(com, forceCreate);
        }

        public static T ComAddRef<T>(this T com) where T : class
        {
            MarshalExtensions.AddRefComObject(com);
            return com;
        }
    }
}
