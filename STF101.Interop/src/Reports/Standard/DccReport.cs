/*
 * Displacement-controlled combined loading report type that is created at a named location in a
 * workbook and logs under its own class name.
 */
using log4net;
using System.Reflection;
using STF101.Interop.Constants;
using System.Linq;
using UIOut = STF101.UI.OutputUnits;

namespace STF101.Interop.Reports.Standard
{
    /// <summary>
    /// STF101 displacement-controlled combined loading report
    /// </summary>
    public class DccReport : ReportBase
    {
        public DccReport(MelroVel.ExcelIO xlIo) : base(xlIo)
        {
        }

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
            var sheet = GetReportSheet(DCCREPORT.SHNAME, replace);
            var (i, r, m) = (Inputs, Results, Model);
            var strains = m.StrainLoads;
            PutDiameter(sheet, DCCREPORT.DIAMETERNAME, DCCREPORT.STEELDIAMETERINPUTOPTION);
            Put(sheet, DCCREPORT.COMMONINPUTS, LoadInputs(m.DccCase).Concat(new[] { i.SteelMaxYieldToTensileRatio,
                Out(strains.Functional, UIOut.Strain), Out(strains.Environmental, UIOut.Strain) }).ToArray());
            Put(sheet, DCCREPORT.COMPRESSIVESTRAINA, Out(r.DesignStrainA, UIOut.Strain));
            Put(sheet, DCCREPORT.COMPRESSIVESTRAINB, Out(r.DesignStrainB, UIOut.Strain));
            Put(sheet, DCCREPORT.COMMONRESULTS1, Out(r.DccT2, UIOut.Length), Out(r.DccBurstResistance, UIOut.Pressure), r.GirthWeldFactorUsed);
            Put(sheet, DCCREPORT.INTERNALOVERPRESSURE, Parsers.MapOverpressureText(r.MinimumPressure > r.ExternalPressure));
            Put(sheet, DCCREPORT.COMMONRESULTS2, Out(r.MinimumPressure, UIOut.Pressure), Out(r.ExternalPressure, UIOut.Pressure));
            Put(sheet, DCCREPORT.COMMONRESULTS3, Out(r.CriticalStrain, UIOut.Strain), Out(r.DccMinimumWallThickness, UIOut.Length));
            Put(sheet, DCCREPORT.CODECHECKA, r.DccUtilisationA);
            Put(sheet, DCCREPORT.CODECHECKB, r.DccUtilisationB);
            Put(sheet, DCCREPORT.CODESTATUSA, Parsers.MapUtilisationText(r.DccUtilisationA));
            Put(sheet, DCCREPORT.CODESTATUSB, Parsers.MapUtilisationText(r.DccUtilisationB));
            Log.Info("DCC report written");
        }

    }
}
