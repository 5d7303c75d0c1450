/*
 * Wraps another IInternalConfigHost and forwards each of its members unchanged, so the
 * configuration system behaves as it would with the wrapped host. In addition, GetStreams and
 * SetStreams read and replace a "_streams" member of the wrapped host through RefrectUtils, typed
 * as HybridDictionary. All results, capability flags and errors come from the wrapped host.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security;
using System.Configuration.Internal;
using DraveNix.Utilities.Configuration.Internal.IO;

namespace DraveNix.Utilities.Configuration.Internal {
    internal class UpdateConfigHost : IInternalConfigHost {
        /// <summary>
        /// Set once by the constructor; a null target is accepted there, but every member then
        /// throws NullReferenceException.
        /// </summary>
        private readonly IInternalConfigHost target = null;

        public UpdateConfigHost(IInternalConfigHost target) {
            this.target = target;
        }

        /// <summary>
        /// The capability flags are reported exactly as the wrapped host reports them, so the
        /// configuration system makes the same choices about notifications, refresh and locations.
        /// </summary>
        public bool SupportsChangeNotifications { get { return target.SupportsChangeNotifications; } }
        public bool SupportsRefresh { get { return target.SupportsRefresh; } }
        public bool SupportsPath { get { return target.SupportsPath; } }
        public bool SupportsLocation { get { return target.SupportsLocation; } }
        public bool IsRemote { get { return target.IsRemote; } }

        public object CreateConfigurationContext(string configPath, string locationSubPath) { return target.CreateConfigurationContext(configPath, locationSubPath); }
        public object CreateDeprecatedConfigContext(string configPath) { return target.CreateDeprecatedConfigContext(configPath); }
        public string DecryptSection(string encryptedXml, ProtectedConfigurationProvider protectionProvider, ProtectedConfigurationSection protectedConfigSection) { return target.DecryptSection(encryptedXml, protectionProvider, protectedConfigSection); }
        public void DeleteStream(string streamName) { target.DeleteStream(streamName); }
        public string EncryptSection(string clearTextXml, ProtectedConfigurationProvider protectionProvider, ProtectedConfigurationSection protectedConfigSection) { return target.EncryptSection(clearTextXml, protectionProvider, protectedConfigSection); }
        public string GetConfigPathFromLocationSubPath(string configPath, string locationSubPath) { return target.GetConfigPathFromLocationSubPath(configPath, locationSubPath); }
        public Type GetConfigType(string typeName, bool throwOnError) { return target.GetConfigType(typeName, throwOnError); }
        public string GetConfigTypeName(Type t) { return target.GetConfigTypeName(t); }
        /// <summary>
        /// Both out values are assigned by the wrapped host and passed straight back.
        /// </summary>
        public void GetRestrictedPermissions(IInternalConfigRecord configRecord, out PermissionSet permissionSet, out bool isHostReady) { target.GetRestrictedPermissions(configRecord, out permissionSet, out isHostReady); }
        public string GetStreamName(string configPath) { return target.GetStreamName(configPath); }
        public string GetStreamNameForConfigSource(string streamName, string configSource) { return target.GetStreamNameForConfigSource(streamName, configSource); }
        public object GetStreamVersion(string streamName) { return target.GetStreamVersion(streamName); }
        /// <summary>
        /// Returns the wrapped host's disposable unchanged; the caller is responsible for disposing
        /// it.
        /// </summary>
        public IDisposable Impersonate() { return target.Impersonate(); }
        public void Init(IInternalConfigRoot configRoot, params object[] hostInitParams) { target.Init(configRoot, hostInitParams); }
        /// <summary>
        /// locationSubPath is forwarded by reference, so any change the wrapped host makes reaches
        /// the caller, as do the out paths.
        /// </summary>
        public void InitForConfiguration(ref string locationSubPath, out string configPath, out string locationConfigPath, IInternalConfigRoot configRoot, params object[] hostInitConfigurationParams) { target.InitForConfiguration(ref locationSubPath, out configPath, out locationConfigPath, configRoot, hostInitConfigurationParams); }
        public bool IsAboveApplication(string configPath) { return target.IsAboveApplication(configPath); }
        public bool IsConfigRecordRequired(string configPath) { return target.IsConfigRecordRequired(configPath); }
        public bool IsDefinitionAllowed(string configPath, ConfigurationAllowDefinition allowDefinition, ConfigurationAllowExeDefinition allowExeDefinition) { return target.IsDefinitionAllowed(configPath, allowDefinition, allowExeDefinition); }
        public bool IsFile(string streamName) { return target.IsFile(streamName); }
        public bool IsFullTrustSectionWithoutAptcaAllowed(IInternalConfigRecord configRecord) { return target.IsFullTrustSectionWithoutAptcaAllowed(configRecord); }
        public bool IsInitDelayed(IInternalConfigRecord configRecord) { return target.IsInitDelayed(configRecord); }
        public bool IsLocationApplicable(string configPath) { return target.IsLocationApplicable(configPath); }
        public bool IsSecondaryRoot(string configPath) { return target.IsSecondaryRoot(configPath); }
        public bool IsTrustedConfigPath(string configPath) { return target.IsTrustedConfigPath(configPath); }
        public System.IO.Stream OpenStreamForRead(string streamName) { return target.OpenStreamForRead(streamName); }
        public System.IO.Stream OpenStreamForRead(string streamName, bool assertPermissions) { return target.OpenStreamForRead(streamName, assertPermissions); }
        /// <summary>
        /// writeContext is forwarded by reference, so the context the wrapped host sets when
        /// opening is the one the caller later hands to WriteCompleted.
        /// </summary>
        public System.IO.Stream OpenStreamForWrite(string streamName, string templateStreamName, ref object writeContext) { return target.OpenStreamForWrite(streamName, templateStreamName, ref writeContext); }
        public System.IO.Stream OpenStreamForWrite(string streamName, string templateStreamName, ref object writeContext, bool assertPermissions) { return target.OpenStreamForWrite(streamName, templateStreamName, ref writeContext, assertPermissions); }
        public bool PrefetchAll(string configPath, string streamName) { return target.PrefetchAll(configPath, streamName); }
        public bool PrefetchSection(string sectionGroupName, string sectionName) { return target.PrefetchSection(sectionGroupName, sectionName); }
        public void RequireCompleteInit(IInternalConfigRecord configRecord) { target.RequireCompleteInit(configRecord); }
        /// <summary>
        /// The object returned by the wrapped host is passed back unchanged; the same callback must
        /// be given to StopMonitoringStreamForChanges.
        /// </summary>
        public object StartMonitoringStreamForChanges(string streamName, StreamChangeCallback callback) { return target.StartMonitoringStreamForChanges(streamName, callback); }
        public void StopMonitoringStreamForChanges(string streamName, StreamChangeCallback callback) { target.StopMonitoringStreamForChanges(streamName, callback); }
        public void VerifyDefinitionAllowed(string configPath, ConfigurationAllowDefinition allowDefinition, ConfigurationAllowExeDefinition allowExeDefinition, IConfigErrorInfo errorInfo) { target.VerifyDefinitionAllowed(configPath, allowDefinition, allowExeDefinition, errorInfo); }
        public void WriteCompleted(string streamName, bool success, object writeContext) { target.WriteCompleted(streamName, success, writeContext); }
        public void WriteCompleted(string streamName, bool success, object writeContext, bool assertPermissions) { target.WriteCompleted(streamName, success, writeContext, assertPermissions); }

        /// <summary>
        /// A null result stays null after the cast, while a value that is not a HybridDictionary
        /// throws InvalidCastException.
        /// </summary>
        public HybridDictionary GetStreams() { return (HybridDictionary)RefrectUtils.GetField(target, "_streams"); }
        /// <summary>
        /// Replaces the wrapped host's _streams with the given dictionary; paired with GetStreams,
        /// it lets a caller save the streams and later put them back.
        /// </summary>
        public void SetStreams(HybridDictionary streams) { RefrectUtils.SetField(target, "_streams", streams); }
    }
}
