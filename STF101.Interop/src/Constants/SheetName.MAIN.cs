using System.Runtime.InteropServices;

namespace STF101.Interop.Constants;

/// <summary>
/// Names of the ranges on the Main sheet. Names() collects every constant here; SHNAME, the sheet's
/// own name, is static readonly and left out.
/// </summary>
[ComVisible(false)]
public class MAINSHEET : IExcelNameContainer
{
    public static readonly string SHNAME = "Main";

    /// <summary>
    /// Program version 
    /// </summary>
    public const string ASSEMBLYVERSION = "Main_VersionProgram";

    /// <summary>
    /// Nominal outside diameter
    /// </summary>
    public const string STEELDIAMETER = "Main_SteelDiameter";
    public const string STEELDIAMETERINPUTOPTION = "Main_SteelDiameterInputOption";
    /// <summary>
    /// Nominal wall thickness of steel liner
    /// </summary>
    public const string STEELWALLTHICKNESSNOMINAL = "Main_SteelWallThicknessNominal";
    /// <summary>
    /// Fabrication tolerance of steel liner
    /// </summary>
    public const string STEELWALLTHICKNESSFABRICATIONTOLERANCE = "Main_SteelWallThicknessFabricationTolerance";
    /// <summary>
    /// Input option for steel wall thickness (nominial Vs without, l/w Vs w/o)
    /// </summary>
    public const string STEELWALLTHICKNESSFABRICATIONTOLERANCEINPUTOPTION = "Main_SteelWallThicknessFabricationTolerance" +
        "InputOption";
    /// <summary>
    /// Corrosion allowance
    /// </summary>
    public const string STEELWALLTHICKNESSCORROSIONALLOWANCE = "Main_SteelWallThicknessCorrosionAllowance";
    /// <summary>
    /// Out-of-roundness (f_o)
    /// </summary>
    public const string OUTOFROUNDNESS = "Main_OutOfRoundness";
    /// <summary>
    /// Girth weld factor (f_g)
    /// </summary>
    public const string GIRTHWELDFACTOR = "Main_GirthWeldFactor";
    /// <summary>
    /// Material class
    /// </summary>
    public const string MATERIALCLASS = "Main_MaterialClass";
    /// <summary>
    /// Specified Minimum Yield Strength
    /// </summary>
    public const string SMYS = "Main_SMYS";
    /// <summary>
    /// Specified Minimum Tensile Strength
    /// </summary>
    public const string SMTS = "Main_SMTS";
    /// <summary>
    /// temperature, T [deg C]
    /// </summary>
    public const string TEMPERATURE = "Main_Temperature";
    /// <summary>
    /// Yield stress temperature derating parameter [f_ty]
    /// </summary>
    public const string YIELDSTRESSTEMPERATUREDERATING = "Main_YieldStressTemperatureDerating";
    /// <summary>
    /// Tensile strength temperature derating parameter [f_tu]
    /// </summary>
    public const string TENSILESTRENGTHTEMPERATUREDERATING = "Main_TensileStrengthTemperatureDerating";
    /// <summary>
    /// Young’s modulus, E
    /// </summary>
    public const string EMODULUS = "Main_Emodulus";
    /// <summary>
    /// Poisson’s ratio, υ
    /// </summary>
    public const string POISSONSRATIO = "Main_PoissonsRatio";
    /// <summary>
    /// Upper value for SMYS/SMTS
    /// </summary>
    public const string MAXYIELDTOTENSILERATIO = "Main_MaxYieldToTensileRatio";
    /// <summary>
    /// Manufacturing process 
    /// </summary>
    public const string MANUFACTURINGPROCESS = "Main_ManufacturingProcess";
    /// <summary>
    /// Fabrication factor, α_fab
    /// </summary>
    public const string FABRICATIONFACTOR = "Main_FabricationFactor";
    /// <summary>
    /// Null or 0 if it doesn't have a Luders plateau, 1 if it has
    /// </summary>
    public const string MATERIALHASLUDERPLATEAU = "Main_MaterialHasLuderPlateau";
    /// <summary>
    /// Supplementary Requirement U.
    /// </summary>
    public const string SUPPLEMENTARYREQUIREMENTU = "Main_SupplementaryRequirementU";

    /// <summary>
    /// Parameters for the considered load conditions
    /// </summary>
    public const string PRESSUREINTERNALOPERATION = "Main_PressureInternalOperation";
    /// <summary>
    /// Test and minimum-pressure counterparts of the operation load condition, set out as pressure,
    /// reference depth and internal mass density.
    /// </summary>
    public const string PRESSUREINTERNALTEST = "Main_PressureInternalTest";
    public const string PRESSUREINTERNALMIN = "Main_PressureInternalMin";
    public const string REFERENCEDEPTHOPERATION = "Main_ReferenceDepthOperation";
    public const string REFERENCEDEPTHTEST = "Main_ReferenceDepthTest";
    public const string REFERENCEDEPTHMIN = "Main_ReferenceDepthMin";
    public const string MASSDENSITYINTERNALOPERATION = "Main_MassDensityInternalOperation";
    public const string MASSDENSITYINTERNALTEST = "Main_MassDensityInternalTest";
    public const string MASSDENSITYINTERNALMIN = "Main_MassDensityInternalMin";

    /// <summary>
    /// Ratio between incidental and design pressure.
    /// </summary>
    public const string INCIDENTALTODESIGNPRESSURERATIO = "Main_IncidentalToDesignPressureRatio";

    /// <summary>
    /// Water depth (used for bending moment calcs only)
    /// </summary>
    public const string WATERDEPTH = "Main_WaterDepth";
    /// <summary>
    /// External mass density (used for bending moment calcs only)
    /// </summary>
    public const string MASSDENSITYEXTERNAL = "Main_MassDensityExternal";
    /// <summary>
    /// Minimum elevation for all case sheets
    /// </summary>
    public const string MINELEVATION = "Main_MinElevation";
    /// <summary>
    /// Maximum elevation for all case sheets
    /// </summary>
    public const string MAXELEVATION = "Main_MaxElevation";

    /// <summary>
    /// Safety class burst
    /// </summary>
    public const string BURSTSAFETYCLASSOPERATION = "Main_BurstSafetyClassOperation";
    /// <summary>
    /// Include flags for corrosion allowance, erosion allowance and derating, given separately for
    /// the operation and test load conditions.
    /// </summary>
    public const string BURSTINCLUDECORROSIONALLOWANCEOPERATION = "Main_BurstIncludeCorrosionAllowanceOperation";
    public const string BURSTINCLUDEEROSIONALLOWANCEOPERATION = "Main_BurstIncludeErosionAllowanceOperation";
    public const string BURSTINCLUDEDERATINGOPERATION = "Main_BurstIncludeDeratingOperation";
    public const string BURSTINCLUDECORROSIONALLOWANCETEST = "Main_BurstIncludeCorrosionAllowanceTest";
    public const string BURSTINCLUDEEROSIONALLOWANCETEST = "Main_BurstIncludeErosionAllowanceTest";
    public const string BURSTINCLUDEDERATINGTEST = "Main_BurstIncludeDeratingTest";

    /// <summary>
    /// Safety Class Collapse
    /// </summary>
    public const string COLLAPSELOADCONDITION = "Main_CollapseLoadCondition";
    /// <summary>
    /// Include flags that apply to collapse only.
    /// </summary>
    public const string COLLAPSESAFETYCLASS = "Main_CollapseSafetyClass";
    public const string COLLAPSEINCLUDECORROSIONALLOWANCE = "Main_CollapseIncludeCorrosionAllowance";
    public const string COLLAPSEINCLUDEEROSIONALLOWANCE = "Main_CollapseIncludeErosionAllowance";
    public const string COLLAPSEINCLUDEDERATING = "Main_CollapseIncludeDerating";

    /// <summary>
    /// Safety Class Propagation Buckling
    /// </summary>
    public const string PROPBUCKLINGLOADCONDITION = "Main_PropBucklingLoadCondition";
    /// <summary>
    /// Include flags that apply to propagation buckling only.
    /// </summary>
    public const string PROPBUCKLINGSAFETYCLASS = "Main_PropBucklingSafetyClass";
    public const string PROPBUCKLINGINCLUDECORROSIONALLOWANCE = "Main_PropBucklingIncludeCorrosionAllowance";
    public const string PROPBUCKLINGINCLUDEEROSIONALLOWANCE = "Main_PropBucklingIncludeErosionAllowance";
    public const string PROPBUCKLINGINCLUDEDERATING = "Main_PropBucklingIncludeDerating";

    /// <summary>
    /// Load effect factors in Local Capacity Checks
    /// </summary>
    public const string LOADEFFECTFACTORMOMENT = "Main_LoadEffectFactorMoment";
    /// <summary>
    /// Load effect factors for force and strain, in the same order as the moment factor.
    /// </summary>
    public const string LOADEFFECTFACTORFORCE = "Main_LoadEffectFactorForce";
    public const string LOADEFFECTFACTORSTRAIN = "Main_LoadEffectFactorStrain";

    /// <summary>
    /// Functional input parameters in Local Capacity Checks
    /// </summary>
    public const string MOMENTFUNCTIONAL = "Main_MomentFunctional";
    /// <summary>
    /// Each load type (moment, force, strain) has an input option and a functional value.
    /// </summary>
    public const string MOMENTINPUTOPTION = "Main_MomentInputOption";
    public const string FORCEINPUTOPTION = "Main_ForceInputOption";
    public const string STRAININPUTOPTION = "Main_StrainInputOption";
    public const string FORCEFUNCTIONAL = "Main_ForceFunctional";
    public const string STRAINFUNCTIONAL = "Main_StrainFunctional";

    /// <summary>
    /// Environmental input parameters in Local Capacity Checks
    /// </summary>
    public const string MOMENTENVIRONMENTAL = "Main_MomentEnvironmental";
    /// <summary>
    /// Environmental counterparts of the functional force and strain inputs.
    /// </summary>
    public const string FORCEENVIRONMENTAL = "Main_ForceEnvironmental";
    public const string STRAINENVIRONMENTAL = "Main_StrainEnvironmental";

    /// <summary>
    /// Load condition
    /// </summary>
    public const string LCCLOADCONDITION = "Main_LccLoadCondition";
    /// <summary>
    /// Safety class
    /// </summary>
    public const string LCCSAFETYCLASS = "Main_LccSafetyClass";
    /// <summary>
    /// Inputs to include/exclude in the calculations
    /// </summary>
    public const string LCCINCLUDECORROSIONALLOWANCE = "Main_LccIncludeCorrosionAllowance";
    /// <summary>
    /// The erosion allowance and derating flags follow the same pattern as the corrosion allowance
    /// flag.
    /// </summary>
    public const string LCCINCLUDEEROSIONALLOWANCE = "Main_LccIncludeErosionAllowance";
    public const string LCCINCLUDEDERATING = "Main_LccIncludeDerating";
    /// <summary>
    /// Load condition
    /// </summary>
    public const string DCCLOADCONDITION = "Main_DccLoadCondition";
    /// <summary>
    /// Safety class
    /// </summary>
    public const string DCCSAFETYCLASS = "Main_DccSafetyClass";
    /// <summary>
    /// Inputs to include/exclude in the calculations
    /// </summary>
    public const string DCCINCLUDECORROSIONALLOWANCE = "Main_DccIncludeCorrosionAllowance";
    /// <summary>
    /// The erosion allowance and derating flags follow the same pattern as the corrosion allowance
    /// flag.
    /// </summary>
    public const string DCCINCLUDEEROSIONALLOWANCE = "Main_DccIncludeErosionAllowance";
    public const string DCCINCLUDEDERATING = "Main_DccIncludeDerating";

    /// <summary>
    /// If the liner is clad or lined
    /// </summary>
    public const string LINERENABLED = "Main_LinerEnabled";
    /// <summary>
    /// Clad or lined
    /// </summary>
    public const string LINERTYPE = "Main_LinerType";
    /// <summary>
    /// From the drop box.
    /// </summary>
    public const string LINERMATERIALCLASS = "Main_LinerMaterialClass";
    /// <summary>
    /// Yield stress temperature derating parameter [f_ty]
    /// </summary>
    public const string LINERYIELDSTRESSTEMPERATUREDERATING = "Main_LinerYieldStressTemperatureDerating";
    /// <summary>
    /// Tensile strength temperature derating parameter [f_tu]
    /// </summary>
    public const string LINERTENSILESTRENGTHTEMPERATUREDERATING = "Main_LinerTensileStrengthTemperatureDerating";
    /// <summary>
    /// According to spec sheets
    /// </summary>
    public const string LINERSMYS = "Main_LinerSMYS";
    /// <summary>
    /// Specified minimum tensile strength of the liner, taken from the same source as the liner
    /// SMYS.
    /// </summary>
    public const string LINERSMTS = "Main_LinerSMTS";
    /// <summary>
    /// t_liner, nominal thickness
    /// </summary>
    public const string LINERWALLTHICKNESS = "Main_LinerWallThickness";

    /// <summary>
    /// Erosion allowance in three columns. Used for the whole strength analyses.
    /// </summary>
    public const string EROSIONALLOWANCE = "Main_ErosionAllowance";

    /// <summary>
    /// Burst
    /// </summary>
    public const string BURSTWALLTHICKNESSMINIMUMREQUIRED = "Main_BurstWallThicknessMinimumRequired";
    /// <summary>
    /// The constant names and the workbook names differ for the minimum test pressures
    /// ("Main_PressureMinTest", "Main_PressureMinMillTest"), so search by the string value.
    /// </summary>
    public const string BURSTUTILISATIONFACTOR = "Main_BurstUtilisationFactor";
    public const string BURSTPRESSURESYSTEMTESTMINIMUM = "Main_PressureMinTest";
    public const string BURSTPRESSUREMILLTESTMINIMUM = "Main_PressureMinMillTest";

    /// <summary>
    /// Collapse
    /// </summary>
    public const string COLLAPSEWALLTHICKNESSMINIMUMREQUIRED = "Main_CollapseWallThicknessMinimumRequired";
    /// <summary>
    /// Utilisation factor for collapse, alongside its minimum required wall thickness.
    /// </summary>
    public const string COLLAPSEUTILISATIONFACTOR = "Main_CollapseUtilisationFactor";

    /// <summary>
    /// Propagation
    /// </summary>
    public const string PROPBUCKLINGWALLTHICKNESSMINIMUMREQUIRED = "Main_PropBucklingWallThicknessMinimumRequired";
    /// <summary>
    /// Utilisation factor for propagation buckling, alongside its minimum required wall thickness.
    /// </summary>
    public const string PROPBUCKLINGUTILISATIONFACTOR = "Main_PropBucklingUtilisationFactor";

    /// <summary>
    /// LCC
    /// </summary>
    public const string LCCWALLTHICKNESSMINIMUMREQUIRED = "Main_LccWallThicknessMinimumRequired";
    /// <summary>
    /// Utilisation factor for LCC, alongside its minimum required wall thickness.
    /// </summary>
    public const string LCCUTILISATIONFACTOR = "Main_LccUtilisationFactor";

    /// <summary>
    /// DCC
    /// </summary>
    public const string DCCWALLTHICKNESSMINIMUMREQUIRED = "Main_DccWallThicknessMinimumRequired";
    /// <summary>
    /// Utilisation factor for DCC, alongside its minimum required wall thickness.
    /// </summary>
    public const string DCCUTILISATIONFACTOR = "Main_DccUtilisationFactor";

    /// <summary>
    /// Status information
    /// </summary>
    public const string STATUSINPUTVALIDATION = "Main_StatusInputValidation";
    /// <summary>
    /// Message of validation of inputs
    /// </summary>
    public const string MESSAGEINPUTVALIDATION = "Main_StatusMessage";
    /// <summary>
    /// One status cell for each calculation type.
    /// </summary>
    public const string STATUSBURSTCALCULATIONS = "Main_StatusBurstCalculations";
    public const string STATUSCOLLAPSECALCULATIONS = "Main_StatusCollapseCalculations";
    public const string STATUSPROPBUCKLINGCALCULATIONS = "Main_StatusPropBucklingCalculations";
    public const string STATUSLCCCALCULATIONS = "Main_StatusLccCalculations";
    public const string STATUSDCCCALCULATIONS = "Main_StatusDccCalculations";

    /// <summary>
    /// Whether to do input valuations 
    /// </summary>
    public const string VALIDATIONENABLED = "Main_ValidationEnabled";

    /// <summary>
    /// License check
    /// </summary>
    public const string LICENCESTATUS = "Main_LicenceStatus";

    /// <summary>
    /// Boolean marker for the important inputs of each calculation type.
    /// The marker reflects if the burst calculation inputs are complete/valid.
    /// </summary>
    public const string BURSTCALCULATIONSENABLED = "Main_BurstCalculationsEnabled";
    /// <summary>
    /// Completeness markers for the other calculation types. Collapse and propagation buckling
    /// share one marker.
    /// </summary>
    public const string COLLAPSEANDPROPBUCKLINGCALCULATIONSENABLED = "Main_CollapseAndPropBucklingCalculationsEnabled";
    public const string LCCCALCULATIONSENABLED = "Main_LccCalculationsEnabled";
    public const string DCCCALCULATIONSENABLED = "Main_DccCalculationsEnabled";

    /// <summary>
    /// Name of the report to transfer from
    /// </summary>
    public const string SELECTEDCASESHEET = "Main_SelectedCaseSheet";
    /// <summary>
    /// To be used by the new format.
    /// </summary>
    public const string SELECTEDCASEDATAFORMAT = "Main_SelectedCaseDataFormat";

    /// <summary>
    /// Number of columns of results available in the given case sheet.
    /// This number changes with different configurations (Vs liners isnt enabled)
    /// </summary>
    public const string NUMBEROFCOLUMNSTOWRITE = "Main_SelectedCaseDataColumns";

    /// <summary>
    /// The column number to load into [3,4]
    /// </summary>
    public const string CASECOLUMNNUMBERTOLOAD = "Main_CaseColumnNumberToLoad";

    /// <summary>
    /// Utilisation factor of Buckle Arrestor calculations
    /// </summary>
    public const string ARRESTORUTILISATION = "Main_ArrestorUtilisationFactor";

    /// <summary>
    /// Includes mixed burst/collapse/propagation calcs
    /// </summary>
    public const string ARRESTORENABLED = "Main_ArrestorCalculationsEnabled";

    /// <summary>
    /// Alternative names as follows.
    /// </summary>
    public const string SMYSARRESTOR = "Main_SMYSArrestor";
    /// <summary>
    /// Arrestor geometry inputs and the minimum depth required for the arrestor.
    /// </summary>
    public const string NOMINALTHICKNESSARRESTOR = "Main_ArrestorThicknessNominal";
    public const string NOMINALARRESTORDIAMETER = "Main_ArrestorDiameterNominal";
    public const string NOMINALLENGTHARRESTOR = "Main_ArrestorLengthNominal";
    public const string ARRESTORDIAMETERINPUTOPTION = "Main_ArrestorDiameterInputOption";
    public const string ARRESTORMINDEPTHREQ = "Main_ArrestorMinimumDepth";
}
