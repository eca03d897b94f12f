using System.Runtime.InteropServices;

namespace STF101.Interop.Constants;

/// <summary>
/// Names of the ranges on the collapse and propagation buckling report sheet.
/// </summary>
[ComVisible(false)]
public static class CPBREPORT
{
    public const string SHNAME = "CPB-Report";
    public const string DIAMETERNAME = "CPBReport_DiameterName";
    public const string STEELDIAMETERINPUTOPTION = "CPBReport_SteelDiameterInputOption";

    /// <summary>
    /// Range for the inputs of the CPB Report. Includes primary columns
    /// </summary>
    public const string COMMONINPUTS = "CPBReport_CommonInputs";
    /// <summary>
    /// Input option for steel wall thickness (nominal Vs without, l/w Vs w/o)
    /// </summary>
    public const string STEELWALLTHICKNESSFABRICATIONTOLERANCEINPUTOPTION =
        "CPBReport_SteelWallThicknessFabricationToleranceInputOption";

    /// <summary>
    /// Unique inputs to collapse and propagation buckling
    /// </summary>
    public const string COLLAPSEINPUTS = "CPBReport_CollapseInputs";
    /// <summary>
    /// Inputs used only by the propagation buckling check.
    /// </summary>
    public const string PROPBUCKLINGINPUTS = "CPBReport_PropBucklingInputs";

    /// <summary>
    /// Unique results
    /// </summary>
    public const string COLLAPSERESULTS = "CPBReport_CollapseResults";
    /// <summary>
    /// Collapse status sits beside the collapse results, and propagation buckling has its own
    /// results and status.
    /// </summary>
    public const string COLLAPSESTATUS = "CPBReport_CollapseStatus";
    public const string PROPBUCKLINGRESULTS = "CPBReport_PropBucklingResults";
    public const string PROPBUCKLINGSTATUS = "CPBReport_PropBucklingStatus";

    /// <summary>
    /// Unique code checks
    /// </summary>
    public const string COLLAPSECODECHECK = "CPBReport_CollapseCodeCheck";
    /// <summary>
    /// Code check for propagation buckling, the counterpart of the collapse code check.
    /// </summary>
    public const string PROPBUCKLINGCODECHECK = "CPBReport_PropBucklingCodeCheck";
    /// <summary>
    /// Buckle Arrestor
    /// </summary>
    public const string ARRESTORINPUTS = "CPBReport_BuckleArrestorInputs";
    /// <summary>
    /// Results of the buckle arrestor check, kept apart from its inputs.
    /// </summary>
    public const string ARRESTORRESULTS = "CPBReport_BuckleArrestorResults";
}
