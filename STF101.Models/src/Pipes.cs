/*
 * Runs the pipeline checks for one pipe and writes every intermediate and final value into a
 * shared ResultData. Model calls one Pipe method per check. Each method reads inputs with defaults
 * for missing values, builds pressures with Loading and subtracts the case's allowances from the
 * nominal thickness. It then calls the static check classes and stores the results. Several
 * methods overwrite the same fields, such as ExternalPressure and MinimumPressure, which therefore
 * hold whichever check ran last. LinedPipe and CladPipe run the base check first and then read
 * what it stored.
 */
using System;
using STF101.Models.Interfaces.InputInterfaces;
using STF101.Models.Standard;
using STF101.Models.Standard.Burst;
using STF101.Models.Standard.Collapse;
using STF101.Models.Standard.Dcc;
using STF101.Models.Standard.Lcc;
using STF101.Models.Standard.PropBuckling;
using Hub = STF101.RuntimeValidation.events.ExcelEventHandler;

namespace STF101.Models
{
    /// <summary>
    /// Pressures at the pipe's water depth: external, local incidental (operation) or local (test, minimum).
    /// </summary>
    internal readonly struct Loading
    {
        /// <summary>
        /// Missing depth is 0 and missing density 1025. The internal pressure is taken over depth
        /// minus the case's reference depth, so a case referenced at 10 m on a pipe at 100 m passes
        /// 90 m. A given incidentalRatio wins over the input ratio, which defaults to 1.1; with no
        /// case, Pli is 0.
        /// </summary>
        public Loading(ISTF101Inputs inputs, PressureLoadCase internalCase, double? incidentalRatio)
        {
            var depth = inputs.WaterDepth ?? 0;
            Pe = BurstCheck.ExternalPressure(inputs.WaterDensityExternal ?? 1025, depth);
            Pli = internalCase == null ? 0 : BurstCheck.LocalIncidentalPressure(internalCase.PressureInternal ?? 0,
                incidentalRatio ?? inputs.IncidentalToDesignPressureRatio ?? 1.1, internalCase.MassDensityInternal ?? 0, depth - (internalCase.ReferenceDepth ?? 0));
        }

        public double Pe { get; }
        public double Pli { get; }
    }

    /// <summary>
    /// A steel pipe: runs the standard's checks for the model's cases and loads and writes ResultData.
    /// </summary>
    public class Pipe
    {
        protected readonly ISTF101Inputs In;
        /// <summary>
        /// The single results object every check method writes into and the overrides read back
        /// from.
        /// </summary>
        protected readonly ResultData Res;

        public Pipe(ISTF101Inputs inputs, ResultData results)
        {
            In = inputs;
            Res = results;
        }

        /// <summary>
        /// A missing diameter or thickness carries NaN into the arithmetic instead of throwing.
        /// </summary>
        protected double D => In.OuterDiameter ?? double.NaN;
        protected double T => In.Tnom ?? double.NaN;
        protected double E => In.Emodulus ?? double.NaN;
        /// <summary>
        /// Poisson's ratio defaults to 0.3 and out-of-roundness to 0.
        /// </summary>
        protected double Nu => In.PoissonsRatio ?? 0.3;
        protected double F0 => In.OutOfRoundness ?? 0;
        /// <summary>
        /// An entered fabrication factor wins; otherwise it comes from the manufacturing process,
        /// taken as Seamless when that is also missing.
        /// </summary>
        protected double Afab => In.FabricationFactor ?? Factors.AlphaFab(In.SteelManuProcess ?? ManufacturingProcess.Seamless);

        /// <summary>
        /// Corrosion and erosion allowances that the case includes, plus the fabrication tolerance when asked.
        /// </summary>
        protected internal double Allowances(ModelCase c, bool fabrication) =>
            (fabrication ? In.SteelWallThicknessFabricationTolerance ?? 0 : 0)
            + (c.IncludeCorrosionAllowance == true ? In.SteelWallThicknessCorrosionAllowance ?? 0 : 0)
            + (c.IncludeErosionAllowance == true ? In.ErosionAllowance ?? 0 : 0);

        protected internal (double Fy, double Fu) Strength(ModelCase c)
        {
            // Derating applies only when the case asks for it; otherwise a derating of 0 is
            // passed.
            var derate = c.IncludeDerating == true;
            var u = In.SupplementaryRequirementU == true;
            // A missing SMYS or SMTS passes NaN on.
            var fy = Factors.Fy(In.SteelSMYS ?? double.NaN, derate ? In.SteelYieldStressTemperatureDerating ?? 0 : 0, u);
            var fu = Factors.Fu(In.SteelSMTS ?? double.NaN, derate ? In.SteelTensileStrengthTemperatureDerating ?? 0 : 0, u);
            return (fy, fu);
        }

        protected static SafetyClass Class(ModelCase c) => c.SafetyClass ?? SafetyClass.NORMAL;

        /// <summary>
        /// The minimum internal pressure uses a ratio of 1.0 rather than the incidental ratio;
        /// without a MinPressure case it is 0.
        /// </summary>
        private double Pmin(Model m) => new Loading(In, m.MinPressure, 1.0).Pli;

        /// <summary>
        /// The combined loading checks hold for D/t2 up to 45.
        /// </summary>
        private void WarnOutsideRange(Model m, double t2, string check)
        {
            // D of 0.5 m with t2 of 0.01 m gives 50, which triggers a warning showing 50.0; a NaN
            // ratio compares false and raises no warning.
            if (D / t2 > 45) m.Warn("SteelWallThicknessNominal", "D/t2 = " + (D / t2).ToString("0.0") + " is over 45, outside the range of the " + check + " check.");
        }

        /// <summary>
        /// Uses no internal case, so only Pe matters, and stores it in the results before returning
        /// it.
        /// </summary>
        protected double ExternalPressure() => Res.ExternalPressure = new Loading(In, null, null).Pe;

        public virtual CalcStatus Burst(Model m)
        {
            var op = m.BurstOperationCase;
            var sc = Class(op);
            // Fy and Fu are stored so that CladPipe can reuse them after this method returns.
            var (fy, fu) = Strength(op);
            (Res.BurstFy, Res.BurstFu) = (fy, fu);
            var operation = new Loading(In, m.OperationPressure, null);
            Res.ExternalPressure = operation.Pe;
            Res.LocalIncidentalPressure = operation.Pli;
            // With a 1 mm fabrication tolerance, 3 mm corrosion and a case that includes only
            // corrosion, this is 4 mm; PropBuckling, Lcc and Dcc pass false and would get 3 mm.
            Res.BurstAllowances = Allowances(op, true);
            // Kept in the results because CladPipe adds its clad thickness to it.
            Res.BurstT1 = T - Res.BurstAllowances;
            Res.BurstResistance = BurstCheck.Pb(D, Res.BurstT1, fy, fu);
            // Uses the full nominal thickness, with no allowance taken off.
            Res.IdealBurstPressure = BurstCheck.Pb(D, T, fy, fu);
            // The resistance is divided by gm and the burst form of gSC, and Pe is then added.
            Res.AllowableBurstPressure = Res.BurstResistance / (Factors.GammaM * Factors.GammaSC(sc, true)) + operation.Pe;
            Res.BurstUtilisation = BurstCheck.Utilisation(operation.Pli, operation.Pe, D, Res.BurstT1, fy, fu, sc);
            Res.BurstMinimumWallThickness = BurstCheck.MinimumWallThickness(operation.Pli, operation.Pe, D, fy, fu, sc, Res.BurstAllowances);
            Res.MinimumSystemTestPressure = BurstCheck.MinimumSystemTestPressure(operation.Pli, sc);
            Res.MinimumMillTestPressure = BurstCheck.MinimumMillTestPressure(operation.Pli, operation.Pe, sc, In.SupplementaryRequirementU == true);

            // The test case has its own strength, allowances and safety class but shares the
            // operation's external pressure; its local pressure uses a ratio of 1.0.
            var test = m.BurstTestCase;
            var (fyTest, fuTest) = Strength(test);
            (Res.BurstTestFy, Res.BurstTestFu) = (fyTest, fuTest);
            Res.LocalTestPressure = new Loading(In, m.TestPressure, 1.0).Pli;
            Res.BurstTestT1 = T - Allowances(test, true);
            Res.BurstTestResistance = BurstCheck.Pb(D, Res.BurstTestT1, fyTest, fuTest);
            Res.BurstTestUtilisation = BurstCheck.Utilisation(Res.LocalTestPressure, operation.Pe, D, Res.BurstTestT1, fyTest, fuTest, Class(test));
            return CalcStatus.Success;
        }

        public virtual CalcStatus Collapse(Model m)
        {
            var c = m.CollapseCase;
            var (fy, _) = Strength(c);
            // Collapse reads only external and minimum internal pressure, not the operation
            // pressure.
            var pe = ExternalPressure();
            Res.MinimumPressure = Pmin(m);
            Res.CollapseT1 = T - Allowances(c, true);
            Res.ElasticCollapsePressure = CollapseCheck.Pel(D, Res.CollapseT1, E, Nu);
            Res.PlasticCollapsePressure = CollapseCheck.Pp(D, Res.CollapseT1, fy, Afab);
            Res.CollapsePressure = CollapseCheck.Pc(D, Res.CollapseT1, fy, Afab, E, Nu, F0,
                Hub.OnIterationStarting, Hub.OnIterationEnded);
            // Utilisation is the factored external demand over Pc; t1 here includes the
            // fabrication tolerance, unlike in the other three checks.
            Res.CollapseUtilisation = Factors.ExternalDemand(pe, Res.MinimumPressure, Class(c)) / Res.CollapsePressure;
            Res.CollapseMinimumWallThickness = CollapseCheck.MinimumWallThickness(pe, Res.MinimumPressure, D, fy, Afab, E, Nu, F0, Class(c), Allowances(c, true));
            return CalcStatus.Success;
        }

        public virtual CalcStatus PropBuckling(Model m)
        {
            var c = m.PropBucklingCase;
            var sc = Class(c);
            var (fy, _) = Strength(c);
            var pe = ExternalPressure();
            var pmin = Res.MinimumPressure = Pmin(m);
            // Propagation buckling leaves the fabrication tolerance out of t2.
            var t2 = Res.PropBucklingT2 = T - Allowances(c, false);
            Res.PropagatingPressure = PropBucklingCheck.Ppr(D, t2, fy, Afab);
            Res.PropBucklingUtilisation = PropBucklingCheck.Utilisation(pe, pmin, D, t2, fy, Afab, sc);
            Res.PropBucklingMinimumWallThickness = PropBucklingCheck.MinimumWallThickness(pe, pmin, D, fy, Afab, sc, Allowances(c, false));
            Res.ArrestorMinimumDepth = PropBucklingCheck.MinimumArrestorDepth(pmin, In.WaterDensityExternal ?? 1025, D, t2, fy, Afab, sc);
            // Cleared first, so an arrestor result from an earlier run does not remain once the
            // arrestor is switched off.
            Res.Arrestor = null;
            if (In.ArrestorEnabled == true)
            {
                var tba = In.NominalThicknessArrestor ?? double.NaN;
                // An inner arrestor diameter of 0.30 m with 0.03 m thickness gives 0.36 m outer.
                var dba = (In.NominalDiameterArrestor ?? double.NaN) + (In.ArrestorDiameterInputOption == DiameterType.ID ? 2 * tba : 0);
                // The arrestor's yield strength takes no temperature derating.
                var fyba = Factors.Fy(In.SMYSArrestor ?? double.NaN, 0, In.SupplementaryRequirementU == true);
                Res.Arrestor = PropBucklingCheck.Arrestor(pe, pmin, D, t2, fy, Afab, dba, tba, fyba, In.NominalLengthArrestor ?? double.NaN, sc);
            }
            return CalcStatus.Success;
        }

        public virtual CalcStatus Lcc(Model m)
        {
            var c = m.LccCase;
            var sc = Class(c);
            var (fy, fu) = Strength(c);
            var operation = new Loading(In, m.OperationPressure, null);
            // Overwrites the pressure results that Burst and Collapse also write.
            Res.LocalIncidentalPressure = operation.Pli;
            Res.ExternalPressure = operation.Pe;
            var pmin = Res.MinimumPressure = Pmin(m);
            var t2 = Res.LccT2 = T - Allowances(c, false);
            // Only warns; the calculation still runs outside the range.
            WarnOutsideRange(m, t2, "load-controlled");
            // A null load condition takes the Corroded factor.
            var gC = Factors.GammaC(c.PipelineCondition ?? PipelineCondition.Corroded);
            Res.LccBurstResistance = BurstCheck.Pb(D, t2, fy, fu);
            Res.PlasticMoment = LccCheck.Mp(D, t2, fy);
            Res.PlasticAxialForce = LccCheck.Sp(D, t2, fy);
            Res.Beta = LccCheck.Beta(D, t2);
            Res.AlphaC = LccCheck.AlphaC(Res.Beta, fy, fu);
            // The pressure ratio uses the local incidental pressure and is 0 unless Pli exceeds
            // Pe.
            Res.AlphaP = LccCheck.AlphaP(Res.Beta, LccCheck.Qh(operation.Pli, operation.Pe, D, t2, fy, fu));
            // Needs PlasticMoment set above: an implicit load effect factor of 0.5 with Mp of 2e6
            // gives a functional moment of 1e6 and no environmental moment.
            var (mF, mE) = Moments(m.MomentLoads, Res.PlasticMoment);
            var (sF, sE) = Forces(m.AxialForceLoads);
            // The design loads are stored for display; Check rebuilds them itself from mF, mE, sF
            // and sE.
            Res.DesignMomentA = Factors.DesignLoad(mF, mE, Factors.GammaFA, Factors.GammaEA, gC);
            Res.DesignMomentB = Factors.DesignLoad(mF, mE, Factors.GammaFB, Factors.GammaEB, gC);
            Res.DesignForceA = Factors.DesignLoad(sF, sE, Factors.GammaFA, Factors.GammaEA, gC);
            Res.DesignForceB = Factors.DesignLoad(sF, sE, Factors.GammaFB, Factors.GammaEB, gC);
            var (a, b, internalOverpressure) = LccCheck.Check(operation.Pli, operation.Pe, pmin, mF, mE, sF, sE, gC, D, t2, fy, fu, Afab,
                E, Nu, F0, sc);
            Res.LccUtilisationA = a;
            Res.LccUtilisationB = b;
            Res.LccInternalOverpressure = internalOverpressure;
            // Searches thickness with these same loads, so an implicit moment stays fixed at the
            // Mp of the current t2.
            Res.LccMinimumWallThickness = LccCheck.MinimumWallThickness(operation.Pli, operation.Pe, pmin, mF, mE, sF, sE, gC, D, fy, fu, Afab,
                E, Nu, F0, sc, Allowances(c, false));
            return CalcStatus.Success;
        }

        public virtual CalcStatus Dcc(Model m)
        {
            var c = m.DccCase;
            var sc = Class(c);
            var (fy, fu) = Strength(c);
            var pe = ExternalPressure();
            var pmin = Res.MinimumPressure = Pmin(m);
            var t2 = Res.DccT2 = T - Allowances(c, false);
            WarnOutsideRange(m, t2, "displacement-controlled");
            var gC = Factors.GammaC(c.PipelineCondition ?? PipelineCondition.Corroded);
            // The yield-to-tensile ratio defaults to 0.92.
            var ah = In.SteelMaxYieldToTensileRatio ?? 0.92;
            // Left nullable: EpsC and Check receive null when no factor is entered, while
            // GirthWeldFactorUsed reports the DccCheck.GirthWeldFactor value.
            var agw = In.GirthWeldFactor;
            // An implicit strain is the load effect factor itself with no environmental part; NA
            // or missing loads give zero strains.
            var (eF, eE) = Strains(m.StrainLoads);
            Res.DccBurstResistance = BurstCheck.Pb(D, t2, fy, fu);
            Res.GirthWeldFactorUsed = agw ?? DccCheck.GirthWeldFactor(D, t2);
            Res.CriticalStrain = DccCheck.EpsC(pmin, pe, D, t2, fy, fu, ah, agw);
            Res.DesignStrainA = Factors.DesignLoad(eF, eE, Factors.GammaFA, Factors.GammaEA, gC);
            Res.DesignStrainB = Factors.DesignLoad(eF, eE, Factors.GammaFB, Factors.GammaEB, gC);
            (Res.DccUtilisationA, Res.DccUtilisationB) = DccCheck.Check(pmin, pe, eF, eE, gC, D, t2, fy, fu, ah, sc, agw);
            Res.DccMinimumWallThickness = DccCheck.MinimumWallThickness(pmin, pe, eF, eE, gC, D, fy, fu, ah, sc, Allowances(c, false), agw);
            return CalcStatus.Success;
        }

        /// <summary>
        /// Functional and environmental moments; an implicit moment is the load effect factor times Mp.
        /// </summary>
        private static (double, double) Moments(MomentLoads loads, double mp) => loads?.InputOption switch
        {
            MomentInputOption.Implicit => ((loads.LoadEffectFactor ?? 0) * mp, 0),
            MomentInputOption.Applied or MomentInputOption.Secondary => (loads.Functional ?? 0, loads.Environmental ?? 0),
            _ => (0, 0),
        };

        /// <summary>
        /// Null loads or NA give zero forces.
        /// </summary>
        private static (double, double) Forces(AxialForceLoads loads) => loads?.InputOption switch
        {
            ForceInputOption.Applied or ForceInputOption.Secondary => (loads.Functional ?? 0, loads.Environmental ?? 0),
            _ => (0, 0),
        };

        /// <summary>
        /// Functional and environmental strains; an implicit strain is the load effect factor itself.
        /// </summary>
        private static (double, double) Strains(StrainLoads loads) => loads?.InputOption switch
        {
            StrainInputOption.Implicit => (loads.LoadEffectFactor ?? 0, 0),
            StrainInputOption.Applied or StrainInputOption.Secondary => (loads.Functional ?? 0, loads.Environmental ?? 0),
            _ => (0, 0),
        };
    }

    /// <summary>
    /// A steel pipe with a mechanically attached liner: the standard checks plus the liner's own rows.
    /// </summary>
    public class LinedPipe : Pipe
    {
        public LinedPipe(ISTF101Inputs inputs, ResultData results) : base(inputs, results) { }

        /// <summary>
        /// Runs the steel checks first, then adds the liner rows to the same results.
        /// </summary>
        public override CalcStatus Burst(Model m)
        {
            var status = base.Burst(m);
            // The steel temperature, 20 when missing, gives the fallback derating for both liner
            // strengths when theirs are not entered.
            var derating = Factors.TemperatureDerating(In.SteelTemperature ?? 20);
            var tl = In.LinerWallThicknessNominal ?? double.NaN;
            Res.LinerWallThickness = tl;
            Res.LinerYieldStressTemperatureDeratingFactor = In.LinerYieldStressTemperatureDerating ?? derating;
            Res.LinerTensileStrengthTemperatureDeratingFactor = In.LinerTensileStrengthTemperatureDerating ?? derating;
            // The derating is subtracted as a stress, so it shares SMYS's unit.
            Res.NominalMinimumYieldStrength = (In.LinerSMYS ?? double.NaN) - Res.LinerYieldStressTemperatureDeratingFactor;
            Res.NominalMinimumTensileStrength = (In.LinerSMTS ?? double.NaN) - Res.LinerTensileStrengthTemperatureDeratingFactor;
            // Uses the steel inner diameter from nominal thickness: a 3 mm liner with D of 0.30 m
            // and T of 0.02 m gives 0.78*(0.003/0.26 - 0.01), about 0.0012.
            Res.LinerCriticalCompression = 0.78 * (tl / (D - 2 * T) - 0.01);
            return status;
        }
    }

    /// <summary>
    /// A steel pipe with a clad layer: the standard checks plus the rows that count the clad layer.
    /// </summary>
    public class CladPipe : Pipe
    {
        public CladPipe(ISTF101Inputs inputs, ResultData results) : base(inputs, results) { }

        /// <summary>
        /// Clad thickness counted as steel, scaled down by the strength ratio but never up: 3 mm of
        /// clad with SMYS 310 on steel of 450 counts as about 2.07 mm; a missing steel SMYS gives
        /// NaN.
        /// </summary>
        private double CladAsSteel => (In.LinerWallThicknessNominal ?? 0) * Math.Min(1, (In.LinerSMYS ?? 0) / (In.SteelSMYS ?? double.NaN));

        public override CalcStatus Burst(Model m)
        {
            // Must come first, because base.Burst stores the BurstT1, BurstFy and BurstFu read
            // below.
            var status = base.Burst(m);
            Res.CladMaterialBurstPressure = BurstCheck.Pb(D, Res.BurstT1 + CladAsSteel, Res.BurstFy, Res.BurstFu);
            return status;
        }

        public override CalcStatus PropBuckling(Model m)
        {
            var status = base.PropBuckling(m);
            var pe = ExternalPressure();
            // The minimum wall less the clad credit; a NaN from the base search carries through.
            Res.CrushingThickness = Res.PropBucklingMinimumWallThickness - CladAsSteel;
            // Recomputes the case's yield strength, because PropBuckling does not store it.
            Res.CladBucklePressure = PropBucklingCheck.Ppr(D, Res.PropBucklingT2 + CladAsSteel, Strength(m.PropBucklingCase).Fy, Afab);
            // The same factored demand as the base utilisation, over the clad-credited propagating
            // pressure.
            Res.CladPropBuckleCheck = Factors.ExternalDemand(pe, Res.MinimumPressure, Class(m.PropBucklingCase)) / Res.CladBucklePressure;
            return status;
        }
    }
}

namespace STF101.Controllers
{
    using STF101.Models;

    /// <summary>
    /// Each factory builds a new pipe over the given data; the results cast requires a ResultData.
    /// </summary>
    public static class StandardPipes
    {
        public static Pipe GetFirst(ISTF101Inputs inputs, Models.Interfaces.ResultInterfaces.ISTF101Results results) => new Pipe(inputs, (ResultData)results);
    }

    public static class LinedPipes
    {
        public static Pipe GetFirst(ISTF101Inputs inputs, Models.Interfaces.ResultInterfaces.ISTF101Results results) => new LinedPipe(inputs, (ResultData)results);
    }

    public static class CladPipes
    {
        public static Pipe GetFirst(ISTF101Inputs inputs, Models.Interfaces.ResultInterfaces.ISTF101Results results) => new CladPipe(inputs, (ResultData)results);
    }
}
