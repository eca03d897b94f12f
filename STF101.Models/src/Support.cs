/*
 * Collects small helpers: a text-to-enum lookup across a fixed list of enums, a message sink with
 * a message-box default, a single shared defaults instance, the product name read from assembly
 * metadata, and the split of a licence feature name into application and version. The only state
 * they hold is the static MessageSink and the Defaults instance.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace STF101.Utility
{
    public static class Conversion
    {
        /// <summary>
        /// The enums whose member names TryToEnum knows, searched in this order.
        /// </summary>
        private static readonly Type[] KnownEnums = { typeof(MaterialClass), typeof(ForceInputOption) };

        /// <summary>
        /// Finds the first known enum with a member of this name (case ignored).
        /// </summary>
        public static bool TryToEnum(string text, out Type type, out Enum result)
        {
            // The first enum in the list with a matching name wins, so a name present in both
            // enums resolves to MaterialClass.
            foreach (var candidate in KnownEnums)
            {
                // Null text matches nothing and ends in false; other text is trimmed and compared,
                // ignoring case, against each member name.
                var name = text == null ? null : Enum.GetNames(candidate).FirstOrDefault(n => string.Equals(n, text.Trim(), StringComparison.OrdinalIgnoreCase));
                if (name == null) continue;
                type = candidate;
                // Parses the member's exact spelling, not the caller's text.
                result = (Enum)Enum.Parse(candidate, name);
                return true;
            }
            type = null;
            result = null;
            return false;
        }

        public static class Bridge
        {
            /// <summary>
            /// Yields null both for unknown text and for text that first matches a MaterialClass
            /// member, even if ForceInputOption has a member of that name.
            /// </summary>
            public static ForceInputOption? ToAxialForceInputOptionOrNull(string text)
                => TryToEnum(text, out var type, out var result) && type == typeof(ForceInputOption) ? (ForceInputOption)result : (ForceInputOption?)null;
        }
    }
}

namespace STF101.Models.Database
{
    public enum DiameterInputOption { ODName, IDName }

    public enum SteelWallThicknessFabricationToleranceInputOption { Plus, Minus }

    public enum CaseDataFormat { Pressure, InternalOverPressure, ExternalOverPressure, Moment, Temperature, Strain, MeanHoopStrain, Force }
}

namespace STF101.Initialization
{
    public enum DialogType { Info, Warning, Error }

    public static class App
    {
        /// <summary>
        /// Where messages go; a Windows Forms message box unless replaced (tests replace it).
        /// </summary>
        public static Action<string, DialogType> MessageSink { get; set; } = (message, type) => MessageBox.Show(message, ResourceAssembly.AssemblyProduct,
            MessageBoxButtons.OK, type == DialogType.Error ? MessageBoxIcon.Error : type == DialogType.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information);

        /// <summary>
        /// Calls the sink directly, so MessageSink must not be set to null.
        /// </summary>
        public static void ShowMessage(string message, DialogType type) => MessageSink(message, type);
    }

    public class Defaults
    {
        /// <summary>
        /// A single instance, created with the type and shared by every reader.
        /// </summary>
        public static Defaults CurrentConfiguration { get; } = new Defaults();

        /// <summary>
        /// Version written into case files by this release.
        /// </summary>
        public Version CaseFileVersion { get; } = new Version(1, 5, 0);
    }

    public static class ResourceAssembly
    {
        /// <summary>
        /// Falls back to STF101 when the assembly has no product attribute.
        /// </summary>
        public static string AssemblyProduct =>
            typeof(ResourceAssembly).Assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? "STF101";
    }
}

namespace STF101.BiTools
{
    /// <summary>
    /// A product as the licence service knows it: "Application-Version".
    /// </summary>
    public class PotentialProduct
    {
        public PotentialProduct(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; }
        public string Description { get; }

        public static (string Application, string Version) ParseFeatureName(string featureName, bool includeRevision)
        {
            // Splits at the last hyphen, so hyphens inside the application name stay there. For
            // example, "A-B-2.3.1" gives ("A-B", "2.3.1"), or "2.3" without the revision.
            var cut = featureName.LastIndexOf('-');
            // Without a hyphen, the whole name is the application and the version is empty.
            var version = cut < 0 ? "" : featureName.Substring(cut + 1);
            var parts = version.Split('.');
            // Only versions of three or more parts are cut to major.minor, so "2.3" is left as it
            // is.
            if (!includeRevision && parts.Length > 2) version = parts[0] + "." + parts[1];
            return (cut < 0 ? featureName : featureName.Substring(0, cut), version);
        }
    }
}
