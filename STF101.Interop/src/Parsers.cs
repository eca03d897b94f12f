/*
 * Converts between the text shown in worksheet cells and the model's option enums, booleans and
 * factors. Parse methods read a cell's text with substring or exact-word tests, and all but
 * ParsePipelineCondition throw ArgumentOutOfRangeException when nothing matches. Each object
 * overload calls its string overload on value.ToString() and returns the result boxed, in some
 * cases as a different type. Map methods go the other way, turning an enum or bool into display
 * text, with COMMONCONSTANTS.NOTAPPLICABLE for anything that does not fit. Several Map outputs are
 * text that the matching Parse method reads back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using STF101.Models.Database;
using STF101.Interop.Constants;

namespace STF101.Interop
{
    /// <summary>
    /// Hidden from COM export. Every Parse method dereferences its argument first, so a null
    /// argument throws NullReferenceException rather than ArgumentOutOfRangeException. The Map
    /// methods that take an object accept null and return COMMONCONSTANTS.NOTAPPLICABLE.
    /// </summary>
    [ComVisible(false)]
    public static class Parsers
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ToleranceType? ParseSteelWallThicknessFabricationToleranceInputOption(string value)
        {
            // Contains here is an ordinal, case-sensitive test, so "plus" in lower case does not
            // match, and text with neither word throws. The tests run in order, with Plus checked
            // first.
            if (value.Contains("Plus"))
            {
                return ToleranceType.Plus;
            }
            else if (value.Contains("Minus"))
            {
                return ToleranceType.Minus;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseSteelWallThicknessFabricationToleranceInputOption(object value)
        {
            // Whatever the cell holds is turned into text first, so a number or a bool reaches the
            // string parser as its ToString form and throws there unless that text contains Plus
            // or Minus.
            var val = ParseSteelWallThicknessFabricationToleranceInputOption(value.ToString());
            switch (val)
            {
                case ToleranceType.Plus:
                    return SteelWallThicknessFabricationToleranceInputOption.Plus;

                case ToleranceType.Minus:
                    return SteelWallThicknessFabricationToleranceInputOption.Minus;
                // PlusMinus, NA and null get no option of their own; they leave the switch and
                // take the Plus option returned at the end.
                case ToleranceType.PlusMinus:
                case ToleranceType.NA:
                case null:
                    break;
                default:
                    // Any ToleranceType value not listed above lands here and throws, with the
                    // value carried in the exception.
                    throw new ArgumentOutOfRangeException(nameof(val), val, null);
            }

            return SteelWallThicknessFabricationToleranceInputOption.Plus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DiameterType? ParseSteelDiameterInputOption(string value)
        {
            // OD is tested before ID, and both tests are case-sensitive, so text that holds both,
            // such as "OD/ID", yields OD.
            if (value.Contains("OD"))
            {
                return DiameterType.OD;
            }
            else if (value.Contains("ID"))
            {
                return DiameterType.ID;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseSteelDiameterInputOption(object value)
        {
            // The model's DiameterType becomes the DiameterInputOption member the sheet uses.
            // MapDiameterType accepts either enum, so both forms map back to "ID" or "OD".
            var val = ParseSteelDiameterInputOption(value.ToString());
            switch (val)
            {
                case DiameterType.OD:
                    return DiameterInputOption.ODName;
                case DiameterType.ID:
                    return DiameterInputOption.IDName;
                // NA and null fall through to the ODName returned after the switch.
                case DiameterType.NA:
                case null:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(val), val, null);
            }

            return DiameterInputOption.ODName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PipelineCondition? ParsePipelineCondition(string value)
        {
            // Only the word "incomplete", in any case, selects Incomplete. Every other text, the
            // empty string included, becomes Corroded, so this parser never throws on unmatched
            // text and never returns null.
            return value.ToLower().Contains("incomplete") ? PipelineCondition.Incomplete : PipelineCondition.Corroded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LinerType? ParseLinerType(string value)
        {
            // The two phrases are exactly the ones MapLinerType writes, and the test is
            // case-sensitive, so a written value reads back as the same LinerType.
            if (value.Contains("Mechanically in contact"))
            {
                return LinerType.MechAttached;
            }
            else if (value.Contains("Not in contact"))
            {
                return LinerType.NotAttached;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ParseOnOffToBool(string value)
        {
            // Trimmed text equal to On or Off, ignoring case, gives true or false: "ON " gives
            // true, while "Onn" throws.
            return ParseWords(value, "On", "Off");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParsePipelineCondition(object value)
        {
            // Unlike the tolerance and diameter overloads, this returns the PipelineCondition
            // itself, boxed, rather than a member of another enum.
            var val = ParsePipelineCondition(value.ToString());
            switch (val)
            {
                case PipelineCondition.Corroded:
                    return PipelineCondition.Corroded;
                case PipelineCondition.Incomplete:
                    return PipelineCondition.Incomplete;
                case null:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(val), val, null);
            }

            return PipelineCondition.Corroded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseLinerType(object value)
        {
            // Returns the LinerType itself, boxed. Text that matches neither phrase has already
            // thrown in the string overload.
            var val = ParseLinerType(value.ToString());
            switch (val)
            {
                case LinerType.MechAttached:
                    return LinerType.MechAttached;

                case LinerType.NotAttached:
                    return LinerType.NotAttached;
                case null:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(val), val, null);
            }

            return LinerType.MechAttached;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SafetyClass? ParseSafetyClass(string value)
        {
            // Normal is tested before High, and the tests are case-sensitive, so "NORMAL" or
            // "normal" throw.
            if (value.Contains("Normal"))
            {
                return SafetyClass.NORMAL;
            }
            else if (value.Contains("High"))
            {
                return SafetyClass.HIGH;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseSafetyClass(object value)
        {
            // This overload gives back the display strings "Normal" and "High", not the
            // SafetyClass value.
            var val = ParseSafetyClass(value.ToString());
            switch (val)
            {
                case SafetyClass.NORMAL:
                    return "Normal";
                case SafetyClass.HIGH:
                    return "High";
                case null:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(val), val, null);
            }

            return "Normal";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double? ParseManufacturingFactor(string process)
        {
            // The text is lowercased before each test, so case is ignored; text with neither word
            // throws.
            if (process.ToLower().Contains("seam"))
            {
                return 1.0;
            }
            else if (process.ToLower().Contains("less"))
            {
                return 0.85;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(process));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MaterialClass? ParseMaterialClass(string text)
        {
            // Upper-casing makes the tests case-insensitive. They run in the order LETHAL, PUP,
            // CONTAINMENT, so text naming two classes gets the earlier one: "Pup containment"
            // gives PUP.
            if (text.ToUpper().Contains("LETHAL"))
            {
                return MaterialClass.LETHAL;
            }
            else if (text.ToUpper().Contains("PUP"))
            {
                return MaterialClass.PUP;
            }
            else if (text.ToUpper().Contains("CONTAINMENT"))
            {
                return MaterialClass.CONTAINMENT;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(text));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseMaterialClass(object value)
        {
            // Returns the MaterialClass itself, boxed. MapMaterialClass writes the member name,
            // which this parser reads back.
            var val = ParseMaterialClass(value.ToString());
            switch (val)
            {
                case MaterialClass.LETHAL:
                    return MaterialClass.LETHAL;
                case MaterialClass.PUP:
                    return MaterialClass.PUP;
                case MaterialClass.CONTAINMENT:
                    return MaterialClass.CONTAINMENT;
                case null:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(val), val, null);
            }

            return MaterialClass.LETHAL;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MomentInputOption? ParseMomentType(string text)
        {
            // The accepted words are the enum member names, lowercased, so renaming a member
            // changes what text is accepted. The tests run Applied, Secondary, NA, and the first
            // substring match wins. MapMomentType writes the member name, which reads back here.
            if (text.ToLower().Contains(MomentInputOption.Applied.ToString().ToLower()))
            {
                return MomentInputOption.Applied;
            }
            else if (text.ToLower().Contains(MomentInputOption.Secondary.ToString().ToLower()))
            {
                return MomentInputOption.Secondary;
            }
            else if (text.ToLower().Contains(MomentInputOption.NA.ToString().ToLower()))
            {
                return MomentInputOption.NA;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(text));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseMomentType(object value)
        {
            var val = ParseMomentType(value.ToString());
            switch (val)
            {
                case MomentInputOption.Applied:
                    return MomentInputOption.Applied;
                case MomentInputOption.Secondary:
                    return MomentInputOption.Secondary;
                case MomentInputOption.NA:
                    return MomentInputOption.NA;
                case null:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(val), val, null);
            }

            return MomentInputOption.Applied;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StrainInputOption? ParseStrainType(string text)
        {
            // Same scheme as ParseMomentType, with the StrainInputOption member names as the
            // words.
            if (text.ToLower().Contains(StrainInputOption.Applied.ToString().ToLower()))
            {
                return StrainInputOption.Applied;
            }
            else if (text.ToLower().Contains(StrainInputOption.Secondary.ToString().ToLower()))
            {
                return StrainInputOption.Secondary;
            }
            else if (text.ToLower().Contains(StrainInputOption.NA.ToString().ToLower()))
            {
                return StrainInputOption.NA;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(text));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseStrainType(object value)
        {
            var val = ParseStrainType(value.ToString());
            switch (val)
            {
                case StrainInputOption.Applied:
                    return StrainInputOption.Applied;
                case StrainInputOption.Secondary:
                    return StrainInputOption.Secondary;
                case StrainInputOption.NA:
                    return StrainInputOption.NA;
                case null:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(val), val, null);
            }

            return StrainInputOption.Applied;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ForceInputOption? ParseForceType(string text)
        {
            // Same scheme again, with the ForceInputOption member names as the words.
            if (text.ToLower().Contains(ForceInputOption.Applied.ToString().ToLower()))
            {
                return ForceInputOption.Applied;
            }
            else if (text.ToLower().Contains(ForceInputOption.Secondary.ToString().ToLower()))
            {
                return ForceInputOption.Secondary;
            }
            else if (text.ToLower().Contains(ForceInputOption.NA.ToString().ToLower()))
            {
                return ForceInputOption.NA;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(text));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseForceType(object value)
        {
            var val = ParseForceType(value.ToString());
            switch (val)
            {
                case ForceInputOption.Applied:
                    return ForceInputOption.Applied;
                case ForceInputOption.Secondary:
                    return ForceInputOption.Secondary;
                case ForceInputOption.NA:
                    return ForceInputOption.NA;
                case null:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(val), val, null);
            }

            return ForceInputOption.Applied;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CaseDataFormat? ParseCaseDataFormat(string text)
        {
            // Order matters here, and every test lowercases the text first. Text with "pressure"
            // but neither "internal" nor "external" is Pressure. Next, "internal" or "external"
            // anywhere wins, with or without "pressure". For example, "Internal overpressure", as
            // MapOverpressureText writes it, fails the first test because of "internal" and gives
            // InternalOverPressure.
            if (text.ToLower().Contains("pressure") && !text.ToLower().Contains("internal") && !text.ToLower().Contains("external")) return CaseDataFormat.Pressure;
            else if (text.ToLower().Contains("internal")) return CaseDataFormat.InternalOverPressure;
            else if (text.ToLower().Contains("external")) return CaseDataFormat.ExternalOverPressure;
            else if (text.ToLower().Contains("moment")) return CaseDataFormat.Moment;
            else if (text.ToLower().Contains("temperature")) return CaseDataFormat.Temperature;
            else if (text.ToLower().Contains("strain") && !text.ToLower().Contains("hoop")) return CaseDataFormat.Strain;
            else if (text.ToLower().Contains("mean") && text.ToLower().Contains("hoop")) return CaseDataFormat.MeanHoopStrain;
            else if (text.ToLower().Contains("force")) return CaseDataFormat.Force;
            else
            {
                throw new ArgumentOutOfRangeException(nameof(text));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseCaseDataFormat(object value)
        {
            var val = ParseCaseDataFormat(value.ToString());
            switch (val)
            {
                case CaseDataFormat.InternalOverPressure:
                    return CaseDataFormat.InternalOverPressure;
                case CaseDataFormat.ExternalOverPressure:
                    return CaseDataFormat.ExternalOverPressure;
                case CaseDataFormat.Moment:
                    return CaseDataFormat.Moment;
                case CaseDataFormat.Temperature:
                    return CaseDataFormat.Temperature;
                case CaseDataFormat.Strain:
                    return CaseDataFormat.Strain;
                case CaseDataFormat.MeanHoopStrain:
                    return CaseDataFormat.MeanHoopStrain;
                case CaseDataFormat.Force:
                    return CaseDataFormat.Force;
                case CaseDataFormat.Pressure:
                    return CaseDataFormat.Pressure;
                // Unlike the other object overloads, null gets no default value here: it leaves
                // the switch and reaches the throw below.
                case null:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(val), val, null);
            }

            throw new ArgumentOutOfRangeException(nameof(val), "Value not a member of CaseDataFormat");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ParseOnOffToBool(object value)
        {
            // The result is a boxed bool; the accepted words are those of the string overload.
            return ParseOnOffToBool(value.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ParseRunFlagToBool(string value)
        {
            // Same exact-word rule as ParseOnOffToBool, with Run as true and Skip as false.
            // MapBoolToRunFlag writes these words back.
            return ParseWords(value, "Run", "Skip");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapBoolToYesNo(object value)
        {
            // Only a boxed bool maps to Yes or No. Null, a string such as "Yes", or a value of any
            // other type gives COMMONCONSTANTS.NOTAPPLICABLE.
            return MapBool(value, "Yes", "No");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapBoolToRunFlag(object value)
        {
            return MapBool(value, "Run", "Skip");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapDiameterType(object value)
        {
            // A constant pattern against an object matches only a boxed value of that enum type,
            // so both the model's DiameterType and the sheet's DiameterInputOption are accepted.
            // DiameterType.NA, null and any other value give COMMONCONSTANTS.NOTAPPLICABLE.
            switch (value)
            {
                case DiameterType.ID:
                case DiameterInputOption.IDName:
                    return "ID";
                case DiameterType.OD:
                case DiameterInputOption.ODName:
                    return "OD";
                default:
                    return COMMONCONSTANTS.NOTAPPLICABLE;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapDiameterString(object value)
        {
            var type = MapDiameterType(value);
            // Expands the short code from MapDiameterType: "ID" becomes "Inner diameter" and "OD"
            // becomes "Outer diameter". The not-applicable text passes through unchanged.
            return type == "ID" ? "Inner diameter" : type == "OD" ? "Outer diameter" : COMMONCONSTANTS.NOTAPPLICABLE;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapPipelineCondition(object value)
        {
            // SystemTest gets a spaced label. Every other PipelineCondition member is shown by its
            // name, and a value that is not an enum is shown as not applicable.
            return value is PipelineCondition.SystemTest ? "System test" : MapName(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapLinerType(object value)
        {
            // Any value that is not one of these two LinerType members, null included, gives
            // COMMONCONSTANTS.NOTAPPLICABLE.
            switch (value)
            {
                case LinerType.MechAttached:
                    return "Mechanically in contact";
                case LinerType.NotAttached:
                    return "Not in contact";
                default:
                    return COMMONCONSTANTS.NOTAPPLICABLE;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapBoolToOnOff(object value)
        {
            // ParseOnOffToBool reads these words back.
            return MapBool(value, "On", "Off");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapSafetyClass(object value)
        {
            // Written as the sheet shows it ("Low", "Normal", "High"); ParseSafetyClass reads back only Normal and High.
            var name = MapName(value);
            // The first letter is kept and the rest lowercased, so "HIGH" becomes "H" + "igh" =
            // "High". The not-applicable text is returned as it is.
            return name == COMMONCONSTANTS.NOTAPPLICABLE ? name : name.Substring(0, 1) + name.Substring(1).ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapSteelWallThicknessFabricationToleranceInputOption(object value)
        {
            // The enum member name is written unchanged, for example Plus or Minus, which the
            // tolerance parser's substring tests accept.
            return MapName(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapMaterialClass(object value)
        {
            return MapName(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapMomentType(object value)
        {
            return MapName(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapStrainType(object value)
        {
            return MapName(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapForceType(object value)
        {
            return MapName(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapUtilisationText(double? utilisation)
        {
            if (utilisation == null || double.IsNaN(utilisation.Value)) return COMMONCONSTANTS.NOTAPPLICABLE;
            // The limit is inclusive: 1.0 gives OK, while 1.0001 gives NOT OK, and positive
            // infinity also gives NOT OK.
            return utilisation.Value <= 1 ? "OK" : "NOT OK";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapOverpressureText(bool isInternalOverpressure)
        {
            // ParseCaseDataFormat reads these back as InternalOverPressure and ExternalOverPressure.
            return isInternalOverpressure ? "Internal overpressure" : "External overpressure";
        }

        /// <summary>
        /// Exact words, case ignored; any other text is out of range.
        /// </summary>
        private static bool ParseWords(string value, string yes, string no)
        {
            // The value is trimmed but the words are not, and the comparison is ordinal and
            // ignores case, so " off " gives false.
            if (string.Equals(value.Trim(), yes, StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(value.Trim(), no, StringComparison.OrdinalIgnoreCase)) return false;
            throw new ArgumentOutOfRangeException(nameof(value));
        }

        private static string MapBool(object value, string yes, string no)
        {
            // A bool? that has a value boxes as a plain bool and matches here. A null bool? boxes
            // as null and gives COMMONCONSTANTS.NOTAPPLICABLE.
            return value is bool flag ? (flag ? yes : no) : COMMONCONSTANTS.NOTAPPLICABLE;
        }

        /// <summary>
        /// An enum is shown by its member name; anything else does not apply.
        /// </summary>
        private static string MapName(object value)
        {
            // Any enum type is accepted. A value with no named member comes out as its number in
            // text form.
            return value is Enum ? value.ToString() : COMMONCONSTANTS.NOTAPPLICABLE;
        }
    }
}
