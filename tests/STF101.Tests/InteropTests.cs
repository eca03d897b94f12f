/*
 * Checks the workbook-facing layer against the shipped workbook. Parsers and mappers round-trip
 * between enum members and sheet text. The adapter reads the main sheet into SI inputs, judges
 * strength rules, picks the model's pipe kind, writes result columns and locates names. Case-file
 * versions, licence tokens and log output are each checked on their own. Most tests build a new
 * Connected, which opens the workbook afresh and connects an adapter, so a sheet edit in one test
 * never reaches another. The event hub and the log file are shared by the whole process.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Excel;
using STF101.Initialization;
using STF101.Interop;
using STF101.Interop.Auth;
using STF101.Interop.CaseSheets;
using STF101.Interop.CaseSheets.VersionCheck;
using STF101.Interop.Constants;
using STF101.Models;
using STF101.Models.Database;
using Xunit;
using Hub = STF101.RuntimeValidation.events.ExcelEventHandler;

namespace STF101.Tests
{
    public class InteropTests
    {
        /// <summary>
        /// Each assertion maps a value to its sheet form and parses it back. Where the result
        /// differs from the input, as with SafetyClass.HIGH reading back as the text "High", the
        /// expected value records what the parser yields.
        /// </summary>
        [Fact]
        public void ParsersReadBackWhatTheMapsWrite()
        {
            Assert.Equal(LinerType.NotAttached, Parsers.ParseLinerType(Parsers.MapLinerType(LinerType.NotAttached)));
            Assert.Equal(DiameterInputOption.IDName, Parsers.ParseSteelDiameterInputOption((object)Parsers.MapDiameterType(DiameterType.ID)));
            // This one is not a round trip: the ID option maps straight to its display text.
            Assert.Equal("Inner diameter", Parsers.MapDiameterString(DiameterInputOption.IDName));
            Assert.Equal(PipelineCondition.Incomplete, Parsers.ParsePipelineCondition(Parsers.MapPipelineCondition(PipelineCondition.Incomplete)));
            Assert.Equal("High", Parsers.ParseSafetyClass((object)Parsers.MapSafetyClass(SafetyClass.HIGH)));
            Assert.Equal(MomentInputOption.Secondary, Parsers.ParseMomentType(Parsers.MapMomentType(MomentInputOption.Secondary)));
            Assert.Equal(StrainInputOption.NA, Parsers.ParseStrainType(Parsers.MapStrainType(StrainInputOption.NA)));
            Assert.Equal(ForceInputOption.Applied, Parsers.ParseForceType((object)Parsers.MapForceType(ForceInputOption.Applied)));
            Assert.Equal(MaterialClass.PUP, Parsers.ParseMaterialClass(Parsers.MapMaterialClass(MaterialClass.PUP)));
            Assert.False(Parsers.ParseOnOffToBool(Parsers.MapBoolToOnOff(false)));
            Assert.Equal(true, Parsers.ParseOnOffToBool((object)"ON"));
            Assert.True(Parsers.ParseRunFlagToBool(Parsers.MapBoolToRunFlag(true)));
            Assert.Equal("No", Parsers.MapBoolToYesNo(false));
            Assert.Equal(CaseDataFormat.ExternalOverPressure, Parsers.ParseCaseDataFormat(Parsers.MapOverpressureText(false)));
            // 1.01 is above a utilisation of 1 and reads NOT OK, while NaN gives the
            // not-applicable constant instead of a status.
            Assert.Equal("NOT OK", Parsers.MapUtilisationText(1.01));
            Assert.Equal(COMMONCONSTANTS.NOTAPPLICABLE, Parsers.MapUtilisationText(double.NaN));
            // The overlaps the parsers' comments describe.
            Assert.Equal(ToleranceType.Plus, Parsers.ParseSteelWallThicknessFabricationToleranceInputOption(
                Parsers.MapSteelWallThicknessFabricationToleranceInputOption(ToleranceType.PlusMinus)));
            // SystemTest maps to a text that parses as Corroded. LOW maps to a text that
            // ParseSafetyClass refuses with an exception.
            Assert.Equal(PipelineCondition.Corroded, Parsers.ParsePipelineCondition(Parsers.MapPipelineCondition(PipelineCondition.SystemTest)));
            Assert.Throws<ArgumentOutOfRangeException>(() => Parsers.ParseSafetyClass(Parsers.MapSafetyClass(SafetyClass.LOW)));
            // The run-flag parser accepts only texts it knows: "maybe" throws instead of reading
            // as false.
            Assert.Throws<ArgumentOutOfRangeException>(() => Parsers.ParseRunFlagToBool("maybe"));
        }

        [Fact]
        public void InputDataReadsTheMainSheetInSi()
        {
            // Values are scaled from sheet units to SI on read; for example, the sheet diameter
            // 323.9 times 1e-3 gives 0.3239.
            var inputs = new Connected().Adapter.Inputs;
            Assert.Equal(0.3239, inputs.SteelDiameter.Value, 12);
            Assert.Equal(450e6, inputs.SteelSMYS.Value, 3);
            Assert.Equal(0.005, inputs.OutOfRoundness.Value, 12);
            Assert.Equal(ManufacturingProcess.Seamless, inputs.ManuProcess);
            Assert.Equal(LinerType.MechAttached, inputs.LinerType);
            Assert.Equal(false, inputs.SupplementaryRequirementU);
            Assert.Equal(DiameterType.OD, inputs.ArrestorDiameterInputOption);
            // Load options and moments are read through CurrentModel, not Inputs. Each new
            // Connected here is a separately opened, unedited workbook.
            Assert.Equal(ForceInputOption.Applied, new Connected().Adapter.CurrentModel.AxialForceLoads.InputOption);
            Assert.Equal(300e3, new Connected().Adapter.CurrentModel.MomentLoads.Functional.Value, 6);
        }

        [Fact]
        public void StrengthRulesJudgeTheSheetAsItStandsAndEmptyOptionsReadAsNull()
        {
            var book = new Connected();
            // The unedited sheet breaks no rule. Execute must run again after the edits before
            // their failures appear.
            book.Adapter.Execute();
            Assert.Empty(book.Adapter.ValidationFailures);
            // SMYS 500 is above 0.9*535; liner SMYS 170 is above 0.9*180. Either edit makes its class Custom.
            book.Set(MAINSHEET.SMYS, 500.0);
            book.Set(MAINSHEET.LINERSMTS, 180.0);
            book.Adapter.Execute();
            // Failures are keyed by range name in this order: each material's class cell before
            // its strength cell, steel before liner.
            Assert.Equal(new[] { MAINSHEET.MATERIALCLASS, MAINSHEET.SMYS, MAINSHEET.LINERMATERIALCLASS, MAINSHEET.LINERSMYS },
                book.Adapter.ValidationFailures.Keys);

            // Blank option cells read as null, and with them the design still validates and
            // propagation buckling still succeeds.
            book.Set(MAINSHEET.STEELDIAMETERINPUTOPTION, null);
            book.Set(MAINSHEET.ARRESTORDIAMETERINPUTOPTION, null);
            book.Set(MAINSHEET.LINERTYPE, null);
            Assert.True(book.Adapter.ValidateDesign());
            Assert.Equal(CalcStatus.Success, book.Adapter.CalculatePropBuckling());
            Assert.Null(book.Adapter.Inputs.LinerType);
        }

        [Fact]
        public void ModelFactoryChoosesThePipeKind()
        {
            var io = new Connected().Adapter;
            // The burst alone needs 15.015 mm of steel for this pipe.
            Pipe Kind(InputData inputs) => ExcelModelFactory.GetModel(inputs, new ResultData(inputs, ModelsTests.Operation()), io).Pipe;
            // A 14 mm wall with an attached liner is under 15.015 mm and gives a lined pipe. At 16
            // mm the steel alone suffices and the pipe is plain. With a not-attached liner, 10 mm
            // gives a clad pipe and 13 mm a plain one. Without a liner the pipe is plain.
            Assert.IsType<LinedPipe>(Kind(ModelsTests.Pipe(liner: true, t: 0.014)));
            Assert.IsType<CladPipe>(Kind(ModelsTests.Pipe(liner: true, type: LinerType.NotAttached, t: 0.010)));
            Assert.IsType<Pipe>(Kind(ModelsTests.Pipe(liner: true, type: LinerType.NotAttached, t: 0.013)));
            Assert.IsType<Pipe>(Kind(ModelsTests.Pipe(liner: true, t: 0.016)));
            Assert.IsType<Pipe>(Kind(ModelsTests.Pipe(t: 0.010)));
        }

        [Fact]
        public void CaseFileVersionsAreCheckedAndReported()
        {
            var shown = "";
            // The sink appends each message as type:message| so that type and text can both be
            // searched in one string.
            App.MessageSink = (message, type) => shown += type + ":" + message + "|";
            // The version text is taken from RunGeneral.VersionProgram. JSON without that entry
            // returns false.
            Assert.True(CaseFileVersionAnalyzer.TryGetCaseFileVersionString("{\"RunGeneral\":{\"VersionProgram\":\"1.4.1-beta\"}}", out var text));
            Assert.False(CaseFileVersionAnalyzer.TryGetCaseFileVersionString("{\"ApplicationInfo\":3}", out _));
            // ignorePatch drops the patch number and the suffix: 1.4.1-beta becomes 1.4.0.
            var version = CaseFileVersionAnalyzer.GetVersion(text, ignorePatch: true);
            Assert.Equal(new Version(1, 4, 0), version);
            // A 1.4 file against 1.5 returns true. A 1.3 file returns false and sends the
            // no-automatic-conversion error to the sink.
            Assert.True(CaseFileVersionAnalyzer.IsNewerCaseFileVersion(version, new Version(1, 5, 0)));
            Assert.False(CaseFileVersionAnalyzer.IsNewerCaseFileVersion(new Version(1, 3, 0), new Version(1, 5, 0)));
            // 1.5 counts as an existing case-file version. 1.1 does not, and it sends a
            // no-longer-supported message.
            Assert.True(CaseFileVersionAnalyzer.IsExistingCaseFileVersion(new Version(1, 5, 0)));
            Assert.False(CaseFileVersionAnalyzer.IsExistingCaseFileVersion(new Version(1, 1, 0)));
            // The first message sent is of type Info.
            Assert.Equal("Info:", shown.Substring(0, 5));
            Assert.Contains("Error:There is no automatic conversion support from version 1.3", shown);
            Assert.Contains("1.1 no longer supported", shown);
        }

        [Fact]
        public void ResultWritersFillTheirColumns()
        {
            var book = new Connected();
            book.Adapter.ValidateDesign();
            book.Adapter.CalculateBurst();
            var results = book.Adapter.Results;
            // The storage sheet range A20:A36 holds 17 cells. Range indexing is 1-based, so
            // column[1] is A20 and column[12] is A31.
            var column = ((Worksheet)book.Workbook.Worksheets[STORAGESHEET.SHNAME]).get_Range("A20:A36");
            // Each writer fills the same column in its own layout. The standard writer puts NaN
            // first and the burst utilisation twelfth. The lined writer puts the liner critical
            // compression first. The clad writer puts the pressure containment check fourth and
            // 1.0 fifth.
            ResultWriters.StandardModels(column, results);
            Assert.Equal(double.NaN, column[1].Value2);
            Assert.Equal(results.BurstUtilisation, column[12].Value2);
            ResultWriters.LinedModels(column, results);
            Assert.Equal(results.LinerCriticalCompression, column[1].Value2);
            ResultWriters.CladModels(column, results);
            Assert.Equal(results.PressureContainmentCheck, column[4].Value2);
            Assert.Equal(1.0, column[5].Value2);
        }

        [Fact]
        public void NameContainersListAndLocateTheirNames()
        {
            var book = new Connected();
            var main = new MAINSHEET();
            var sheet = (Worksheet)book.Workbook.Worksheets[MAINSHEET.SHNAME];
            // Addresses returns one entry per listed name, mapping the name to its address.
            var addresses = main.Addresses(sheet);
            Assert.Equal(main.Names().Count, addresses.Count);
            Assert.Equal(book.Adapter.GetRange(MAINSHEET.SMYS).Address, addresses[MAINSHEET.SMYS]);
            // The storage sheet's case table resolves even though the main sheet is the one passed
            // in.
            Assert.Equal("$A$2:$E$11", new STORAGESHEET().Addresses(sheet)[STORAGESHEET.CASETABLE]);
            // A case sheet's names are the sheet's own; its template's name and identifier are none.
            var cases = new CASES().Names();
            Assert.DoesNotContain(CASES.TEMPLATESHEETNAME, cases);
            Assert.DoesNotContain(CASES.CASESHEETIDENTIFIER, cases);
            // Each case name is added to the main sheet at C3, so that CASES can locate it there.
            foreach (var name in cases) sheet.Names.Add(name, sheet.get_Range("C3"));
            Assert.Equal("$C$3", new CASES().Addresses(sheet)[CASES.CASEDCCSTATUS]);
        }

        [Fact]
        public void TheLicenceServiceRefusesAndATokenDiesOnRelease()
        {
            // The feature name keeps only the major and minor parts: 1.5.0 gives STF101-1.5.
            var service = new OneLicenceService("STF101", "1.5.0");
            Assert.Equal("STF101-1.5", service.FeatureName);
            // Authorize throws the licensing library's exception here, so the token below is built
            // by hand.
            Assert.Throws<DNV.One.Licensing.LicensingException>(() => service.Authorize());
            // The token expires one Lifespan from now, so it is still valid when checked.
            var token = new AuthToken(service, DateTime.Now.AddMilliseconds(AuthToken.Lifespan), "data");
            var expired = false;
            token.AfterExpires += (sender, args) => expired = true;
            Assert.True(token.Check());
            Assert.StartsWith("Licence valid until", token.Status);
            // Release ends the token at once: AfterExpires fires and Status switches to the
            // expired text.
            service.Release(token);
            Assert.True(expired);
            Assert.Equal("Licence has expired", token.Status);
        }

        [Fact]
        public void LibraryEventsReachTheLogAndRestartStartsANewOne()
        {
            // The connected workbook is built only for its side effects; the instance is
            // discarded.
            new Connected();
            Hub.LogWarning("library warning 42", "MelroVel");
            // The logged line gives the level, then the source, then the message.
            Assert.Contains("WARN  MelroVel - library warning 42", Text());
            // RestartLog starts a fresh log, so the earlier warning is no longer in the file.
            GlobalLogging.RestartLog();
            Assert.DoesNotContain("library warning 42", Text());
        }

        private static string Text()
        {
            // FileShare.ReadWrite lets the read proceed while the log's writer holds the file
            // open. OpenOrCreate makes a missing log read as empty text.
            using (var reader = new StreamReader(new FileStream(GlobalLogging.LogPath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}
