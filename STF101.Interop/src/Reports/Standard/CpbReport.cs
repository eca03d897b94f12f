/*
 * Collapse and propagation buckling report type that is created at a named location and logs
 * through a logger keyed to this class.
 */
using log4net;
using System.Reflection;
using STF101.Interop.Constants;
using UIOut = STF101.UI.OutputUnits;

namespace STF101.Interop.Reports.Standard
{
    public class CpbReport : ReportBase
    {
        public CpbReport(MelroVel.ExcelIO xlIo) : base(xlIo)
        {
        }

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
            var sheet = GetReportSheet(CPBREPORT.SHNAME, replace);
            var (i, r, m) = (Inputs, Results, Model);
            PutDiameter(sheet, CPBREPORT.DIAMETERNAME, CPBREPORT.STEELDIAMETERINPUTOPTION);
            Put(sheet, CPBREPORT.STEELWALLTHICKNESSFABRICATIONTOLERANCEINPUTOPTION,
                Parsers.MapSteelWallThicknessFabricationToleranceInputOption(i.SteelWallThicknessFabricationToleranceInputOption));
            Put(sheet, CPBREPORT.COMMONINPUTS, SteelInputs());
            Put(sheet, CPBREPORT.COLLAPSEINPUTS, Out(i.Emodulus, UIOut.Stress), i.PoissonsRatio, Out(i.OutOfRoundness, UIOut.Strain), i.FabricationFactor,
                Parsers.MapSafetyClass(m.CollapseCase.SafetyClass));
            Put(sheet, CPBREPORT.PROPBUCKLINGINPUTS, Parsers.MapSafetyClass(m.PropBucklingCase.SafetyClass), Out(r.MinimumPressure, UIOut.Pressure));
            Put(sheet, CPBREPORT.COLLAPSERESULTS, Out(r.ExternalPressure, UIOut.Pressure), Out(r.MinimumPressure, UIOut.Pressure),
                Out(r.ElasticCollapsePressure, UIOut.Pressure), Out(r.PlasticCollapsePressure, UIOut.Pressure), Out(r.CollapsePressure, UIOut.Pressure));
            Put(sheet, CPBREPORT.COLLAPSESTATUS, Parsers.MapUtilisationText(r.CollapseUtilisation));
            Put(sheet, CPBREPORT.PROPBUCKLINGRESULTS, Out(r.PropBucklingT2, UIOut.Length), Out(r.PropagatingPressure, UIOut.Pressure));
            Put(sheet, CPBREPORT.PROPBUCKLINGSTATUS, Parsers.MapUtilisationText(r.PropBucklingUtilisation));
            Put(sheet, CPBREPORT.COLLAPSECODECHECK, r.CollapseUtilisation, Out(r.CollapseMinimumWallThickness, UIOut.Length));
            Put(sheet, CPBREPORT.PROPBUCKLINGCODECHECK, r.PropBucklingUtilisation, Out(r.PropBucklingMinimumWallThickness, UIOut.Length));
            Put(sheet, CPBREPORT.ARRESTORINPUTS, Out(i.NominalDiameterArrestor, UIOut.Length), Out(i.NominalThicknessArrestor, UIOut.Length),
                i.NominalLengthArrestor, Out(i.SMYSArrestor, UIOut.Stress));
            var arrestor = r.Arrestor;
            Put(sheet, CPBREPORT.ARRESTORRESULTS, Out(arrestor?.Ppr, UIOut.Pressure), Out(arrestor?.PprArrestor, UIOut.Pressure), Out(arrestor?.Px, UIOut.Pressure),
                arrestor?.Utilisation, Out(r.ArrestorMinimumDepth, UIOut.Depth));
            Log.Info("Collapse and propagation buckling report written");
        }
    
    }
}
