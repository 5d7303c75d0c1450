using System;
using System.Reflection;

namespace DraveNix.Utilities.Reflection
{
    /// <summary>
    /// <see cref="Assembly"/> の属性を読む拡張メソッドを提供します。属性がない場合は <c>null</c> を返します。
    /// </summary>
    public static class AssemblyExtensions
    {
        public static string GetFileVersion(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version;
        }

        /// <summary>
        /// Comes from the assembly name rather than from an attribute, so it is the assembly's
        /// identity version, which can differ from the file version string.
        /// </summary>
        public static Version GetVersion(this Assembly assembly)
        {
            return assembly.GetName().Version;
        }

        public static string GetProduct(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
        }

        public static string GetCompany(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;
        }

        public static string GetCopyright(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
        }

        /// <summary>
        /// Returns the informational version text as written, with no parsing.
        /// </summary>
        public static string GetProductVersion(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
        }
    }
}
