using System.Runtime.InteropServices;

namespace STF101.Interop.Constants;

/// <summary>
/// Names of the ranges on the burst report sheet.
/// </summary>
[ComVisible(false)]
public static class BURSTREPORT
{
    public const string SHNAME = "Burst-Report";
    public const string DIAMETERNAME = "BurstReport_DiameterName";
    public const string STEELDIAMETERINPUTOPTION = "BurstReport_SteelDiameterInputOption";
    /// <summary>
    /// Range for the inputs of the Burst Report. Includes primary columns
    /// </summary>
    public const string COMMONINPUTS = "BurstReport_CommonInputs";
    /// <summary>
    /// Input option for steel wall thickness (nominial Vs without, l/w Vs w/o)
    /// </summary>
    public const string STEELWALLTHICKNESSFABRICATIONTOLERANCEINPUTOPTION =
        "BurstReport_SteelWallThicknessFabricationToleranceInputOption";
    /// <summary>
    /// Secondary columns for two different load conditions
    /// </summary>
    public const string OPERATIONALINPUTS = "BurstReport_OperationInputs";
    /// <summary>
    /// The test load condition uses the same layout as the operation inputs, results, code check
    /// and status.
    /// </summary>
    public const string TESTINPUTS = "BurstReport_TestInputs";
    public const string OPERATIONALRESULTS = "BurstReport_OperationResults";
    public const string TESTRESULTS = "BurstReport_TestResults";
    public const string OPERATIONALCODECHECK = "BurstReport_OperationCodeCheck";
    public const string OPERATIONALSTATUS = "BurstReport_OperationStatus";
    public const string TESTCODECHECK = "BurstReport_TestCodeCheck";
    public const string TESTSTATUS = "BurstReport_TestStatus";
}
