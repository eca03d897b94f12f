using System.Runtime.InteropServices;

namespace STF101.Interop.Constants;

/// <summary>
/// Names of the ranges on the LCC report sheet. A and B are the two load conditions.
/// </summary>
[ComVisible(false)]
public static class LCCREPORT
{
    public const string SHNAME = "LCC-Report";
    public const string DIAMETERNAME = "LCCReport_DiameterName";
    public const string STEELDIAMETERINPUTOPTION = "LCCReport_SteelDiameterInputOption";
    /// <summary>
    /// Range for the inputs of the LCC Report. Includes in/bending moment inputs, internal overpressure
    /// </summary>
    public const string COMMONINPUTS = "LCCReport_CommonInputs";
    /// <summary>
    /// Inputs for the two different load conditions.
    /// </summary>
    public const string RESULTSA = "LCCReport_ResultsA";
    /// <summary>
    /// Results range for load condition B, laid out to match ResultsA.
    /// </summary>
    public const string RESULTSB = "LCCReport_ResultsB";
    /// <summary>
    /// Range for the common results part 1
    /// </summary>
    public const string COMMONRESULTS1 = "LCCReport_CommonResults1";
    /// <summary>
    /// Internal overpressure multiplied by the reference depth
    /// </summary>
    public const string INTERNALOVERPRESSURE = "LCCReport_InternalOverpressure";
    /// <summary>
    /// Range for common results part 2
    /// </summary>
    public const string COMMONRESULTS2 = "LCCReport_CommonResults2";
    /// <summary>
    /// Range for common results part 3.
    /// Strain criterion multiplied by Ncomp/NTD
    /// </summary>
    public const string COMMONRESULTS3 = "LCCReport_CommonResults3";
    /// <summary>
    /// Code checks and status calculations of A and B overload conditions. 
    /// </summary>
    public const string CODECHECKA = "LCCReport_CodeCheckA";
    /// <summary>
    /// B counterparts of the code check, followed by one status range for each load condition.
    /// </summary>
    public const string CODECHECKB = "LCCReport_CodeCheckB";
    public const string CODESTATUSA = "LCCReport_CodeStatusA";
    public const string CODESTATUSB = "LCCReport_CodeStatusB";
}
