/*
 * Reads and writes members of an internal configuration record object by reflection, addressing
 * each member by name.
 */
namespace DraveNix.Utilities.Configuration.Internal {
    /// <summary>
    /// Reflection wrapper over the internal System.Configuration.ConfigRecordStreamInfo of a
    /// configuration record.
    /// </summary>
    internal class ConfigStreamInfo {
        private readonly object target;

        public ConfigStreamInfo(object target) {
            this.target = target;
        }

        /// <summary>
        /// `nameof` keeps each reflected member name identical to the wrapper member's name.
        /// </summary>
        public string StreamName { get { return (string)RefrectUtils.GetProperty(target, nameof(StreamName)); } }

        public object StreamVersion {
            get { return RefrectUtils.GetProperty(target, nameof(StreamVersion)); }
            set { RefrectUtils.SetProperty(target, nameof(StreamVersion), value); }
        }

        public void ClearStreamInfos() {
            // Invokes the method of the same name on the wrapped object.
            RefrectUtils.InvokeMethod(target, nameof(ClearStreamInfos));
        }
    }
}
