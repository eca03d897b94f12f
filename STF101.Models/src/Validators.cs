/*
 * Declares FluentValidation rule sets over the same input interface, one per check. The base
 * constructor adds the rules every check shares, and NeedsStiffness adds the elastic properties
 * for the checks that call it. Each subclass adds its own rules after the base ones.
 * OverridePropertyName reports some failures under a name other than the input member's.
 */
using FluentValidation;
using STF101.Models.Interfaces.InputInterfaces;

namespace STF101.Validators
{
    /// <summary>
    /// What every check needs: a positive diameter and wall thickness, t below D/2, and the steel strengths.
    /// </summary>
    public abstract class PipeValidator : AbstractValidator<ISTF101Inputs>
    {
        protected const string Nominal = "SteelWallThicknessNominal";

        protected PipeValidator()
        {
            RuleFor(x => x.OuterDiameter).NotNull().GreaterThan(0).OverridePropertyName("SteelDiameter");
            // t must be below D/2; for example, D 0.3239 m allows t up to, but not including,
            // 0.16195 m.
            RuleFor(x => x.Tnom).NotNull().GreaterThan(0).LessThan(x => x.OuterDiameter / 2).OverridePropertyName(Nominal);
            RuleFor(x => x.SteelSMYS).NotNull().GreaterThan(0);
            RuleFor(x => x.SteelSMTS).NotNull().GreaterThanOrEqualTo(x => x.SteelSMYS);
            // These rules have no NotNull, and FluentValidation's comparison rules pass a null
            // value, so an absent tolerance or allowance is accepted.
            RuleFor(x => x.SteelWallThicknessFabricationTolerance).GreaterThanOrEqualTo(0);
            RuleFor(x => x.SteelWallThicknessCorrosionAllowance).GreaterThanOrEqualTo(0);
            RuleFor(x => x.WaterDepth).NotNull().GreaterThanOrEqualTo(0);
        }

        protected void NeedsStiffness()
        {
            RuleFor(x => x.Emodulus).NotNull().GreaterThan(0);
            RuleFor(x => x.PoissonsRatio).NotNull().GreaterThan(0).LessThan(0.5);
            RuleFor(x => x.OutOfRoundness).GreaterThanOrEqualTo(0);
        }
    }

    public class BurstValidator : PipeValidator
    {
        public BurstValidator() => RuleFor(x => x.IncidentalToDesignPressureRatio).NotNull().GreaterThanOrEqualTo(1);
    }

    public class CollapseValidator : PipeValidator
    {
        public CollapseValidator() => NeedsStiffness();
    }

    public class PropBucklingValidator : PipeValidator
    {
        public PropBucklingValidator()
        {
            // A null ArrestorEnabled counts as off, which skips all four arrestor rules.
            When(x => x.ArrestorEnabled == true, () =>
            {
                RuleFor(x => x.NominalDiameterArrestor).NotNull().GreaterThan(0);
                RuleFor(x => x.NominalThicknessArrestor).NotNull().GreaterThan(0);
                RuleFor(x => x.NominalLengthArrestor).NotNull().GreaterThan(0);
                RuleFor(x => x.SMYSArrestor).NotNull().GreaterThan(0);
            });
        }
    }

    /// <summary>
    /// The load-controlled check holds for D/t2 up to 45.
    /// </summary>
    public class LccValidator : PipeValidator
    {
        public LccValidator()
        {
            NeedsStiffness();
            // t2 is the nominal thickness less the corrosion allowance, with a null allowance
            // taken as 0. For example, D 0.3239 m, t 0.0127 m and allowance 0.003 m give t2 0.0097
            // m and D/t2 of about 33.4, which passes.
            RuleFor(x => x.Tnom).Must((x, t) => x.OuterDiameter / (t - (x.SteelWallThicknessCorrosionAllowance ?? 0)) <= 45)
                .WithMessage("D/t2 must not be over 45 for the load-controlled check.").OverridePropertyName(Nominal);
        }
    }

    public class DccValidator : PipeValidator
    {
        public DccValidator()
        {
            // The ratio may reach 1 but must stay above 0.
            RuleFor(x => x.SteelMaxYieldToTensileRatio).NotNull().GreaterThan(0).LessThanOrEqualTo(1);
            RuleFor(x => x.GirthWeldFactor).GreaterThan(0).LessThanOrEqualTo(1);
        }
    }
}
