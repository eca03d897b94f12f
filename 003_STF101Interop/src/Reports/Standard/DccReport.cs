/*
 * Dynamic contact curve report type that is created at a named location in a workbook. It imports
 * output, input and SI unit aliases and logs under its own class name.
 */
using log4net;
using System.Reflection;
using UIOut = STF101.UI.OutputUnits;
using UIIn = STF101.UI.InputUnits;
using UISI = STF101.UI.Units;

namespace STF101.Interop.Reports.Standard
{
    /// <summary>
    /// STF101 dynamic contact curve report
    /// </summary>
    public class DccReport : ReportBase
    {
        /// <summary>
        /// GetCurrentMethod resolves to this getter, whose ReflectedType is DccReport, so log
        /// output is tagged with this class.
        /// </summary>
        private ILog Log => LogManager.GetLogger(MethodInfo.GetCurrentMethod().ReflectedType);

        /// <summary>
        /// Create in specified workbook at specified location (named range)
        /// </summary>
        /// <param name="replace">Replace existing named range or sheet</param>
        public override void Create(bool replace = false)
        {

        }

    }
}
