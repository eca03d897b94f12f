using System.Reflection;
using System.Runtime.CompilerServices;
using log4net;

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
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RestartLog()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenLog()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static GlobalLogging()
        {
            // log4net returns the same logger for the same name. Any other GetLogger call using
            // the assembly name, "STF101" or "MelroVel" shares these loggers and their configuration.
            Log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
            LibLog = LogManager.GetLogger("STF101");
            MelroVelLog = LogManager.GetLogger("MelroVel");
        }
    }
}
