/*
 * Extends the shared Model with one report object per check, and keeps all of them out of JSON.
 */
using STF101.Interop.Reports.Clad;
using STF101.Interop.Reports.Lined;
using STF101.Interop.Reports.Standard;
using STF101.Models;
using STF101.Models.Interfaces.InputInterfaces;
using STF101.Models.Interfaces.ResultInterfaces;

namespace STF101.Interop
{
    /// <summary>
    /// Main model class
    /// </summary>
    public class ExcelModel : STF101.Models.Model
    {
        public ExcelModel(ISTF101Inputs inputs, ISTF101Results results, MelroVel.ExcelIO xlIo, Pipe[] pipes)
            : base(inputs, results, xlIo, pipes)
        {
            // Each kind of pipe gets the reports of its kind.
            switch (pipes[0])
            {
                case LinedPipe _:
                    (BurstReport, CpbReport, LccReport, DccReport) = (new BurstReportLined(xlIo), new CpbReportLined(xlIo), new LccReportLined(xlIo), new DccReportLined(xlIo));
                    break;
                case CladPipe _:
                    (BurstReport, CpbReport, LccReport, DccReport) = (new BurstReportClad(xlIo), new CpbReportClad(xlIo), new LccReportClad(xlIo), new DccReportClad(xlIo));
                    break;
                default:
                    (BurstReport, CpbReport, LccReport, DccReport) = (new BurstReport(xlIo), new CpbReport(xlIo), new LccReport(xlIo), new DccReport(xlIo));
                    break;
            }
        }


        /// <summary>
        /// JsonIgnore keeps each report out of Newtonsoft.Json serialization, so a model rebuilt
        /// from JSON has these as null until they are assigned again.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ReportBase BurstReport { get; set; }
        

        [Newtonsoft.Json.JsonIgnore]
        public ReportBase CpbReport { get; set; }
        

        [Newtonsoft.Json.JsonIgnore]
        public ReportBase DccReport { get; set; }
        

        [Newtonsoft.Json.JsonIgnore]
        public ReportBase LccReport { get; set; }
       


    
    }
}
