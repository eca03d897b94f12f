/*
 * Extends the standard propagation buckling report for clad pipe by building the ordinary sheet
 * first and then overwriting three entries with their clad counterparts: the buckle pressure, the
 * code check value and the status text.
 */
namespace STF101.Interop.Reports.Clad;

using Models.Interfaces.InputInterfaces;
using Models.Interfaces.ResultInterfaces;
using Standard;
using STF101.Interop.Constants;

public class CpbReportClad : ReportBase
{
    private ISTF101Inputs _inputs;

    private ISTF101Results _results;

    public CpbReportClad(MelroVel.ExcelIO xlIo) : base(xlIo)
    {
    }


    private log4net.ILog Log => log4net.LogManager.GetLogger
        (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public override void Create(bool replace = false)
    {
        _inputs = Inputs;
        _results = Results;
        new CpbReport(XlIo).Create(replace);
        var sheet = GetReportSheet(CPBREPORT.SHNAME);
        // The clad layer counts towards the propagation buckling resistance.
        PutAt(sheet, CPBREPORT.PROPBUCKLINGRESULTS, 2, Out(_results.CladBucklePressure, UI.OutputUnits.Pressure));
        PutAt(sheet, CPBREPORT.PROPBUCKLINGCODECHECK, 1, _results.CladPropBuckleCheck);
        // The status text is derived from the same clad check value written just above, so the two
        // cells always agree.
        Put(sheet, CPBREPORT.PROPBUCKLINGSTATUS, Parsers.MapUtilisationText(_results.CladPropBuckleCheck));
        Log.Info("Clad propagation buckling written");
    }
}
