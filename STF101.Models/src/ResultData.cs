/*
 * Collects the results of the checks in SI units and derives three liner-related values once, in
 * the constructor, from the inputs. Every settable result starts as NaN and is written by
 * whichever check computes it, so NaN reads as not run or not applicable. The three constructor
 * values are nullable and stay null when they are not derived. The remaining properties are
 * computed on read: maxima of the two criteria, wall thickness net of allowances, and aliases of
 * other results. Status turns a utilisation into 1, 0 or NaN for the pass flags.
 */
using STF101.Models.Interfaces.InputInterfaces;
using STF101.Models.Interfaces.ResultInterfaces;
using STF101.Models.Standard.Burst;
using STF101.Models.Standard.PropBuckling;

namespace STF101.Models
{
    /// <summary>
    /// The checks' results in SI; NaN until a check has run or where a value does not apply.
    /// </summary>
    public class ResultData : ISTF101Results
    {
        private const double NaN = double.NaN;

        /// <summary>
        /// Derives what the model factory reads: the inner diameter of a mechanically attached liner,
        /// the steel wall that the operation pressure needs alone when a liner is enabled, and the
        /// steel plus liner nominal thickness.
        /// </summary>
        public ResultData(ISTF101Inputs inputs, PressureLoadCase operation = null, ModelCase burst = null)
        {
            // A null LinerEnabled counts as no liner.
            var liner = inputs.LinerEnabled == true;
            // Nominal steel thickness plus the liner's when a liner is enabled, and a missing
            // liner thickness adds 0. For example, Tnom 0.020 m and liner 0.003 m give 0.023 m,
            // and a null Tnom gives null.
            SumOfIndividualLayerThickness = inputs.Tnom + (liner ? inputs.LinerWallThicknessNominal ?? 0 : 0);
            // Only a mechanically attached liner narrows the bore; in any other case InnerDiameter
            // stays null. For example, OD 0.3239 m and a layer sum of 0.023 m give 0.3239 - 0.046
            // = 0.2779 m.
            if (liner && inputs.LinerType == LinerType.MechAttached)
                InnerDiameter = inputs.OuterDiameter - 2 * SumOfIndividualLayerThickness;
            // The single-wall requirement is derived only for a lined pipe with an operation load
            // case.
            if (liner && operation != null)
            {
                var load = new Loading(inputs, operation, null);
                // The layer sum and inner diameter are assigned above, before this instance is
                // handed to Pipe, so they are already set when Pipe is built;
                // MinimumSingleWallRequirement is not yet set.
                var pipe = new Pipe(inputs, this);
                // Without a case from the caller, a default case that includes corrosion allowance
                // supplies the strength, the allowances and the safety class.
                burst ??= new ModelCase { IncludeCorrosionAllowance = true };
                var (fy, fu) = pipe.Strength(burst);
                // A null outer diameter goes in as NaN and a null safety class as NORMAL.
                var required = BurstCheck.MinimumWallThickness(load.Pli, load.Pe, inputs.OuterDiameter ?? NaN, fy, fu,
                    burst.SafetyClass ?? SafetyClass.NORMAL, pipe.Allowances(burst, true));
                // A NaN requirement leaves the property null rather than NaN.
                if (!double.IsNaN(required)) MinimumSingleWallRequirement = required;
            }
        }

        public double? InnerDiameter { get; }
        public double? MinimumSingleWallRequirement { get; }
        public double? SumOfIndividualLayerThickness { get; }

        /// <summary>
        /// Results start as NaN so that an unrun check is not mistaken for a zero value.
        /// </summary>
        public double ExternalPressure { get; set; } = NaN;
        public double LocalIncidentalPressure { get; set; } = NaN;
        public double LocalTestPressure { get; set; } = NaN;
        public double MinimumPressure { get; set; } = NaN;

        public double BurstFy { get; set; } = NaN;
        public double BurstFu { get; set; } = NaN;
        public double BurstTestFy { get; set; } = NaN;
        public double BurstTestFu { get; set; } = NaN;
        public double BurstT1 { get; set; } = NaN;
        public double BurstResistance { get; set; } = NaN;
        public double BurstUtilisation { get; set; } = NaN;
        public double BurstTestT1 { get; set; } = NaN;
        public double BurstTestResistance { get; set; } = NaN;
        public double BurstTestUtilisation { get; set; } = NaN;
        public double BurstMinimumWallThickness { get; set; } = NaN;
        public double BurstAllowances { get; set; } = NaN;
        public double MinimumSystemTestPressure { get; set; } = NaN;
        public double MinimumMillTestPressure { get; set; } = NaN;

        public double CollapseT1 { get; set; } = NaN;
        public double ElasticCollapsePressure { get; set; } = NaN;
        public double PlasticCollapsePressure { get; set; } = NaN;
        public double CollapsePressure { get; set; } = NaN;
        public double CollapseUtilisation { get; set; } = NaN;
        public double CollapseMinimumWallThickness { get; set; } = NaN;

        public double PropBucklingT2 { get; set; } = NaN;
        public double PropagatingPressure { get; set; } = NaN;
        public double PropBucklingUtilisation { get; set; } = NaN;
        public double PropBucklingMinimumWallThickness { get; set; } = NaN;
        /// <summary>
        /// Unlike the numeric results, a missing arrestor result is null, not NaN.
        /// </summary>
        public ArrestorUtilResult? Arrestor { get; set; }
        public double ArrestorMinimumDepth { get; set; } = NaN;

        public double LccT2 { get; set; } = NaN;
        public double LccBurstResistance { get; set; } = NaN;
        public double PlasticMoment { get; set; } = NaN;
        public double PlasticAxialForce { get; set; } = NaN;
        public double Beta { get; set; } = NaN;
        public double AlphaC { get; set; } = NaN;
        public double AlphaP { get; set; } = NaN;
        public double DesignMomentA { get; set; } = NaN;
        public double DesignMomentB { get; set; } = NaN;
        public double DesignForceA { get; set; } = NaN;
        public double DesignForceB { get; set; } = NaN;
        /// <summary>
        /// Defaults to false until the load-controlled check sets it.
        /// </summary>
        public bool LccInternalOverpressure { get; set; }
        public double LccUtilisationA { get; set; } = NaN;
        public double LccUtilisationB { get; set; } = NaN;
        public double LccMinimumWallThickness { get; set; } = NaN;

        public double DccT2 { get; set; } = NaN;
        public double DccBurstResistance { get; set; } = NaN;
        public double CriticalStrain { get; set; } = NaN;
        public double GirthWeldFactorUsed { get; set; } = NaN;
        public double DesignStrainA { get; set; } = NaN;
        public double DesignStrainB { get; set; } = NaN;
        public double DccUtilisationA { get; set; } = NaN;
        public double DccUtilisationB { get; set; } = NaN;
        public double DccMinimumWallThickness { get; set; } = NaN;

        /// <summary>
        /// Math.Max returns NaN when either argument is NaN, so the governing utilisation stays NaN
        /// until both criteria are set. For example, A 0.8 and B NaN give NaN.
        /// </summary>
        public double LccUtilisation => System.Math.Max(LccUtilisationA, LccUtilisationB);
        public double DccUtilisation => System.Math.Max(DccUtilisationA, DccUtilisationB);

        /// <summary>
        /// Required burst thickness less allowances, e.g. 0.0200 m minus 0.0035 m gives 0.0165 m;
        /// the result is NaN if either value is unset.
        /// </summary>
        public double MinComponentWallThickness => BurstMinimumWallThickness - BurstAllowances;
        public double MinComponentWallThicknessIncludingTolerances => BurstMinimumWallThickness;
        public double IdealBurstPressure { get; set; } = NaN;
        public double MaterialBurstPressure => BurstResistance;
        public double AllowableBurstPressure { get; set; } = NaN;
        public double PressureContainmentCheck => BurstUtilisation;
        /// <summary>
        /// A check passes at exactly 1: a utilisation of 1.0 gives 1, 1.02 gives 0, and an unrun
        /// check gives NaN.
        /// </summary>
        public double PressureContainmentCheckStatus => Status(BurstUtilisation);
        public double DisplacementInducedCollapsePressure => CollapsePressure;
        public double CombinedLoadingCriteria_X => LccUtilisationA;
        public double CombinedLoadingCriteria_X_Env => LccUtilisationB;
        public double FatalTestAbleStatus => Status(BurstTestUtilisation);

        public double LinerCriticalCompression { get; set; } = NaN;
        public double LinerYieldStressTemperatureDeratingFactor { get; set; } = NaN;
        public double LinerTensileStrengthTemperatureDeratingFactor { get; set; } = NaN;
        public double NominalMinimumYieldStrength { get; set; } = NaN;
        public double NominalMinimumTensileStrength { get; set; } = NaN;
        public double LinerWallThickness { get; set; } = NaN;

        public double CrushingThickness { get; set; } = NaN;
        public double CladMaterialBurstPressure { get; set; } = NaN;
        public double CladBucklePressure { get; set; } = NaN;
        public double CladPropBuckleCheck { get; set; } = NaN;

        /// <summary>
        /// 1 when a utilisation passes, 0 when it fails, NaN before it is known.
        /// </summary>
        private static double Status(double utilisation) => double.IsNaN(utilisation) ? NaN : utilisation <= 1 ? 1 : 0;
    }
}
