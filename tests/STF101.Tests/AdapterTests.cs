/*
 * Drives the workbook adapter end to end through a Connected test book: each test writes and reads
 * cells of the main sheet by MAINSHEET keys, calls adapter validation and calculation methods, and
 * asserts what lands back in the cells. xUnit builds a new AdapterTests, and so a new Connected
 * book, for every test, so no cell values or run flags carry over between tests. The Design helper
 * runs validation and the burst, collapse and propagation buckling calculations directly and then
 * copies their results to the sheet, whereas the public Run jobs are shown to write no results
 * while the licence status reads invalid.
 */
using System.Linq;
using Microsoft.Office.Interop.Excel;
using STF101.Interop.Constants;
using Xunit;

namespace STF101.Tests
{
    public class AdapterTests
    {
        private readonly Connected _book = new Connected();

        /// <summary>
        /// Every calculation must report Success before anything is copied, so a failing
        /// calculation fails the calling test here rather than later as a missing cell value.
        /// </summary>
        private void Design()
        {
            Assert.True(_book.Adapter.ValidateDesign());
            Assert.Equal(CalcStatus.Success, _book.Adapter.CalculateBurst());
            Assert.Equal(CalcStatus.Success, _book.Adapter.CalculateCollapse());
            Assert.Equal(CalcStatus.Success, _book.Adapter.CalculatePropBuckling());
            _book.Adapter.CopyDesignResultsToExcel(true, true);
        }

        [Fact]
        public void StartWritesVersionAndLicenceAndPublicJobsAreRefused()
        {
            // Checked before any job runs, so these values come from setting up the Connected book
            // itself.
            Assert.Equal("1.5.0", _book[MAINSHEET.ASSEMBLYVERSION]);
            Assert.Equal("Licence is invalid", _book[MAINSHEET.LICENCESTATUS]);
            // Emptying the status first makes the later assertion prove that one of the jobs wrote
            // it again, not that the start value was left over.
            _book.Set(MAINSHEET.LICENCESTATUS, null);
            _book.Adapter.RunDesign();
            _book.Adapter.RunLoadInteraction();
            _book.Adapter.CalculateAll();
            Assert.Equal("Licence is invalid", _book[MAINSHEET.LICENCESTATUS]);
            Assert.Null(_book[MAINSHEET.BURSTUTILISATIONFACTOR]);
            Assert.Null(_book[MAINSHEET.LCCUTILISATIONFACTOR]);
        }

        [Fact]
        public void DesignResultsLandOnMain()
        {
            Design();
            // fy = (450 - 6)*0.96 = 426.24 MPa, t1 = 20.6 - 1 - 3 = 16.6 mm, pb = 2t1/(D - t1)*fy*2/sqrt3 = 53.17 MPa,
            // pli = 25*1.1 + 800*9.81*300 Pa = 29.854 MPa, pe = 1025*9.81*300 Pa = 3.0166 MPa, u = (pli - pe)*1.15*1.138/pb.
            Assert.Equal(0.6605, (double)_book[MAINSHEET.BURSTUTILISATIONFACTOR], 5e-4);
            // t1 = (pli - pe)*1.15*1.138*D/(2*fy*2/sqrt3 + (pli - pe)*1.15*1.138) = 11.159 mm, plus 1 + 3 mm.
            Assert.Equal(15.159, (double)_book[MAINSHEET.BURSTWALLTHICKNESSMINIMUMREQUIRED], 5e-3);
            Assert.Equal("OK", _book[MAINSHEET.STATUSBURSTCALCULATIONS]);
            // ppr = 35*fy*(17.6/323.9)^2.5 = 10.268 MPa, u = pe*1.15*1.14/ppr.
            Assert.Equal(0.3852, (double)_book[MAINSHEET.PROPBUCKLINGUTILISATIONFACTOR], 5e-4);
            // Collapse is only required to pass, not matched to a figure, and the arrestor must
            // carry less utilisation than the unarrested pipe.
            Assert.True((double)_book[MAINSHEET.COLLAPSEUTILISATIONFACTOR] < 1);
            Assert.True((double)_book[MAINSHEET.ARRESTORUTILISATION] < (double)_book[MAINSHEET.PROPBUCKLINGUTILISATIONFACTOR]);
        }

        [Fact]
        public void LoadInteractionResultsLandOnMain()
        {
            Assert.True(_book.Adapter.ValidateLoadInteraction());
            Assert.Equal(CalcStatus.Success, _book.Adapter.CalculateLcc());
            Assert.Equal(CalcStatus.Success, _book.Adapter.CalculateDcc());
            _book.Adapter.CopyLoadsResultsToExcel(true, true);
            var r = _book.Adapter.Results;
            // The sheet shows the larger of the two LCC utilisations, compared exactly because the
            // same double is copied.
            Assert.Equal(System.Math.Max(r.LccUtilisationA, r.LccUtilisationB), (double)_book[MAINSHEET.LCCUTILISATIONFACTOR]);
            Assert.True(r.LccInternalOverpressure);
            Assert.Equal("OK", _book[MAINSHEET.STATUSLCCCALCULATIONS]);
            // Results hold metres and the sheet millimetres, hence the factor 1000.
            Assert.Equal(r.DccMinimumWallThickness * 1000, (double)_book[MAINSHEET.DCCWALLTHICKNESSMINIMUMREQUIRED], 9);
        }

        [Fact]
        public void ValidationMarksABadInputAndStopsItsCheckUnlessSwitchedOff()
        {
            // With 8 mm the input becomes invalid for LCC but not for DCC, as the assertions below
            // bear out.
            _book.Set(MAINSHEET.STEELWALLTHICKNESSNOMINAL, 8.0);
            Assert.False(_book.Adapter.ValidateLoadInteraction());
            Assert.Equal("No", _book[MAINSHEET.LCCCALCULATIONSENABLED]);
            Assert.Equal("Yes", _book[MAINSHEET.DCCCALCULATIONSENABLED]);
            Assert.Equal("Error", _book[MAINSHEET.STATUSINPUTVALIDATION]);
            Assert.Contains("45", (string)_book[MAINSHEET.MESSAGEINPUTVALIDATION]);
            // The marker for a bad input sits two columns right of the input cell.
            Assert.Equal("Invalid for LCC", _book.Adapter.GetRange(MAINSHEET.STEELWALLTHICKNESSNOMINAL).Offset(0, 2).Value2);
            Assert.Equal(CalcStatus.InvalidInput, _book.Adapter.CalculateLcc());
            Assert.Equal(CalcStatus.Success, _book.Adapter.CalculateDcc());

            // With validation off, the same 8 mm passes, its marker is cleared and LCC runs.
            _book.Set(MAINSHEET.VALIDATIONENABLED, "Off");
            Assert.True(_book.Adapter.ValidateLoadInteraction());
            Assert.Null(_book.Adapter.GetRange(MAINSHEET.STEELWALLTHICKNESSNOMINAL).Offset(0, 2).Value2);
            Assert.Equal(CalcStatus.Success, _book.Adapter.CalculateLcc());
        }

        [Fact]
        public void RunFlagsSwitchSingleChecksOff()
        {
            _book.Adapter.BurstRunFlag = false;
            // Only burst and arrestor are switched off, so prop buckling still succeeds while its
            // arrestor part gives no result.
            _book.Adapter.ArrestorRunFlag = false;
            Assert.Equal(CalcStatus.NotRun, _book.Adapter.CalculateBurst());
            Assert.Equal(CalcStatus.Success, _book.Adapter.CalculatePropBuckling());
            Assert.Null(_book.Adapter.Results.Arrestor);
        }

        [Fact]
        public void ClearResultsEmptiesMainAndTheReports()
        {
            Design();
            // Creates the burst report sheet, so ClearResults has a report to remove as well as
            // cells to empty.
            _book.Adapter.CurrentModel.BurstReport.Create(true);
            _book.Adapter.ClearResults();
            Assert.Null(_book[MAINSHEET.BURSTUTILISATIONFACTOR]);
            Assert.Null(_book[MAINSHEET.ARRESTORUTILISATION]);
            Assert.DoesNotContain(_book.Workbook.Worksheets.Cast<Worksheet>(), s => s.Name == BURSTREPORT.SHNAME);
        }

        [Fact]
        public void GirthWeldFactorLandsInItsCell()
        {
            // With t2 = 10 - 3 = 7 mm, as the comment below uses; both the returned value and the
            // cell are checked to 4 decimal places.
            _book.Set(MAINSHEET.STEELWALLTHICKNESSNOMINAL, 10.0);
            // D/t2 = 323.9/7 = 46.27, so 1 - 0.01*(46.27 - 20).
            Assert.Equal(0.7373, _book.Adapter.CalculateGirthWeldFactor(), 4);
            Assert.Equal(0.7373, (double)_book[MAINSHEET.GIRTHWELDFACTOR], 4);
        }

        [Fact]
        public void CellChangesReachTheirHandlers()
        {
            Design();
            // A temperature change recomputes the derating, shown in MPa, and clears the results
            // Design copied, as the null burst utilisation shows.
            _book.Set(MAINSHEET.TEMPERATURE, 100.0);
            Assert.Equal(30.0, (double)_book[MAINSHEET.YIELDSTRESSTEMPERATUREDERATING], 9);
            Assert.Equal("List", _book[MAINSHEET.MATERIALCLASS]);
            Assert.Null(_book[MAINSHEET.BURSTUTILISATIONFACTOR]);

            // Entering a SMYS by hand switches the material class from List to Custom.
            _book.Set(MAINSHEET.SMYS, 415.0);
            Assert.Equal("Custom", _book[MAINSHEET.MATERIALCLASS]);
            _book.Set(MAINSHEET.MANUFACTURINGPROCESS, "UOE");
            Assert.Equal(0.85, _book[MAINSHEET.FABRICATIONFACTOR]);
            // Implicit moments empty the functional moment cell and set its load effect factor to
            // 0.5.
            _book.Set(MAINSHEET.MOMENTINPUTOPTION, "Implicit");
            Assert.Null(_book[MAINSHEET.MOMENTFUNCTIONAL]);
            Assert.Equal(0.5, _book[MAINSHEET.LOADEFFECTFACTORMOMENT]);
        }

        [Fact]
        public void DeletingACaseSheetClearsItsRowOfTheCaseTable()
        {
            var storage = (Worksheet)_book.Workbook.Worksheets[STORAGESHEET.SHNAME];
            // Copy with After inserts right behind storage, so taking the copy as sheet 3 holds
            // only while storage is the second sheet.
            storage.Copy(After: storage);
            var sheet = (Worksheet)_book.Workbook.Worksheets[3];
            sheet.Name = "CaseSheet1";
            var table = _book.Adapter.GetRange(STORAGESHEET.CASETABLE);
            // Row 2 of the case table points at the new sheet, row 1 at another sheet whose entry
            // must survive.
            table.Resize(2, 2).Value2 = new object[,] { { "Case 0", "Other" }, { "Case 1", "CaseSheet1" } };
            sheet.Delete();
            // Deleting the sheet clears the first column of its own row, while the other row's
            // sheet entry stays.
            Assert.Null(table[2, 1].Value2);
            Assert.Equal("Other", table[1, 2].Value2);
        }

        [Fact]
        public void ACaseSheetWithoutItsButtonsIsRefused()
        {
            var storage = (Worksheet)_book.Workbook.Worksheets[STORAGESHEET.SHNAME];
            storage.Copy(After: storage);
            ((Worksheet)_book.Workbook.Worksheets[3]).Name = CASES.CASESHEETIDENTIFIER + "1";
            // Connecting a fresh adapter fails because the sheet named as a case sheet is a plain
            // copy of storage; the message names CASEBURSTRUN.
            var error = Assert.Throws<Interop.AdapterExceptions.CaseSheetButtonException>(() => new Interop.ExcelAdapter(_book.Ui).Connect(_book.Workbook));
            Assert.Contains(CASES.CASEBURSTRUN, error.Message);
        }
    }
}
