using System.Runtime.InteropServices;

namespace STF101.Interop.Constants;

/// <summary>
/// Holds the workbook names used on case sheets. Every public constant string here is picked up by
/// Names(), so adding one adds a name that must exist in the workbook; the template sheet's name and
/// the identifier text are no names, so they are static readonly.
/// </summary>
[ComVisible(false)]
public class CASES : IExcelNameContainer
{
    /// <summary>
    /// Name of the worksheet that case sheets are copied from.
    /// </summary>
    public static readonly string TEMPLATESHEETNAME = "Case_templateClean";
    /// <summary>
    /// Text used to recognise a worksheet as a case sheet.
    /// </summary>
    public static readonly string CASESHEETIDENTIFIER = "CaseSheet";

    // Named ranges
    /// <summary>
    /// Excel named range for the case sheets name.
    /// </summary>
    public const string CASESHEETNAME = "CaseSheet_Name";

    /// <summary>
    /// Excel named range for the inputs table.
    /// </summary>
    public const string CASEINPUTS = "CaseSheet_InputTable";
    /// <summary>
    /// Excel named range for the results table.
    /// </summary>
    public const string CASERESULTS = "CaseSheet_ResultsTable";
    /// <summary>
    /// Whether this case is enabled.
    /// </summary>
    public const string ENABLEDCASES = "CaseSheet_Enabled";
    /// <summary>
    /// IDs 1, 2
    /// </summary>
    public const string CASESIDSTOP = "CaseSheet_IDs_top";
    /// <summary>
    /// IDs 3, 4
    /// </summary>
    public const string CASESIDSBOTTOM = "CaseSheet_IDs_bottom";
    /// <summary>
    /// How many case sheets are needed in order to run this "family" of cases
    /// </summary>
    public const string PARAMETRICSTUDIES2ADD = "CaseSheet_NoOfParamStudiesToAdd";
    /// <summary>
    /// Counter for how many times it's been run.
    /// </summary>
    public const string NUMBEROFFORMATTEDCASES = "CaseSheet_NumberOfFormattedCases";
    /// <summary>
    /// Identifier of a cellrange that determines whether is a case sheet with or without the Liner formatting
    /// </summary>
    public const string CASESHEETIDENTIFIERRANGE = "CaseSheet_Identifier";
    /// <summary>
    /// Validation, run-flag and status names for the five checks: burst, collapse, propagation
    /// buckling, LCC and DCC.
    /// </summary>
    public const string CASEVALIDENABLED = "CaseSheet_ValidationEnabled";
    public const string CASEVALIDSTATUS = "CaseSheet_ValidationStatus";
    public const string CASEVALIDNOTE = "CaseSheet_NoteStatus";
    public const string CASEBURSTRUN = "CaseSheet_BurstRunFlag";
    public const string CASECOLLAPSERUN = "CaseSheet_CollapseRunFlag";
    public const string CASEPBUCKRUN = "CaseSheet_PBuckRunFlag";
    public const string CASELCCRUN = "CaseSheet_LCCRunFlag";
    public const string CASEDCCRUN = "CaseSheet_DCCRunFlag";
    public const string CASEBURSTSTATUS = "CaseSheet_BurstStatus";
    public const string CASECOLLAPSESTATUS = "CaseSheet_CollapseStatus";
    public const string CASEPBUCKSTATUS = "CaseSheet_PBuckStatus";
    public const string CASELCCSTATUS = "CaseSheet_LCCStatus";
    public const string CASEDCCSTATUS = "CaseSheet_DCCStatus";
}
