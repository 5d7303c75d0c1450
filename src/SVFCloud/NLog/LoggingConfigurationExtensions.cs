/*
 * Renders a configuration variable's layout against an empty log event to get its text; unknown
 * names throw from the lookup.
 */
using NLog.Config;
using NLog.Layouts;

namespace SVFCloud.NLog
{
    public static class LoggingConfigurationExtensions
    {
        public static string GetVariableValue(this LoggingConfiguration config, string name)
        {
            var variable = config.Variables[name];
            return variable.Render(new global::NLog.LogEventInfo());
        }
    }
}
