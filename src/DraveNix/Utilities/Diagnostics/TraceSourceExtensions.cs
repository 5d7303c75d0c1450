/*
 * Creates trace sources named after the calling code's namespace and writes events whose numeric
 * IDs come from enum values, so each kind of message can be an enum member.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DraveNix.Utilities.Diagnostics
{
    /// <summary>
    /// <see cref="TraceSource"/> のための拡張メソッドを提供します。
    /// </summary>
    public static class TraceSourceExtensions
    {
        /// <summary>
        /// 呼び出し元の名前空間を名前とする <see cref="TraceSource"/> を作成します。
        /// </summary>
        /// <param name="defaultLevel">既定のトレースレベル。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TraceSource CreateCurrentNamespaceTraceSource(SourceLevels defaultLevel)
        {
            // Frame 1 is the direct caller only because NoInlining keeps this method in a frame of
            // its own; when no method or declaring type is found, the name falls back to this
            // class's namespace.
            var caller = new StackFrame(1, false).GetMethod()?.DeclaringType;
            return new TraceSource(caller?.Namespace ?? typeof(TraceSourceExtensions).Namespace, defaultLevel);
        }

        public static void TraceInformation(this TraceSource source, Enum id, string format, params object[] args)
        {
            // Convert.ToInt32 takes the enum's numeric value, e.g. a member defined as 3 becomes
            // event ID 3; a null id becomes 0.
            source.TraceEvent(TraceEventType.Information, Convert.ToInt32(id), format, args);
        }

        public static void TraceWarning(this TraceSource source, Enum id, string format, params object[] args)
        {
            source.TraceEvent(TraceEventType.Warning, Convert.ToInt32(id), format, args);
        }

        public static void TraceError(this TraceSource source, Enum id, string format, params object[] args)
        {
            source.TraceEvent(TraceEventType.Error, Convert.ToInt32(id), format, args);
        }
    }
}
