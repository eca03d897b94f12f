/*
 * Adapts pressure load cases to the workbook. The abstract base reads internal pressure, reference
 * depth and internal mass density through XlAsFunctional and writes them through ToXlValue. Three
 * concrete subclasses name the operation or design, test pressure and Pmin cases without adding
 * members.
 */
using System.Runtime.InteropServices;

using MelroVel;
using STF101.Models;

namespace STF101.Interop
{
    using NullableDouble = System.Nullable<System.Double>;

    [ComVisible(false)]
    public abstract class ExcelPressureLoadCase : PressureLoadCase
    {
        private string _palpaMessage, _palaIntMessage, _palaExtMessage;

        /// <summary>
        /// The three range properties always return null and discard anything passed to their
        /// protected setters.
        /// </summary>
        public string PressureRange
        {
            get { return null; }
            protected set { }
        }

        public string HeightRange
        {
            get { return null; }
            protected set { }
        }

        public string MassDensityRange
        {
            get { return null; }
            protected set { }
        }

        protected ExcelPressureLoadCase(ExcelIO io)
            : base()
        {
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
    }

    [ComVisible(false)]
    public class ExcelTestPressureLoadCase : ExcelPressureLoadCase
    {
    }

    [ComVisible(false)]
    public class ExcelPminPressureLoadCase : ExcelPressureLoadCase
    {
    }
}
