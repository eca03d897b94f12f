/*
 * Exposes the moment load inputs of the sheet as typed properties, reading and writing cells
 * through a LoadsBean. Values are converted through the Functional unit entry. The input option
 * decides what is shown: functional and environmental moments in one mode, a load effect factor in
 * implicit mode. Changing the option raises a change for every property, and ReloadUnits rebuilds
 * the unit conversions.
 */
using MelroVel;
using MelroVel.Model.Beans;
using STF101.Interop.Constants;
using STF101.Models;

namespace STF101.Interop
{
    public class ExcelMomentLoads : MomentLoads
    {
        /// <summary>
        /// Sets no ranges and builds no bean here; only the io constructor does that.
        /// </summary>
        public ExcelMomentLoads()
        {
            
        }

        /// <summary>
        /// Assigns every range before the bean is created, and recomputes units only once the bean
        /// exists; the steel diameter and EMod ranges are set alongside the moment entries.
        /// </summary>
        public ExcelMomentLoads(ExcelIO io)
        {
            // Set ranges specific for Excel
            MomentInputRange      = MAINSHEET.MOMENTINPUTOPTION;
            FunctionalRange       = MAINSHEET.MOMENTFUNCTIONAL;
            EnvironmentalRange    = MAINSHEET.MOMENTENVIRONMENTAL;
            LoadEffectFactorRange = MAINSHEET.LOADEFFECTFACTORMOMENT;

            OdRange               = MAINSHEET.STEELDIAMETER;
            EModRange             = MAINSHEET.EMODULUS;

            _mb = new LoadsBean(io, this);
            ReloadUnits();
        }

        private MomentInputOption _previousInputOption;

        public override MomentInputOption? InputOption
        {
            get
            {
                return ExcelEnum.LookupStringGetEnum<MomentInputOption>(_mb.MomentInput);
            }
            set
            {
                _mb.MomentInput = ExcelEnum.ConvertEnumToValue(value);
                // Every value shown depends on the option, so all of them change.
                OnPropertyChanged(string.Empty);
            }
        }
        /// <summary>
        /// Returns null in implicit mode and a converted value otherwise, even when the option cell
        /// maps to no option. The setter stores the value whatever mode is active.
        /// </summary>
        public override double? Functional
        {
            get
            {
                if (InputOption == MomentInputOption.Implicit)
                {
                    return null;
                }
                return ToXlValue(_mb.Functional);
            }
            set
            {
                _mb.Functional = FromXlValue(value);
                OnPropertyChanged();
            }
        }
        public override double? Environmental
        {
            get
            {
                if (InputOption == MomentInputOption.Implicit)
                {
                    return null;
                }
                return ToXlValue(_mb.Environmental);
            }
            set
            {
                _mb.Environmental = FromXlValue(value);
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The reverse of Functional: with the option Implicit, Functional and Environmental give
        /// null and this gives the converted factor. Any other option, or an unreadable one, gives
        /// null here.
        /// </summary>
        public override double? LoadEffectFactor
        {
            get
            {
                if (InputOption != MomentInputOption.Implicit)
                {
                    return null;
                }
                return ToXlValue(_mb.LoadEffectFactor);
            }
            set
            {
                _mb.LoadEffectFactor = FromXlValue(value);
                OnPropertyChanged();
            }
        }



        public void OnMomentTypeChange(double steelId, double steelOd, double eMod)
        {

            ReloadUnits();
        }

        private double? ToXlValue(double? value)
        {
            // Every value here converts through the Functional unit entry, so Environmental and
            // LoadEffectFactor share its unit. The value comes from the sheet and leaves in SI.
            return InputUnitUtils[nameof(Functional)].ToSIValue(value);
        }
        /// <summary>
        /// Runs in the opposite direction from ToXlValue, turning an SI value into the sheet's unit
        /// before it is stored.
        /// </summary>
        private double? FromXlValue(double? value)
        {
            return InputUnitUtils[nameof(Functional)].ToXLValue(value);
        }
        /// <summary>
        /// Besides the io constructor, OnMomentTypeChange calls it.
        /// </summary>
        public void ReloadUnits()
        {
            RecomputeUnitUtil();
        }

        private static class MomentMappers
        {
            public static Mapper OutputMapper;
        }
    }
}
