/*
 * Returns an assembly's file version when that string parses as a Version, and the assembly
 * version otherwise; a null assembly gives null.
 */
using System;
using System.Reflection;
using DraveNix.Utilities.Reflection;

namespace SVFCloud.Reflection
{
    public static class AssemblyExtensions
    {
        public static Version GetFullVersion(this Assembly assembly)
        {
            if (assembly == null)
            {
                return null;
            }

            Version version;
            if (Version.TryParse(assembly.GetFileVersion(), out version))
            {
                return version;
            }
            return assembly.GetVersion();
        }
    }
}
