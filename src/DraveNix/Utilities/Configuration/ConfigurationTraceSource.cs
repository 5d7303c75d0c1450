/*
 * Holds the single trace source shared by the configuration extension classes, created with
 * SourceLevels.Off.
 */
using System.Diagnostics;
using DraveNix.Utilities.Diagnostics;

namespace DraveNix.Utilities.Configuration
{
    internal static class ConfigurationTraceSource
    {
        public static readonly TraceSource Default =
            TraceSourceExtensions.CreateCurrentNamespaceTraceSource(SourceLevels.Off);
    }
}
