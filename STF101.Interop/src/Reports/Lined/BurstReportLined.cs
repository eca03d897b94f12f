/*
 * Builds the lined burst report by handing the work to Standard.BurstReport with the same ExcelIO
 * and replace flag. Create first stores the current inputs and results in private fields.
 */
using System.Runtime.CompilerServices;

namespace STF101.Interop.Reports.Lined
{
    public class BurstReportLined : Standard.ReportBase
    {
        private Models.Interfaces.InputInterfaces.ISTF101Inputs _inputs;
        private Models.Interfaces.ResultInterfaces.ISTF101Results _results;

        public BurstReportLined(MelroVel.ExcelIO xlIo) : base(xlIo)
        {
        }

        private log4net.ILog Log
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return log4net.LogManager.GetLogger(typeof(BurstReportLined));
            }
        }

        /// <summary>
        /// Keep this default equal to ReportBase.Create, because a call through a ReportBase
        /// reference uses the base default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Create(bool replace = false)
        {
            // Reading Inputs casts XlIo to ExcelAdapter in ReportBase, so another ExcelIO type
            // throws here before any sheet is built.
            _inputs = Inputs;
            _results = Results;
            new Standard.BurstReport(XlIo).Create(replace);
        }
    }
}
