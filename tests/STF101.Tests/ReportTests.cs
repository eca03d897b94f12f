/*
 * Runs every calculation on the shipped workbook and creates the burst, collapse and propagation
 * buckling, LCC and DCC reports. It then reads named cells from the report sheets to check inputs,
 * results and statuses for standard, lined and clad pipes. xUnit builds a new instance for each
 * test, so each test gets its own workbook in _book.
 */
using Microsoft.Office.Interop.Excel;
using STF101.Interop.Constants;
using STF101.Interop.Reports.Clad;
using STF101.Interop.Reports.Lined;
using Xunit;

namespace STF101.Tests
{
    public class ReportTests
    {
        private readonly Connected _book = new Connected();

        /// <summary>
        /// Reads the row-th cell, counted from 1, of a name defined on the given sheet, as its raw
        /// Value2.
        /// </summary>
        private object Cell(string sheet, string name, int row = 1) =>
            ((Worksheet)_book.Workbook.Worksheets[sheet]).Names.Item(name).RefersToRange[row].Value2;

        /// <summary>
        /// Validation and all five calculations run before any of the four reports is created.
        /// </summary>
        private void RunAll()
        {
            _book.Adapter.ValidateAll();
            _book.Adapter.CalculateBurst();
            _book.Adapter.CalculateCollapse();
            _book.Adapter.CalculatePropBuckling();
            _book.Adapter.CalculateLcc();
            _book.Adapter.CalculateDcc();
            var model = _book.Adapter.CurrentModel;
            foreach (var report in new[] { model.BurstReport, model.CpbReport, model.LccReport, model.DccReport }) report.Create(true);
        }

        [Fact]
        public void StandardReportsShowInputsResultsAndStatuses()
        {
            RunAll();
            Assert.Equal("Outer diameter", Cell(BURSTREPORT.SHNAME, BURSTREPORT.DIAMETERNAME));
            // Report inputs appear in sheet units: 323.9 for the diameter, not 0.3239.
            Assert.Equal(323.9, (double)Cell(BURSTREPORT.SHNAME, BURSTREPORT.COMMONINPUTS), 9);
            Assert.Equal(0.6605, (double)Cell(BURSTREPORT.SHNAME, BURSTREPORT.OPERATIONALCODECHECK), 5e-4);
            Assert.Equal("OK", Cell(BURSTREPORT.SHNAME, BURSTREPORT.OPERATIONALSTATUS));
            Assert.Equal("Normal", Cell(CPBREPORT.SHNAME, CPBREPORT.COLLAPSEINPUTS, 5));
            Assert.Equal(10.268, (double)Cell(CPBREPORT.SHNAME, CPBREPORT.PROPBUCKLINGRESULTS, 2), 5e-3);
            Assert.Equal("Internal overpressure", Cell(LCCREPORT.SHNAME, LCCREPORT.INTERNALOVERPRESSURE));
            Assert.Equal(300.0, (double)Cell(LCCREPORT.SHNAME, LCCREPORT.COMMONINPUTS, 7), 9);
            Assert.Equal("OK", Cell(DCCREPORT.SHNAME, DCCREPORT.CODESTATUSB));
            Assert.Equal("External overpressure", Cell(DCCREPORT.SHNAME, DCCREPORT.INTERNALOVERPRESSURE));
        }

        [Fact]
        public void LinedPipeGetsLinedReports()
        {
            // With the liner on and a 14 mm wall, the model gets the lined burst report and its
            // operational status is NOT OK. The liner thickness still reads back as 3e-3 in SI.
            _book.Set(MAINSHEET.LINERENABLED, "Yes");
            _book.Set(MAINSHEET.STEELWALLTHICKNESSNOMINAL, 14.0);
            Assert.IsType<BurstReportLined>(_book.Adapter.CurrentModel.BurstReport);
            RunAll();
            Assert.Equal(14.0, (double)Cell(BURSTREPORT.SHNAME, BURSTREPORT.COMMONINPUTS, 2), 9);
            Assert.Equal("NOT OK", Cell(BURSTREPORT.SHNAME, BURSTREPORT.OPERATIONALSTATUS));
            Assert.Equal(3e-3, _book.Adapter.Results.LinerWallThickness, 9);
        }

        [Fact]
        public void CladPipeReportsCountTheCladLayer()
        {
            _book.Set(MAINSHEET.LINERTYPE, "Not in contact");
            _book.Set(MAINSHEET.LINERENABLED, "Yes");
            _book.Set(MAINSHEET.STEELWALLTHICKNESSNOMINAL, 10.0);
            Assert.IsType<CpbReportClad>(_book.Adapter.CurrentModel.CpbReport);
            RunAll();
            var results = _book.Adapter.Results;
            // The report shows the clad buckle pressure in MPa, the SI value divided by 1e6.
            Assert.Equal(results.CladBucklePressure / 1e6, (double)Cell(CPBREPORT.SHNAME, CPBREPORT.PROPBUCKLINGRESULTS, 2), 9);
            Assert.True(results.CladBucklePressure > results.PropagatingPressure);
            Assert.Equal(results.CladMaterialBurstPressure / 1e6, (double)Cell(BURSTREPORT.SHNAME, BURSTREPORT.OPERATIONALRESULTS, 6), 9);
        }
    }
}
