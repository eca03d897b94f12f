/*
 * Burst report type that is created at a named location in a workbook and logs through a logger
 * keyed to this class.
 */
using log4net;
using System.Reflection;
using STF101.Interop.Constants;
using UIOut = STF101.UI.OutputUnits;

namespace STF101.Interop.Reports.Standard
{
    public class BurstReport : ReportBase
    {
        public BurstReport(MelroVel.ExcelIO xlIo) : base(xlIo)
        {
        }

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
            var sheet = GetReportSheet(BURSTREPORT.SHNAME, replace);
            var (i, r, m) = (Inputs, Results, Model);
            PutDiameter(sheet, BURSTREPORT.DIAMETERNAME, BURSTREPORT.STEELDIAMETERINPUTOPTION);
            Put(sheet, BURSTREPORT.COMMONINPUTS, SteelInputs());
            Put(sheet, BURSTREPORT.STEELWALLTHICKNESSFABRICATIONTOLERANCEINPUTOPTION,
                Parsers.MapSteelWallThicknessFabricationToleranceInputOption(i.SteelWallThicknessFabricationToleranceInputOption));
            Put(sheet, BURSTREPORT.OPERATIONALINPUTS, PressureInputs(m.OperationPressure, m.BurstOperationCase, i.IncidentalToDesignPressureRatio));
            Put(sheet, BURSTREPORT.TESTINPUTS, PressureInputs(m.TestPressure, m.BurstTestCase, null));
            Put(sheet, BURSTREPORT.OPERATIONALRESULTS, Out(r.ExternalPressure, UIOut.Pressure), Out(r.LocalIncidentalPressure, UIOut.Pressure),
                Out(r.BurstT1, UIOut.Length), Out(r.BurstFy, UIOut.Stress), Out(r.BurstFu, UIOut.Stress), Out(r.BurstResistance, UIOut.Pressure));
            Put(sheet, BURSTREPORT.TESTRESULTS, Out(r.ExternalPressure, UIOut.Pressure), Out(r.LocalTestPressure, UIOut.Pressure),
                Out(r.BurstTestT1, UIOut.Length), Out(r.BurstTestFy, UIOut.Stress), Out(r.BurstTestFu, UIOut.Stress), Out(r.BurstTestResistance, UIOut.Pressure));
            Put(sheet, BURSTREPORT.OPERATIONALCODECHECK, r.BurstUtilisation, Out(r.BurstMinimumWallThickness, UIOut.Length),
                Out(r.MinimumSystemTestPressure, UIOut.Pressure), Out(r.MinimumMillTestPressure, UIOut.Pressure));
            Put(sheet, BURSTREPORT.OPERATIONALSTATUS, Parsers.MapUtilisationText(r.BurstUtilisation));
            Put(sheet, BURSTREPORT.TESTCODECHECK, r.BurstTestUtilisation);
            Put(sheet, BURSTREPORT.TESTSTATUS, Parsers.MapUtilisationText(r.BurstTestUtilisation));
            Log.Info("Burst report written");
        }

        /// <summary>
        /// Pressure, reference depth, content density, incidental ratio, safety class and the yield
        /// derating that the case includes.
        /// </summary>
        private object[] PressureInputs(STF101.Models.PressureLoadCase pressure, STF101.Models.ModelCase check, double? incidentalRatio)
        {
            return new[] { Out(pressure.PressureInternal, UIOut.Pressure), pressure.ReferenceDepth, pressure.MassDensityInternal, incidentalRatio,
                Parsers.MapSafetyClass(check.SafetyClass), Out(check.IncludeDerating == true ? Inputs.SteelYieldStressTemperatureDerating : 0, UIOut.Stress) };
        }

    }
}
