/*
 * Collapse and propagation buckling report type that is created at a named location and logs
 * through a logger keyed to this class.
 */
using log4net;
using System.Reflection;
using UIOut = STF101.UI.OutputUnits;
using UIIn = STF101.UI.InputUnits;

namespace STF101.Interop.Reports.Standard
{
    public class CpbReport : ReportBase
    {
        /// <summary>
        /// GetCurrentMethod resolves to this getter, whose ReflectedType is CpbReport, and log4net
        /// returns the logger for that type on each access.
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
