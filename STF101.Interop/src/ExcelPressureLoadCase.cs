/*
 * Adapts pressure load cases to the workbook. The abstract base reads internal pressure, reference
 * depth and internal mass density through XlAsFunctional and writes them through ToXlValue. Three
 * concrete subclasses name the operation or design, test pressure and Pmin cases without adding
 * members.
 */
using System.Runtime.InteropServices;

using MelroVel;
using MelroVel.Model.Beans;
using STF101.Interop.Constants;
using STF101.Models;

namespace STF101.Interop
{
    using NullableDouble = System.Nullable<System.Double>;

    [ComVisible(false)]
    public abstract class ExcelPressureLoadCase : PressureLoadCase
    {
        private string _palpaMessage, _palaIntMessage, _palaExtMessage;

        /// <summary>
        /// The names of the case's pressure, reference depth and internal mass density.
        /// </summary>
        public string PressureRange { get; protected set; }

        public string HeightRange { get; protected set; }

        public string MassDensityRange { get; protected set; }

        protected ExcelPressureLoadCase(ExcelIO io, string pressure, string height, string massDensity)
            : base()
        {
            PressureRange = pressure;
            HeightRange = height;
            MassDensityRange = massDensity;
            _mb = new PressureBean(io, this);
        }

        /// <summary>
        /// Writes go through ToXlValue, where ExcelAxialForceLoads uses FromXlValue.
        /// </summary>
        public override NullableDouble PressureInternal
        {
            get { return XlAsFunctional(_PressureInternal); }
            set { _PressureInternal = ToXlValue(value); }
        }

        public override NullableDouble ReferenceDepth
        {
            get { return XlAsFunctional(_ReferenceDepth); }
            set { _ReferenceDepth = ToXlValue(value); }
        }

        public override NullableDouble MassDensityInternal
        {
            get { return XlAsFunctional(_MassDensityInternal); }
            set { _MassDensityInternal = ToXlValue(value); }
        }
    }

    [ComVisible(false)]
    public class ExcelOperationDesignLoadCase : ExcelPressureLoadCase
    {
        public ExcelOperationDesignLoadCase(ExcelIO io)
            : base(io, MAINSHEET.PRESSUREINTERNALOPERATION, MAINSHEET.REFERENCEDEPTHOPERATION, MAINSHEET.MASSDENSITYINTERNALOPERATION)
        {
        }
    }

    [ComVisible(false)]
    public class ExcelTestPressureLoadCase : ExcelPressureLoadCase
    {
        public ExcelTestPressureLoadCase(ExcelIO io)
            : base(io, MAINSHEET.PRESSUREINTERNALTEST, MAINSHEET.REFERENCEDEPTHTEST, MAINSHEET.MASSDENSITYINTERNALTEST)
        {
        }
    }

    [ComVisible(false)]
    public class ExcelPminPressureLoadCase : ExcelPressureLoadCase
    {
        public ExcelPminPressureLoadCase(ExcelIO io)
            : base(io, MAINSHEET.PRESSUREINTERNALMIN, MAINSHEET.REFERENCEDEPTHMIN, MAINSHEET.MASSDENSITYINTERNALMIN)
        {
        }
    }
}
