/*
 * Sets up three log4net loggers and one shared log file in the user's temp folder, so that
 * messages from this assembly and from the "STF101" and "MelroVel" sources all land in the same
 * file. The static constructor gets the loggers and then calls Configure, which attaches an
 * appending file appender. SelectLogger maps a source name to one of the three loggers. RestartLog
 * swaps in a fresh, empty file, and OpenLog opens that file for the user.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace STF101.Interop
{
    public static class GlobalLogging
    {
        public static readonly ILog Log;
        internal static readonly ILog LibLog;
        internal static readonly ILog MelroVelLog;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ILog SelectLogger(string targetAssembly)
        {
            // Only an exact, case-sensitive match on "STF101" or "MelroVel" picks a dedicated
            // logger. Any other name, null included, falls back to Log.
            return targetAssembly == LibLog.Logger.Name ? LibLog : targetAssembly == MelroVelLog.Logger.Name ? MelroVelLog : Log;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RestartLog()
        {
            // The repository is shut down first so its appender is closed before the file is
            // deleted. Configure then attaches a new appender that starts a new file.
            LogManager.ShutdownRepository(Assembly.GetExecutingAssembly());
            File.Delete(LogPath);
            Configure();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenLog()
        {
            try
            {
                // A bare file path makes the shell open the log with its associated program. A
                // failure is only logged and does not reach the caller.
                Process.Start(LogPath);
            }
            catch (Exception e)
            {
                Log.Error("Cannot open the log " + LogPath, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static GlobalLogging()
        {
            // log4net returns the same logger for the same name. Any other GetLogger call using
            // the assembly name, "STF101" or "MelroVel" shares these loggers and their configuration.
            Log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
            LibLog = LogManager.GetLogger("STF101");
            MelroVelLog = LogManager.GetLogger("MelroVel");
            // This runs after all three loggers exist, so any of them can write as soon as the
            // class is first used.
            Configure();
        }

        /// <summary>
        /// The log file, in the user's temp folder.
        /// </summary>
        public static string LogPath => Path.Combine(Path.GetTempPath(), "STF101", "STF101.log");

        private static void Configure()
        {
            var layout = new PatternLayout("%date %-5level %logger - %message%newline");
            layout.ActivateOptions();
            // MinimalLock opens the file only for each write, so the log can be read or opened
            // between writes. AppendToFile keeps earlier entries across reconfiguration.
            var appender = new FileAppender { File = LogPath, AppendToFile = true, Layout = layout, LockingModel = new FileAppender.MinimalLock() };
            appender.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(Assembly.GetExecutingAssembly()), appender);
        }
    }
}
