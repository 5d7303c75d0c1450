/*
 * Severity levels for log entries; LogMessage.UNKNOWN uses NONE.
 */
namespace landenex.ooxlib
{
    public enum LogLevel
    {
        NONE,
        TRACE,
        DEBUG,
        INFO,
        WARN,
        ERROR
    }
}
