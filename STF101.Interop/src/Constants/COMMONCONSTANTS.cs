/*
 * Holds shared placeholder text marking a value as not applicable.
 */
namespace STF101.Interop.Constants;

public static class COMMONCONSTANTS
{
    public const string NOTAPPLICABLE = "-";
}
