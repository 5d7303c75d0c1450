/*
 * Writes a description of the machine, the runtime and the host process to the log. Initialize
 * runs the print steps in a fixed order. Operating system, CLR and process identity go out at
 * Info, while memory figures and load paths are written at Debug and skipped entirely when Debug
 * is off, which also avoids the WMI query. Assembly selects whose build runtime and location are
 * reported; when it is unset, the assembly containing this class is used.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Reflection;
using Microsoft.Win32;
using NLog;

namespace SVFCloud.Init
{
    public class SystemInfoPrintInitializer : IApplicationInitializer
    {
        private static ILogger logger = LogManager.GetCurrentClassLogger();

        public Assembly Assembly { get; set; }

        public void Initialize()
        {
            PrintOSInfo();
            PrintMemory();
            PrintCLR();
            PrintProcess();
            PrintCodeBase();
        }

        private void PrintOSInfo()
        {
            var os = Environment.OSVersion;
            logger.Info("OSVersion: {0}", os.VersionString);
            logger.Info("ServicePack: {0}", os.ServicePack);
            logger.Info("Platform: {0}", os.Platform);
            logger.Info("64Bit: {0}", Environment.Is64BitOperatingSystem);
            logger.Info("ProcessArchitecture: {0}", Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE"));
            // PROCESSOR_ARCHITEW6432 exists only for a 32-bit process on 64-bit Windows, so this
            // line appears just then and shows the machine's native architecture.
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432") != null)
            {
                logger.Info("ProcessArchitectureWow64: {0}", Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"));
            }
            logger.Info("ProcessorCount: {0}", Environment.ProcessorCount);
        }

        private void PrintMemory()
        {
            // Returning before the WMI query saves its cost when Debug lines would be dropped
            // anyway.
            if (!logger.IsDebugEnabled) { return; }

            // Every instance returned is logged; WMI reports these memory properties in kilobytes,
            // hence the KB suffix.
            using (var os = new ManagementClass("Win32_OperatingSystem"))
            {
                foreach (var mo in os.GetInstances())
                {
                    // Each ManagementObject is disposed right after its values are read.
                    using (mo)
                    {
                        logger.Debug("Total Visible Memory: {0}KB", mo["TotalVisibleMemorySize"]);
                        logger.Debug("Free Physical Memory: {0}KB", mo["FreePhysicalMemory"]);
                        logger.Debug("Total Virtual Memory: {0}KB", mo["TotalVirtualMemorySize"]);
                        logger.Debug("Free Virtual Memory: {0}KB", mo["FreeVirtualMemory"]);
                    }
                }
            }
        }

        private void PrintCLR()
        {
            logger.Info("CLR: {0}({1})", 
                        System.Runtime.InteropServices.RuntimeEnvironment.GetSystemVersion(), 
                        Environment.Version);
            // ImageRuntimeVersion is the CLR version the assembly was built against, which can
            // differ from the running CLR logged above.
            logger.Info("BuildCLR: {0}", GetAssembly().ImageRuntimeVersion);
        }

        private void PrintProcess()
        {
            var currentProcess = Process.GetCurrentProcess();
            // MainModule is the process's executable, so the file name and version info describe
            // the host program, not necessarily the assembly set in Assembly.
            var mainModule = currentProcess.MainModule;
            logger.Info("Process File: {0}", mainModule.FileName);
            var versionInfo = mainModule.FileVersionInfo;
            logger.Info("Process CompanyName: {0}", versionInfo.CompanyName);
            logger.Info("Process FileVersion: {0}", versionInfo.FileVersion);
            logger.Info("Process ProductVersion: {0}", versionInfo.ProductVersion);

            if (!logger.IsDebugEnabled) { return; }

            // These counters are in bytes.
            logger.Debug("Process WorkingSet: {0}", currentProcess.WorkingSet64);
            logger.Debug("Process PeakWorkingSet: {0}", currentProcess.PeakWorkingSet64);
            logger.Debug("Process VirtualMemory: {0}", currentProcess.VirtualMemorySize64);
            logger.Debug("Process PeakVirtualMemory: {0}", currentProcess.PeakVirtualMemorySize64);
        }

        private void PrintCodeBase()
        {
            if (!logger.IsDebugEnabled) { return; }

            var assembly = GetAssembly();
            // CodeBase gives the load location as a URI and Location gives it as a file path; the
            // two can differ, for example when assemblies are shadow-copied.
            logger.Debug("Assembly.CodeBase: {0}", assembly.CodeBase);
            logger.Debug("Assembly.Location: {0}", assembly.Location);

            var domain = AppDomain.CurrentDomain;
            logger.Debug("AppDomain.BaseDirectory: {0}", domain.BaseDirectory);
            logger.Debug("AppDomain.RelativeSearchPath: {0}", domain.RelativeSearchPath);
        }

        private Assembly GetAssembly()
        {
            return Assembly ?? Assembly.GetExecutingAssembly();
        }
    }
}
