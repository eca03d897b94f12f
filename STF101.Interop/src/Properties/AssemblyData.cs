namespace STF101.Interop.Properties;

using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Version helpers for this assembly; both are NoInlining, so each runs as its own call frame.
/// </summary>
internal static class AssemblyData
{
    /// <param name="includeRevision">When true, the minor revision will be included in the version string</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetVersionString(bool includeRevision = false)
    {
        var version = CurrentAssemblyVersion();
        return includeRevision ? version.ToString(3) : version.ToString(2);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Version CurrentAssemblyVersion()
    {
        return typeof(AssemblyData).Assembly.GetName().Version;
    }
}
