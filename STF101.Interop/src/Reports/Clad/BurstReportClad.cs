/*
 * Extends the standard burst report for clad pipe by building the ordinary burst sheet first and
 * then overwriting one operational result with the clad material burst pressure in the output
 * pressure unit.
 */
namespace STF101.Interop.Reports.Clad;

using Models.Interfaces.InputInterfaces;
using Models.Interfaces.ResultInterfaces;
using Standard;
using STF101.Interop.Constants;

public class BurstReportClad : ReportBase
{
    private ISTF101Inputs _inputs;

    private ISTF101Results _results;

    public BurstReportClad(MelroVel.ExcelIO xlIo) : base(xlIo)
    {
    }


    private log4net.ILog Log => log4net.LogManager.GetLogger
        (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public override void Create(bool replace = false)
    {
        _inputs = Inputs;
        _results = Results;
        new BurstReport(XlIo).Create(replace);
        // The sheet is looked up only after the standard report has written it, so the clad value
        // overwrites the standard one rather than being overwritten by it.
        var sheet = GetReportSheet(BURSTREPORT.SHNAME);
        // The clad layer counts towards the burst resistance.
        PutAt(sheet, BURSTREPORT.OPERATIONALRESULTS, 6, Out(_results.CladMaterialBurstPressure, UI.OutputUnits.Pressure));
        Log.Info("Clad burst resistance written");
    }
}
