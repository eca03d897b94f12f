/*
 * Holds the pipe inputs in SI as nullable values, where null means "not given" and Pipe falls back
 * to its own defaults. Two layers share the same storage. The public virtual properties read and
 * write protected backing fields or the public Steel- and Liner- auto properties. The protected
 * underscore properties forward to those same public properties, so a subclass that overrides
 * either layer changes what the other reads. Tnom and OuterDiameter are the derived values
 * ISTF101Inputs hands to the checks.
 */
using MelroVel.Model;
using STF101.Models.Interfaces.InputInterfaces;

namespace STF101.Models
{
    /// <summary>
    /// The pipe's inputs in SI. The Steel-, Liner- and Conditional- members hold the values; the
    /// virtual members are what the workbook binding overrides.
    /// </summary>
    public class InputData : XlModel, ISTF101Inputs
    {
        /// <summary>
        /// Storage behind the non-overridden getters; null here is the "not given" state that Pipe
        /// tests with its ?? defaults.
        /// </summary>
        protected double? _SteelDiameter, _SteelWallThicknessNominal, _SteelWallThicknessFabricationTolerance, _ErosionAllowance,
            _SteelWallThicknessCorrosionAllowance, _OutOfRoundness, _GirthWeldFactor, _LinerWallThicknessNominal,
            _IncidentalToDesignPressureRatio, _WaterDepth, _WaterDensityExternal, _MinElevation, _MaxElevation,
            _NominalDiameterArrestor, _NominalLengthArrestor, _NominalThicknessArrestor, _SmysArrestor;
        /// <summary>
        /// PropBuckling runs the arrestor only when ArrestorEnabled is exactly true, so null
        /// behaves like false.
        /// </summary>
        protected bool? _LinerEnabled, _ArrestorEnabled;

        /// <summary>
        /// The diameter as entered; it may be inner or outer, so the checks read OuterDiameter
        /// instead.
        /// </summary>
        public virtual double? SteelDiameter { get => _SteelDiameter; set => _SteelDiameter = value; }
        /// <summary>
        /// Only ID changes the result: OuterDiameter then adds twice the nominal thickness, so 0.30
        /// m inner with a 0.02 m wall gives 0.34 m. OD, NA and null return SteelDiameter unchanged,
        /// and a null diameter or thickness gives a null outer diameter.
        /// </summary>
        public virtual DiameterType? SteelDiameterInputOption { get; set; }
        public virtual double? SteelWallThicknessNominal { get => _SteelWallThicknessNominal; set => _SteelWallThicknessNominal = value; }
        public virtual double? SteelWallThicknessFabricationTolerance { get => _SteelWallThicknessFabricationTolerance; set => _SteelWallThicknessFabricationTolerance = value; }
        public virtual double? ErosionAllowance { get => _ErosionAllowance; set => _ErosionAllowance = value; }
        public virtual ToleranceType? SteelWallThicknessFabricationToleranceInputOption { get; set; }
        public virtual double? SteelWallThicknessCorrosionAllowance { get => _SteelWallThicknessCorrosionAllowance; set => _SteelWallThicknessCorrosionAllowance = value; }
        public virtual double? OutOfRoundness { get => _OutOfRoundness; set => _OutOfRoundness = value; }
        public virtual double? GirthWeldFactor { get => _GirthWeldFactor; set => _GirthWeldFactor = value; }

        /// <summary>
        /// Kept as text; the protected _MaterialClass enum is a separate auto property.
        /// </summary>
        public string SteelMaterialClass { get; set; }
        public double? SteelSMYS { get; set; }
        public double? SteelSMTS { get; set; }
        public double? SteelTemperature { get; set; }
        public double? SteelYieldStressTemperatureDerating { get; set; }
        public double? SteelTensileStrengthTemperatureDerating { get; set; }
        public double? SteelEmodulus { get; set; }
        public double? SteelPoissonsRatio { get; set; }
        public double? SteelMaxYieldToTensileRatio { get; set; }
        public ManufacturingProcess? SteelManuProcess { get; set; }
        public double? ConditionalSteelFabricationFactor { get; set; }
        public bool? SteelMaterialHasLuderPlateau { get; set; }
        public bool? SteelSupplementaryRequirementU { get; set; }

        protected virtual MaterialClass? _MaterialClass { get; set; }
        /// <summary>
        /// The underscore properties forward to the public Steel- properties, so both names share
        /// one value. Model.Warn strips a mapped name's leading underscore before comparing, so a
        /// map bound to _SMYS matches a warning raised for SMYS.
        /// </summary>
        protected virtual double? _SMYS { get => SteelSMYS; set => SteelSMYS = value; }
        protected virtual double? _SMTS { get => SteelSMTS; set => SteelSMTS = value; }
        protected virtual double? _Temperature { get => SteelTemperature; set => SteelTemperature = value; }
        protected virtual double? _YieldStressTemperatureDerating { get => SteelYieldStressTemperatureDerating; set => SteelYieldStressTemperatureDerating = value; }
        protected virtual double? _TensileStrengthTemperatureDerating { get => SteelTensileStrengthTemperatureDerating; set => SteelTensileStrengthTemperatureDerating = value; }
        protected virtual double? _MaxYieldToTensileRatio { get => SteelMaxYieldToTensileRatio; set => SteelMaxYieldToTensileRatio = value; }
        /// <summary>
        /// Emodulus and PoissonsRatio are the names the checks read; they write through to
        /// SteelEmodulus and SteelPoissonsRatio.
        /// </summary>
        public virtual double? Emodulus { get => SteelEmodulus; set => SteelEmodulus = value; }
        public virtual double? PoissonsRatio { get => SteelPoissonsRatio; set => SteelPoissonsRatio = value; }
        /// <summary>
        /// When left null, Pipe derives the fabrication factor from SteelManuProcess.
        /// </summary>
        public virtual double? FabricationFactor { get => ConditionalSteelFabricationFactor; set => ConditionalSteelFabricationFactor = value; }
        public virtual bool? MaterialHasLuderPlateau { get => SteelMaterialHasLuderPlateau; set => SteelMaterialHasLuderPlateau = value; }
        /// <summary>
        /// The interface exposes this name rather than SteelSupplementaryRequirementU; Pipe treats
        /// it as set only when it is true.
        /// </summary>
        public virtual bool? SupplementaryRequirementU { get => SteelSupplementaryRequirementU; set => SteelSupplementaryRequirementU = value; }

        public virtual double? LinerWallThicknessNominal { get => _LinerWallThicknessNominal; set => _LinerWallThicknessNominal = value; }
        public virtual bool? LinerEnabled { get => _LinerEnabled; set => _LinerEnabled = value; }
        public virtual LinerType? LinerType { get; set; }
        public string LinerMaterialClass { get; set; }
        public double? LinerSMYS { get; set; }
        public double? LinerSMTS { get; set; }
        public double? LinerYieldStressTemperatureDerating { get; set; }
        public double? LinerTensileStrengthTemperatureDerating { get; set; }
        protected virtual MaterialClass? _LinerMaterialClass { get; set; }
        protected virtual double? _LinerSMYS { get => LinerSMYS; set => LinerSMYS = value; }
        protected virtual double? _LinerSMTS { get => LinerSMTS; set => LinerSMTS = value; }
        protected virtual double? _LinerYieldStressTemperatureDerating { get => LinerYieldStressTemperatureDerating; set => LinerYieldStressTemperatureDerating = value; }
        protected virtual double? _LinerTensileStrengthTemperatureDerating { get => LinerTensileStrengthTemperatureDerating; set => LinerTensileStrengthTemperatureDerating = value; }

        /// <summary>
        /// When null, the operation loading uses 1.1; the test and minimum pressures pass a ratio
        /// of 1.0 and never read this value.
        /// </summary>
        public virtual double? IncidentalToDesignPressureRatio { get => _IncidentalToDesignPressureRatio; set => _IncidentalToDesignPressureRatio = value; }
        /// <summary>
        /// Null reads as 0 in Loading, which also measures the internal head from depth minus the
        /// case's reference depth.
        /// </summary>
        public virtual double? WaterDepth { get => _WaterDepth; set => _WaterDepth = value; }
        /// <summary>
        /// Null reads as 1025, both in Loading and in the minimum arrestor depth.
        /// </summary>
        public virtual double? WaterDensityExternal { get => _WaterDensityExternal; set => _WaterDensityExternal = value; }
        public virtual double? MinElevation { get => _MinElevation; set => _MinElevation = value; }
        public virtual double? MaxElevation { get => _MaxElevation; set => _MaxElevation = value; }

        /// <summary>
        /// Read only when ArrestorEnabled is true; a missing dimension passes NaN into the arrestor
        /// calculation.
        /// </summary>
        public virtual double? NominalDiameterArrestor { get => _NominalDiameterArrestor; set => _NominalDiameterArrestor = value; }
        public virtual double? NominalLengthArrestor { get => _NominalLengthArrestor; set => _NominalLengthArrestor = value; }
        public virtual double? NominalThicknessArrestor { get => _NominalThicknessArrestor; set => _NominalThicknessArrestor = value; }
        public virtual double? SMYSArrestor { get => _SmysArrestor; set => _SmysArrestor = value; }
        public virtual bool? ArrestorEnabled { get => _ArrestorEnabled; set => _ArrestorEnabled = value; }
        /// <summary>
        /// ID means NominalDiameterArrestor is an inner diameter, and twice the arrestor thickness
        /// is added to it; any other value, null included, takes it as outer.
        /// </summary>
        public virtual DiameterType? ArrestorDiameterInputOption { get; set; }

        /// <summary>
        /// Nominal steel wall thickness.
        /// </summary>
        public double? Tnom => SteelWallThicknessNominal;

        /// <summary>
        /// Outer steel diameter, whichever diameter the input option says was given.
        /// </summary>
        public double? OuterDiameter => SteelDiameterInputOption == DiameterType.ID ? SteelDiameter + 2 * SteelWallThicknessNominal : SteelDiameter;
    }
}
