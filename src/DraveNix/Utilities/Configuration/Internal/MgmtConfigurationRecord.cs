using System.Configuration.Internal;

namespace DraveNix.Utilities.Configuration.Internal {
    /// <summary>
    /// Reflection wrapper over the internal System.Configuration.MgmtConfigurationRecord behind a
    /// <see cref="System.Configuration.Configuration"/>.
    /// </summary>
    internal class MgmtConfigurationRecord {
        private readonly IInternalConfigRecord target;

        public MgmtConfigurationRecord(IInternalConfigRecord target) {
            this.target = target;
        }

        /// <summary>
        /// Null when the record has no stream info.
        /// </summary>
        public ConfigStreamInfo ConfigStreamInfo {
            get {
                var info = RefrectUtils.GetProperty(target, nameof(ConfigStreamInfo));
                return info == null ? null : new ConfigStreamInfo(info);
            }
        }

        /// <summary>
        /// The record's host; null when the record has none.
        /// </summary>
        public UpdateConfigHost UpdateConfigHost {
            get {
                var host = RefrectUtils.GetProperty(target, "Host") as IInternalConfigHost;
                return host == null ? null : new UpdateConfigHost(host);
            }
        }

        public object MonitorStream(string configKey, string configSource, string streamName) {
            return RefrectUtils.InvokeMethod(target, nameof(MonitorStream), configKey, configSource, streamName);
        }
    }
}
