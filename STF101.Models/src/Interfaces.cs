/*
 * Defines the read-only contracts between the workbook-bound data and the checks. Pipe reads every
 * input through ISTF101Inputs, and the results contract lists the values the sheets read back. The
 * Model constructor and the GetFirst factories cast the results object to ResultData, so an
 * implementation must be that class or derive from it.
 */
namespace STF101.Models.Interfaces.InputInterfaces
{
    /// <summary>
    /// The inputs the checks read, in SI.
    /// </summary>
    public interface ISTF101Inputs
    {
        /// <summary>
        /// Nominal thickness before any allowance; each check subtracts its own allowances from it.
        /// </summary>
        double? Tnom { get; }
        double? OuterDiameter { get; }
        /// <summary>
        /// Subtracted only by the burst and collapse checks, which ask Allowances to include the
        /// fabrication tolerance.
        /// </summary>
        double? SteelWallThicknessFabricationTolerance { get; }
        /// <summary>
        /// Counted only when the check's case has IncludeCorrosionAllowance set to true.
        /// </summary>
        double? SteelWallThicknessCorrosionAllowance { get; }
        double? ErosionAllowance { get; }
        double? OutOfRoundness { get; }
        double? GirthWeldFactor { get; }
        double? SteelSMYS { get; }
        double? SteelSMTS { get; }
        double? SteelTemperature { get; }
        /// <summary>
        /// Passed into the strength only when the case's IncludeDerating is true; otherwise 0 is
        /// passed.
        /// </summary>
        double? SteelYieldStressTemperatureDerating { get; }
        double? SteelTensileStrengthTemperatureDerating { get; }
        double? Emodulus { get; }
        /// <summary>
        /// Pipe uses 0.3 when this is null.
        /// </summary>
        double? PoissonsRatio { get; }
        double? SteelMaxYieldToTensileRatio { get; }
        ManufacturingProcess? SteelManuProcess { get; }
        double? FabricationFactor { get; }
        bool? SupplementaryRequirementU { get; }
        bool? LinerEnabled { get; }
        LinerType? LinerType { get; }
        double? LinerWallThicknessNominal { get; }
        double? LinerSMYS { get; }
        double? LinerSMTS { get; }
        double? LinerYieldStressTemperatureDerating { get; }
        double? LinerTensileStrengthTemperatureDerating { get; }
        double? IncidentalToDesignPressureRatio { get; }
        double? WaterDepth { get; }
        double? WaterDensityExternal { get; }
        double? NominalDiameterArrestor { get; }
        double? NominalLengthArrestor { get; }
        double? NominalThicknessArrestor { get; }
        double? SMYSArrestor { get; }
        /// <summary>
        /// Only a value of true runs the arrestor calculation.
        /// </summary>
        bool? ArrestorEnabled { get; }
        DiameterType? ArrestorDiameterInputOption { get; }
    }
}

namespace STF101.Models.Interfaces.ResultInterfaces
{
    /// <summary>
    /// The results the case sheets and the model factory read; NaN where a value does not apply.
    /// </summary>
    public interface ISTF101Results
    {
        double? InnerDiameter { get; }
        double? MinimumSingleWallRequirement { get; }
        double? SumOfIndividualLayerThickness { get; }
        double MinComponentWallThickness { get; }
        double MinComponentWallThicknessIncludingTolerances { get; }
        double IdealBurstPressure { get; }
        double MaterialBurstPressure { get; }
        double AllowableBurstPressure { get; }
        double PressureContainmentCheck { get; }
        double PressureContainmentCheckStatus { get; }
        double DisplacementInducedCollapsePressure { get; }
        double CombinedLoadingCriteria_X { get; }
        double CombinedLoadingCriteria_X_Env { get; }
        double FatalTestAbleStatus { get; }
        /// <summary>
        /// Filled only by LinedPipe; CrushingThickness and the Clad members below are filled only
        /// by CladPipe.
        /// </summary>
        double LinerCriticalCompression { get; }
        double LinerYieldStressTemperatureDeratingFactor { get; }
        double LinerTensileStrengthTemperatureDeratingFactor { get; }
        double NominalMinimumYieldStrength { get; }
        double NominalMinimumTensileStrength { get; }
        double LinerWallThickness { get; }
        double CrushingThickness { get; }
        double CladMaterialBurstPressure { get; }
        double CladBucklePressure { get; }
        double CladPropBuckleCheck { get; }
    }
}
