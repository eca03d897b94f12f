/*
 * Reads the program version stored in a JSON case file and decides whether that file can be
 * loaded. TryGetCaseFileVersionString extracts the raw text, and GetVersion turns it into a
 * Version with at least three parts. IsNewerCaseFileVersion and IsExistingCaseFileVersion then
 * compare that version with the current one and with legacy versions 1.2.0 and 1.4.0, reporting
 * problems through App.ShowMessage.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using STF101.Initialization;

namespace STF101.Interop.CaseSheets.VersionCheck;

public static class CaseFileVersionAnalyzer
{
    public static bool TryGetCaseFileVersionString(string json, out string result)
    {
        // JObject.Parse throws on malformed JSON or when the root is not an object, so such input
        // raises an exception instead of returning false.
        var jObject = JObject.Parse(json);

        // The ApplicationInfo location is tried first; if it is an object without the version
        // value, the RunGeneral location is tried next.
        if (jObject.TryGetValue("ApplicationInfo", out var objRun))
        {
            // A non-object ApplicationInfo ends the search with false, without looking at
            // RunGeneral.
            if (objRun is not JObject jObjRun)
            {
                result = null;
                return false;
            }

            // Look for the version number.
            if (jObjRun.TryGetValue("AssemblyInformationalVersion", out var versionToken) && versionToken is JValue caseFileVersion)
            {
                result = caseFileVersion.Value.ToString();
                return true;
            }
        }
        if (jObject.TryGetValue("RunGeneral", out var objRunGeneral))
        {
            if (objRunGeneral is not JObject jObjRunGeneral) {
                result = null; return false;
            }

            // Look for the version number.
            if (jObjRunGeneral.TryGetValue("VersionProgram", out var legacyVersionToken) && legacyVersionToken is JValue caseFileVersionLegacy)
            {
                result = caseFileVersionLegacy.Value.ToString();
                return true;
            }
        }

        result = null;
        return false;
    }

    public static Version GetVersion(string versionString, bool ignorePatch = false)
    {
        // Only the leading dotted digits are kept, so "1.4.1-beta" becomes "1.4.1". Text that
        // doesn't start with a digit is left unchanged, and Version.Parse throws on it.
        var toVersionString = new Regex("^([0-9]+([.][0-9]+)*).*$", RegexOptions.IgnoreCase)
            .Replace(versionString, "$1");
        var dots = toVersionString.ToCharArray().Count(c => c == '.');
        // Pads the string to three parts, so "2" becomes "2.0.0" and "1.2" becomes "1.2.0". With
        // ignorePatch, "1.4.1" becomes "1.4.0". Four-part strings with three dots pass through
        // unchanged, even with ignorePatch.
        switch (dots)
        {
            case 2 when ignorePatch:
                toVersionString = toVersionString.Substring(0, toVersionString.LastIndexOf('.')) + ".0";
                break;
            case 0:
                toVersionString += ".0.0";
                break;
            case 1:
                toVersionString += ".0";
                break;
        }

        return Version.Parse(toVersionString);
    }

    public static bool IsNewerCaseFileVersion(Version caseFileVersion, Version currentVersion)
    {
        // Drops the patch part so that 1.2.x and 1.4.x match the legacy list; for example, 1.4.1
        // becomes 1.4.0, which equals new Version(1, 4, 0).
        bool ValidateLegacyModelConversion()
        {
            // Limit the scope based on what information was available.
            // This version, and later when we fixed the missing support for V1.4, we ignore the patch version.
            var caseFileVersionShort = GetVersion(caseFileVersion.ToString(), ignorePatch: true);

            Version[] legacyVersions =
            {
                new Version(1, 2, 0),
                new Version(1, 4, 0),
            };

            return legacyVersions.Any(item => item.Equals(caseFileVersionShort));
        }

        // Only older files are checked; equal or newer versions return true without a message.
        if (caseFileVersion.CompareTo(currentVersion) < 0)
        {
            if (ValidateLegacyModelConversion())
            {
                App.ShowMessage($"The case you're loading is currently running on an older version ({caseFileVersion}). Automatic conversion is available.", DialogType.Info);
            }
            else
            {
                // Force existing full version to only major and minor. Removing revision.
                App.ShowMessage($"There is no automatic conversion support from version {caseFileVersion.Major}.{caseFileVersion.Minor}", DialogType.Error);
                return false;
            }
        }
        return true;
    }

    public static bool IsExistingCaseFileVersion(Version caseFileVersion)
    {
        // Version.Equals compares every part, so only an exact match counts; a two-part 1.2 has no
        // build number and does not equal new Version(1, 2, 0).
        bool[] isKnownVersion =
        {
            caseFileVersion.Equals(Defaults.CurrentConfiguration.CaseFileVersion), // Any version equal to the one defined in Defaults.
            caseFileVersion.Equals(new Version(1, 2, 0)), // SharedProject 1.2 or 1.2.1 casefile version.
            caseFileVersion.Equals(new Version(1, 4, 0)), // SharedProject 1.4 or 1.4.1 casefile version.
        };

        var isNewVersion = isKnownVersion.Any(isVersion=>isVersion);

        // The error message shows only the major and minor parts of the rejected version.
        if (!isNewVersion)
        {
            App.ShowMessage($"Version {caseFileVersion.Major}.{caseFileVersion.Minor} no longer supported in {ResourceAssembly.AssemblyProduct}.", DialogType.Error);
        }
        return isNewVersion;
    }
}
