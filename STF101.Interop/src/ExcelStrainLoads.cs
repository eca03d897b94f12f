/*
 * Exposes the strain load inputs of the sheet as typed properties, with cells read and written
 * through a LoadsBean. Units are converted through the Functional unit entry. The input option
 * picks functional and environmental strains, or a load effect factor in implicit mode. Setting
 * the option raises a change for every property, and ReloadUnits rebuilds the unit conversions.
 */
using STF101.Models;
using MelroVel;
using MelroVel.Model.Beans;
using STF101.Interop.Constants;

namespace STF101.Interop
{
    public class ExcelStrainLoads : StrainLoads
    {
        /// <summary>
        /// Sets no ranges and builds no bean here; only the io constructor does that.
        /// </summary>
        public ExcelStrainLoads()
        {
            
        }

        /// <summary>
        /// The undulation, stiffening and allowable-strain ranges are left null, and unlike the
        /// moment loads no EMod range is set. Ranges are assigned before the bean is created, and
        /// units are recomputed afterwards.
        /// </summary>
        public ExcelStrainLoads(ExcelIO io)
        {
            // Set ranges specific for Excel
            StrainInputRange        = MAINSHEET.STRAININPUTOPTION;
            FunctionalRange         = MAINSHEET.STRAINFUNCTIONAL;
            EnvironmentalRange      = MAINSHEET.STRAINENVIRONMENTAL;
            LoadEffectFactorRange    = MAINSHEET.LOADEFFECTFACTORSTRAIN;
            AllowableUndulationRange = null;
            StrainStiffeningRange = null;

            OdRange                 = MAINSHEET.STEELDIAMETER;
            StrainAllowableRange    = null;

            _mb = new LoadsBean(io, this);
            ReloadUnits();
        }

        private StrainInputOption _previousInputOption;

        public override StrainInputOption? InputOption
        {
            get
            {
                return ExcelEnum.LookupStringGetEnum<StrainInputOption>(_mb.StrainInput);
            }
            set
            {
                _mb.StrainInput = ExcelEnum.ConvertEnumToValue(value);
                // Every value shown depends on the option, so all of them change.
                OnPropertyChanged(string.Empty);
            }
        }
        /// <summary>
        /// Null in implicit mode, otherwise the converted cell value, also when the option cannot
        /// be read. The setter stores the value in any mode.
        /// </summary>
        public override double? Functional
        {
            get
            {
                if (InputOption == StrainInputOption.Implicit)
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
                if (InputOption == StrainInputOption.Implicit)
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
        /// Shown only in implicit mode. Example: the option Implicit makes Functional and
        /// Environmental null and returns this factor; any other option, or none, returns null
        /// here.
        /// </summary>
        public override double? LoadEffectFactor
        {
            get
            {
                if (InputOption != StrainInputOption.Implicit)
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

        private double? ToXlValue(double? value)
        {
            // Every value here converts through the Functional unit entry, so Environmental and
            // LoadEffectFactor share its unit. The value comes from the sheet and leaves in SI.
            return InputUnitUtils[nameof(Functional)].ToSIValue(value);
        }
        /// <summary>
        /// Turns an SI value into the sheet's unit before it is stored, the opposite of ToXlValue.
        /// </summary>
        private double? FromXlValue(double? value)
        {
            return InputUnitUtils[nameof(Functional)].ToXLValue(value);
        }

        /// <summary>
        /// The diameter argument is passed in on a strain type change, and the call goes on to
        /// recompute the unit conversions.
        /// </summary>
        public void OnStrainTypeChange(double steelOd)
        {
            ReloadUnits();
        }

        /// <summary>
        /// Called by the io constructor and by OnStrainTypeChange.
        /// </summary>
        public void ReloadUnits()
        {
            RecomputeUnitUtil();
        }

        private static class StrainMappers
        {
            public static Mapper OutputMapper;
        }
    }
}
