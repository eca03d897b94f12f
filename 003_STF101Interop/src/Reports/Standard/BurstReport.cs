/*
 * Burst report type that is created at a named location in a workbook and logs through a logger
 * keyed to this class.
 */
using log4net;
using System.Reflection;
using UIOut = STF101.UI.OutputUnits;
using UIIn = STF101.UI.InputUnits;

namespace STF101.Interop.Reports.Standard
{
    public class BurstReport : ReportBase
    {
        /// <summary>
        /// Builds the logger on each access. GetCurrentMethod here is the Log getter, whose
        /// ReflectedType is BurstReport, so the logger is named for this class.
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
