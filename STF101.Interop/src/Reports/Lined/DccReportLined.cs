/*
 * Builds the DccReport output for lined pipe by delegating entirely to the standard report, and
 * writes no lined-specific values afterwards.
 */
namespace STF101.Interop.Reports.Lined;

using Models.Interfaces.InputInterfaces;
using Models.Interfaces.ResultInterfaces;
using Standard;

public class DccReportLined : ReportBase
{
    private ISTF101Inputs _inputs;

    private ISTF101Results _results;

    public DccReportLined(MelroVel.ExcelIO xlIo) : base(xlIo)
    {
    }


    private log4net.ILog Log => log4net.LogManager.GetLogger
        (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public override void Create(bool replace = false)
    {
        _inputs = Inputs;
        _results = Results;
        // Passes this report's own Excel I/O object, so the output goes through the same
        // connection.
        new DccReport(XlIo).Create(replace);
    }

}
