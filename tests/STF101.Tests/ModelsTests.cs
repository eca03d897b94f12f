/*
 * Checks the model layer without a workbook. It covers enum lookup by name, unit factors, derived
 * values in ResultData for plain, lined and clad pipes, per-check validators, and a model whose
 * out-of-range check warns through the process-wide event hub. Pipe and Operation build SI inputs
 * and an operating pressure case, which InteropTests reuses.
 */
using System;
using STF101.Models;
using STF101.UI;
using STF101.Utility;
using STF101.Validators;
using Xunit;
using Hub = STF101.RuntimeValidation.events.ExcelEventHandler;

namespace STF101.Tests
{
    public class ModelsTests
    {
        /// <summary>
        /// The defaults describe a 323.9 mm pipe of 450/535 MPa steel in 300 m of water. The wall
        /// is 20.6 mm, with a 1 mm tolerance and a 3 mm corrosion allowance. The liner is 3 mm and
        /// attached unless type says otherwise.
        /// </summary>
        internal static InputData Pipe(bool liner = false, LinerType type = LinerType.MechAttached, double t = 0.0206) => new InputData
        {
            SteelDiameter = 0.3239, SteelDiameterInputOption = DiameterType.OD, SteelWallThicknessNominal = t,
            SteelWallThicknessFabricationTolerance = 0.001, SteelWallThicknessCorrosionAllowance = 0.003,
            SteelSMYS = 450e6, SteelSMTS = 535e6, SteelMaxYieldToTensileRatio = 0.92, WaterDepth = 300, WaterDensityExternal = 1025, IncidentalToDesignPressureRatio = 1.1,
            LinerEnabled = liner, LinerType = type, LinerWallThicknessNominal = 0.003,
        };

        /// <summary>
        /// 25 MPa internal pressure at reference depth 0, with a content density of 800.
        /// </summary>
        internal static PressureLoadCase Operation() => new PressureLoadCase { PressureInternal = 25e6, ReferenceDepth = 0, MassDensityInternal = 800 };

        [Fact]
        public void TryToEnumFindsTheFirstEnumWithTheName()
        {
            // The name matches regardless of case, and the first enum that has it wins: "list"
            // gives MaterialClass.List.
            Assert.True(Conversion.TryToEnum("list", out var type, out var value));
            Assert.Equal(typeof(MaterialClass), type);
            Assert.Equal(MaterialClass.List, value);
            Assert.True(Conversion.TryToEnum("Applied", out type, out _));
            Assert.Equal(typeof(ForceInputOption), type);
            // A name no enum has, or null, returns false. The Bridge converter returns null for
            // "Custom".
            Assert.False(Conversion.TryToEnum("Mechanically", out _, out _));
            Assert.False(Conversion.TryToEnum(null, out _, out _));
            Assert.Null(Conversion.Bridge.ToAxialForceInputOptionOrNull("Custom"));
        }

        [Fact]
        public void UnitsConvertAtTheSheetBoundary()
        {
            // Of gives the factor from sheet units to SI. ToSIValue multiplies by the factor and
            // ToXLValue divides by it: 300 times 1e3 is 300e3, and 0.005 over 1e-2 is 0.5.
            Assert.Equal(1e-3, InputUnits.Of("SteelWallThicknessNominal"));
            Assert.Equal(1e6, InputUnits.Of("_YieldStressTemperatureDerating"));
            Assert.Equal(1.0, InputUnits.Of("IncidentalToDesignPressureRatio"));
            Assert.Equal(1e-2, InputUnits.Of("OutOfRoundness"));
            Assert.Equal(1e3, InputUnits.Of("Functional"));
            Assert.Equal(300e3, new UnitUtil(InputUnits.Moment).ToSIValue(300));
            Assert.Equal(0.5, new UnitUtil(InputUnits.Strain).ToXLValue(0.005).Value, 12);
        }

        [Fact]
        public void DerivedValuesFollowTheLiner()
        {
            var standard = new ResultData(Pipe(), Operation());
            // Without a liner, the inner diameter and single-wall requirement stay null and the
            // layer sum is the steel wall alone.
            Assert.Null(standard.InnerDiameter);
            Assert.Null(standard.MinimumSingleWallRequirement);
            Assert.Equal(0.0206, standard.SumOfIndividualLayerThickness.Value, 12);

            var lined = new ResultData(Pipe(liner: true), Operation());
            // 0.3239 minus 2 times (0.0206 + 0.003) gives 0.2767.
            Assert.Equal(0.3239 - 2 * 0.0236, lined.InnerDiameter.Value, 12);
            // The burst wall alone, fy = 450*0.96 MPa: 11.015 mm for the pressure plus 1 + 3 mm allowances.
            Assert.Equal(0.015015, lined.MinimumSingleWallRequirement.Value, 6);

            // A not-attached liner still adds to the layer sum, 20.6 + 3 = 23.6 mm, but gives no
            // inner diameter.
            var clad = new ResultData(Pipe(liner: true, type: LinerType.NotAttached), Operation());
            Assert.Null(clad.InnerDiameter);
            Assert.Equal(0.0236, clad.SumOfIndividualLayerThickness.Value, 12);
        }

        [Fact]
        public void ValidatorsRefuseWhatTheirFormulasCannotTake()
        {
            Assert.True(new BurstValidator().Validate(Pipe()).IsValid);
            // A 200 mm wall is refused by the burst validator with exactly one error, on the
            // nominal wall thickness.
            var thick = new BurstValidator().Validate(Pipe(t: 0.2));
            Assert.Equal("SteelWallThicknessNominal", Assert.Single(thick.Errors).PropertyName);
            // An 8 mm wall passes the DCC validator but not the LCC one. Collapse reports
            // Emodulus, which Pipe leaves unset. Enabling the arrestor on the default pipe fails
            // propagation buckling.
            Assert.True(new DccValidator().Validate(Pipe(t: 0.008)).IsValid);
            Assert.False(new LccValidator().Validate(Pipe(t: 0.008)).IsValid);
            Assert.Contains(new CollapseValidator().Validate(Pipe()).Errors, e => e.PropertyName == "Emodulus");
            var arrestor = Pipe();
            arrestor.ArrestorEnabled = true;
            Assert.False(new PropBucklingValidator().Validate(arrestor).IsValid);
        }

        [Fact]
        public void ACheckOutsideItsRangeWarnsThroughTheHub()
        {
            // With an 8 mm wall the LCC check warns but still returns Success.
            var inputs = Pipe(t: 0.008);
            inputs.Emodulus = 207e9;
            inputs.PoissonsRatio = 0.3;
            var results = new ResultData(inputs);
            var model = new Model(inputs, results, null, new[] { Controllers.StandardPipes.GetFirst(inputs, results) })
            {
                LccCase = new ModelCase { SafetyClass = SafetyClass.NORMAL, IncludeCorrosionAllowance = true },
                OperationPressure = Operation(),
            };
            string warned = null;
            ModelEventArgs modelWarning = null;
            Action<RuntimeValidation.validationRuntime.ValidationResult> onWarning = w => warned = w.Message;
            // The hub is shared by the process, so the handler is removed in finally even if the
            // assertion throws.
            Hub.WarningRaised += onWarning;
            model.ModelWarning += (caller, e) => modelWarning = e;
            try
            {
                Assert.Equal(CalcStatus.Success, model.CalculateLcc());
            }
            finally
            {
                Hub.WarningRaised -= onWarning;
            }
            // Both the hub message and the model's ModelWarning report the case; the latter names
            // the wall thickness property.
            Assert.Contains("over 45", warned);
            Assert.Equal("SteelWallThicknessNominal", modelWarning.PropertyName);
            // With no OperationPressure set, CalculateBurst returns Failed instead of throwing.
            Assert.Equal(CalcStatus.Failed, new Model(inputs, results, null, new[] { new Pipe(inputs, results) }).CalculateBurst());
        }
    }
}
