/*
 * Load-controlled combined loading report type that is created at a named location in a workbook
 * and logs under its own class name.
 */
using log4net;
using System.Linq;
using System.Reflection;
using STF101.Interop.Constants;
using UIOut = STF101.UI.OutputUnits;

namespace STF101.Interop.Reports.Standard
{
    /// <summary>
    /// STF101 load-controlled combined loading report
    /// </summary>
    public class LccReport : ReportBase
    {
        public LccReport(MelroVel.ExcelIO xlIo) : base(xlIo)
        {
        }

        /// <summary>
        /// Resolves the logger on every access; the getter's ReflectedType is LccReport, so
        /// messages are logged under this class's name.
        /// </summary>
        private ILog Log => LogManager.GetLogger(MethodInfo.GetCurrentMethod().ReflectedType);

        /// <summary>
        /// Create in specified workbook at specified location (named range)
        /// </summary>
        /// <param name="replace">Replace existing named range or sheet</param>
        public override void Create(bool replace = false)
        {
            // The sheet is obtained first because every following Put writes into it; the replace
            // flag is passed straight through.
            var sheet = GetReportSheet(LCCREPORT.SHNAME, replace);
            // Results and Model are each read once here, so every value below comes from the same
            // pair of objects.
            var (r, m) = (Results, Model);
            PutDiameter(sheet, LCCREPORT.DIAMETERNAME, LCCREPORT.STEELDIAMETERINPUTOPTION);
            // The LCC case's load inputs come first, then functional and environmental moment,
            // then functional and environmental axial force, all written as one array.
            Put(sheet, LCCREPORT.COMMONINPUTS, LoadInputs(m.LccCase).Concat(new[] { Out(m.MomentLoads.Functional, UIOut.Moment),
                Out(m.MomentLoads.Environmental, UIOut.Moment), Out(m.AxialForceLoads.Functional, UIOut.Force),
                Out(m.AxialForceLoads.Environmental, UIOut.Force) }).ToArray());
            Put(sheet, LCCREPORT.RESULTSA, Out(r.DesignMomentA, UIOut.Moment), Out(r.DesignForceA, UIOut.Force));
            Put(sheet, LCCREPORT.RESULTSB, Out(r.DesignMomentB, UIOut.Moment), Out(r.DesignForceB, UIOut.Force));
            Put(sheet, LCCREPORT.COMMONRESULTS1, Out(r.LccT2, UIOut.Length), Out(r.PlasticMoment, UIOut.Moment),
                Out(r.PlasticAxialForce, UIOut.Force), Out(r.LccBurstResistance, UIOut.Pressure));
            Put(sheet, LCCREPORT.INTERNALOVERPRESSURE, Parsers.MapOverpressureText(r.LccInternalOverpressure));
            // These three values are written as they are, without an Out unit conversion.
            Put(sheet, LCCREPORT.COMMONRESULTS2, r.Beta, r.AlphaC, r.AlphaP);
            Put(sheet, LCCREPORT.COMMONRESULTS3, Out(r.LocalIncidentalPressure, UIOut.Pressure), Out(r.ExternalPressure, UIOut.Pressure),
                Out(r.LccMinimumWallThickness, UIOut.Length));
            // Each utilisation is written twice: as a number here and, below, as the status text
            // that Parsers.MapUtilisationText derives from the same value.
            Put(sheet, LCCREPORT.CODECHECKA, r.LccUtilisationA);
            Put(sheet, LCCREPORT.CODECHECKB, r.LccUtilisationB);
            Put(sheet, LCCREPORT.CODESTATUSA, Parsers.MapUtilisationText(r.LccUtilisationA));
            Put(sheet, LCCREPORT.CODESTATUSB, Parsers.MapUtilisationText(r.LccUtilisationB));
            Log.Info("LCC report written");
        }
    }
}
