using System.Runtime.InteropServices;

namespace STF101.Interop.Constants;

/// <summary>
/// Names of the ranges on the DCC report sheet. A and B are the two load conditions, as on the LCC
/// report.
/// </summary>
[ComVisible(false)]
public static class DCCREPORT
{
    public const string SHNAME = "DCC-Report";
    public const string DIAMETERNAME = "DCCReport_DiameterName";
    public const string STEELDIAMETERINPUTOPTION = "DCCReport_SteelDiameterInputOption";
    /// <summary>
    /// Range for the inputs of the DCC Report. Includes in/bending moment inputs, internal overpressure
    /// </summary>
    public const string COMMONINPUTS = "DCCReport_CommonInputs";
    /// <summary>
    /// Compressive strain
    /// </summary>
    public const string COMPRESSIVESTRAINA = "DCCReport_CompressiveStrainA";
    /// <summary>
    /// Compressive strain range for load condition B.
    /// </summary>
    public const string COMPRESSIVESTRAINB = "DCCReport_CompressiveStrainB";
    /// <summary>
    /// Range for the common results part 1
    /// </summary>
    public const string COMMONRESULTS1 = "DCCReport_CommonResults1";
    /// <summary>
    /// Internal overpressure multiplied by the reference depth
    /// </summary>
    public const string INTERNALOVERPRESSURE = "DCCReport_InternalOverpressure";
    /// <summary>
    /// Range for common results part 2
    /// </summary>
    public const string COMMONRESULTS2 = "DCCReport_CommonResults2";
    /// <summary>
    /// Bending moment and/or axial force that is induces a certain strain
    /// </summary>
    public const string COMMONRESULTS3 = "DCCReport_CommonResults3";
    /// <summary>
    /// Code checks and status calculations of A and B overload conditions. 
    /// </summary>
    public const string CODECHECKA = "DCCReport_CodeCheckA";
    /// <summary>
    /// B counterparts of the code check, followed by one status range for each load condition.
    /// </summary>
    public const string CODECHECKB = "DCCReport_CodeCheckB";
    public const string CODESTATUSA = "DCCReport_CodeStatusA";
    public const string CODESTATUSB = "DCCReport_CodeStatusB";
}
