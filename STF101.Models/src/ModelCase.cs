/*
 * Holds a check's settings and loads, each as an XlModel whose virtual properties the workbook
 * binding can override. For each check, Pipe reads one ModelCase for safety class, load condition
 * and which allowances and derating to include. It also reads a PressureLoadCase for each internal
 * pressure, plus the moment, axial force and strain loads. Every value here is nullable, and Pipe
 * supplies the defaults for null.
 */
using System.Collections.Generic;
using MelroVel.Model;
using MelroVel.Model.Beans;
using STF101.UI;

namespace STF101.Models
{
    /// <summary>
    /// A check's case settings: load condition, safety class and the allowances it includes.
    /// </summary>
    public class ModelCase : XlModel
    {
        protected CaseBean _mb;

        /// <summary>
        /// Lcc and Dcc take Corroded when this is null; the value selects the condition factor.
        /// </summary>
        public virtual PipelineCondition? PipelineCondition { get; set; }
        /// <summary>
        /// Null reads as NORMAL in Pipe.Class.
        /// </summary>
        public virtual SafetyClass? SafetyClass { get; set; }
        /// <summary>
        /// Only true counts the allowance; null and false both leave it out.
        /// </summary>
        public virtual bool? IncludeCorrosionAllowance { get; set; }
        public virtual bool? IncludeErosionAllowance { get; set; }
        /// <summary>
        /// Only true applies the temperature deratings to yield and tensile strength.
        /// </summary>
        public virtual bool? IncludeDerating { get; set; }
    }

    /// <summary>
    /// Internal pressure at a reference depth with the content's density. Bound to a workbook
    /// through _mb, the values convert between the sheet's units and SI.
    /// </summary>
    public class PressureLoadCase : XlModel
    {
        protected PressureBean _mb;
        /// <summary>
        /// Read only while _mb is null; once a bean is attached, every getter and setter goes to
        /// the bean instead.
        /// </summary>
        private double? _pressure, _depth, _density;

        /// <summary>
        /// Converts at the bean boundary: the bean holds sheet units, the getter multiplies by
        /// InputUnits.Pressure and the setter divides, so callers always see SI. With a factor of
        /// 1e5, a bean value of 150 reads as 1.5e7, and a null value stays null both ways.
        /// </summary>
        protected double? _PressureInternal
        {
            get => _mb == null ? _pressure : _mb.Pressure * InputUnits.Pressure;
            set { if (_mb == null) _pressure = value; else _mb.Pressure = value / InputUnits.Pressure; }
        }

        /// <summary>
        /// Unlike pressure, depth and density pass between the bean and the caller without
        /// conversion.
        /// </summary>
        protected double? _ReferenceDepth
        {
            get => _mb == null ? _depth : _mb.Height;
            set { if (_mb == null) _depth = value; else _mb.Height = value; }
        }

        protected double? _MassDensityInternal
        {
            get => _mb == null ? _density : _mb.MassDensity;
            set { if (_mb == null) _density = value; else _mb.MassDensity = value; }
        }

        public virtual double? PressureInternal { get => _PressureInternal; set => _PressureInternal = value; }
        public virtual double? ReferenceDepth { get => _ReferenceDepth; set => _ReferenceDepth = value; }
        public virtual double? MassDensityInternal { get => _MassDensityInternal; set => _MassDensityInternal = value; }
    }

    /// <summary>
    /// Loads given explicitly (functional and environmental) or implicitly (a load effect factor);
    /// values pass the sheet boundary through InputUnitUtils.
    /// </summary>
    public abstract class BeanLoads : XlModel
    {
        protected LoadsBean _mb;
        /// <summary>
        /// Unit factors keyed by property name; each constructor starts Functional at the explicit
        /// unit.
        /// </summary>
        protected readonly Dictionary<string, UnitUtil> InputUnitUtils = new Dictionary<string, UnitUtil>();

        public string FunctionalRange { get; protected set; }
        public string EnvironmentalRange { get; protected set; }
        public string LoadEffectFactorRange { get; protected set; }
        public string OdRange { get; protected set; }

        public virtual double? Functional { get; set; }
        public virtual double? Environmental { get; set; }
        public virtual double? LoadEffectFactor { get; set; }

        /// <summary>
        /// Decides Functional's unit in RecomputeUnitUtil, which has to run again after InputOption
        /// changes for the factor to follow it.
        /// </summary>
        protected abstract bool IsImplicit { get; }
        protected abstract double ExplicitUnit { get; }

        /// <summary>
        /// Implicit input is a plain factor; explicit input has the load's unit.
        /// </summary>
        protected void RecomputeUnitUtil() => InputUnitUtils[nameof(Functional)] = new UnitUtil(IsImplicit ? 1 : ExplicitUnit);
    }

    public class MomentLoads : BeanLoads
    {
        public MomentLoads() => InputUnitUtils[nameof(Functional)] = new UnitUtil(InputUnits.Moment);

        public string MomentInputRange { get; protected set; }
        public string EModRange { get; protected set; }

        public virtual MomentInputOption? InputOption { get; set; }

        /// <summary>
        /// Only Implicit counts; Applied, Secondary, NA and null all take the moment unit.
        /// </summary>
        protected override bool IsImplicit => InputOption == MomentInputOption.Implicit;
        protected override double ExplicitUnit => InputUnits.Moment;
    }

    public class StrainLoads : BeanLoads
    {
        public StrainLoads() => InputUnitUtils[nameof(Functional)] = new UnitUtil(InputUnits.Strain);

        public string StrainInputRange { get; protected set; }
        public string AllowableUndulationRange { get; protected set; }
        public string StrainStiffeningRange { get; protected set; }
        public string StrainAllowableRange { get; protected set; }

        public virtual StrainInputOption? InputOption { get; set; }

        /// <summary>
        /// As with moments, only Implicit switches Functional to a plain factor.
        /// </summary>
        protected override bool IsImplicit => InputOption == StrainInputOption.Implicit;
        protected override double ExplicitUnit => InputUnits.Strain;
    }

    /// <summary>
    /// Not a BeanLoads, so it has no unit table and no implicit option. Pipe reads Functional and
    /// Environmental only for Applied or Secondary and never reads LoadEffectFactor.
    /// </summary>
    public class AxialForceLoads : XlModel
    {
        protected double? _Functional, _Environmental, _LoadEffectFactor;

        public virtual ForceInputOption? InputOption { get; set; }
        public virtual double? Functional { get => _Functional; set => _Functional = value; }
        public virtual double? Environmental { get => _Environmental; set => _Environmental = value; }
        public virtual double? LoadEffectFactor { get => _LoadEffectFactor; set => _LoadEffectFactor = value; }
    }
}
