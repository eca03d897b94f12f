/*
 * Tests the spreadsheet binding library on its own. An ExcelIO connected to the shipped workbook
 * reads and writes cells by range name and sends change events only to handlers for the touched
 * name. It maps named ranges onto object properties with unit scaling and value validation, and it
 * backs beans with ranges named by their owners. Screen-updating nesting and enum lookups between
 * cell values, codes and members are checked without a workbook.
 */
using System;
using System.Collections.Generic;
using MelroVel;
using MelroVel.Model.Beans;
using Microsoft.Office.Interop.Excel;
using STF101.Interop.Constants;
using Xunit;

namespace STF101.Tests
{
    public class MelroVelTests
    {
        /// <summary>
        /// Opens a fresh workbook on each call and asserts that Connect raises WorkbookConnect with
        /// the same ExcelIO instance.
        /// </summary>
        private static (ExcelIO Io, Workbook Book) Connect()
        {
            var book = new Application().Workbooks.Open(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Workbook", "STF101.xml"));
            var io = new ExcelIO();
            ExcelIO connected = null;
            io.WorkbookConnect += sender => connected = sender;
            io.Connect(book);
            Assert.Same(io, connected);
            return (io, book);
        }

        /// <summary>
        /// This is the target object for Mapper and LoadsBean; its properties receive the mapped
        /// cell values.
        /// </summary>
        private sealed class Pipe
        {
            public double? Diameter { get; set; }
            public string Grade { get; set; }
        }

        [Fact]
        public void ReadsAndWritesByNameAndRefusesUnknownNames()
        {
            var (io, _) = Connect();
            Assert.Equal(323.9, io.Read(MAINSHEET.STEELDIAMETER));
            io.Write(MAINSHEET.STEELDIAMETER, 406.4);
            Assert.Equal(406.4, io.GetRange(MAINSHEET.STEELDIAMETER).Value2);
            // An unknown name throws InvalidNameException, an ArgumentOutOfRangeException that
            // carries the bad name. A value the cell cannot take throws ExcelException.
            var error = Assert.Throws<InvalidNameException>(() => io.Read("Main_NoSuchName"));
            Assert.Equal("Main_NoSuchName", error.Name);
            Assert.IsAssignableFrom<ArgumentOutOfRangeException>(error);
            Assert.Throws<ExcelException>(() => io.Write(MAINSHEET.SMYS, new object()));
        }

        [Fact]
        public void AWriteReachesOnlyTheHandlersOfTheNameItTouches()
        {
            var (io, book) = Connect();
            var seen = new List<string>();
            io.AddChangeHandler(MAINSHEET.SMYS, target => seen.Add(target.Address));
            io.AddChangeHandler(MAINSHEET.SMTS, target => seen.Add("SMTS"));
            io.Write(MAINSHEET.SMYS, 415.0);
            book.Application.EnableEvents = false;
            io.Write(MAINSHEET.SMYS, 450.0);
            // Only the SMYS handler fires, receiving the changed range, and only once. The second
            // write happens with Excel events off, and SMTS is never written.
            Assert.Equal(new[] { io.GetRange(MAINSHEET.SMYS).Address }, seen);
        }

        [Fact]
        public void ExecuteReadsMapsInSiAndRecordsBrokenRules()
        {
            var (io, _) = Connect();
            var pipe = new Pipe();
            var mapper = new Mapper(io);
            // The predicate holds only below 0.3, so the read value 0.3239 fails it. The failure
            // is keyed by range name, with the property name as its text.
            mapper.Define(pipe, MAINSHEET.STEELDIAMETER, p => p.Diameter).WithValueValidation(d => d < 0.3);
            mapper.Define(pipe, MAINSHEET.MATERIALCLASS, p => p.Grade, readOnly: true);
            // The unit is set after Define and before Execute, and Execute scales the sheet's
            // 323.9 by 1e-3 to 0.3239.
            io.SetUnit(MAINSHEET.STEELDIAMETER, 1e-3);
            io.Execute();
            Assert.Equal(0.3239, pipe.Diameter.Value, 12);
            Assert.Equal("List", pipe.Grade);
            Assert.Equal("Diameter", io.ValidationFailures[MAINSHEET.STEELDIAMETER]);
        }

        [Fact]
        public void ABeanReadsAndWritesTheRangeItsOwnerNames()
        {
            var (io, _) = Connect();
            var bean = new LoadsBean(io, new Pipe());
            // PressureBean locates its cell through the owner's PressureRange property, and
            // setting Pressure writes that cell. LoadsBean over a Pipe leaves Environmental null.
            var bound = new PressureBean(io, new { PressureRange = MAINSHEET.PRESSUREINTERNALOPERATION });
            Assert.Equal(25.0, bound.Pressure);
            bound.Pressure = 30.0;
            Assert.Equal(30.0, io.Read(MAINSHEET.PRESSUREINTERNALOPERATION));
            Assert.Null(bean.Environmental);
        }

        [Fact]
        public void ScreenUpdatingNestsAndHonoursItsModes()
        {
            var application = new Application();
            var updating = new ExcelScreenUpdating(application);
            // Off and On nest: two Offs need two Ons before updating returns, and an extra On
            // leaves it on.
            updating.Off();
            updating.Off();
            updating.On();
            Assert.False(application.ScreenUpdating);
            updating.On();
            Assert.True(application.ScreenUpdating);
            updating.On();
            Assert.True(application.ScreenUpdating);

            // With deactivate, Off leaves updating unchanged. reverseMode swaps the two calls: Off
            // turns updating on and On turns it off.
            new ExcelScreenUpdating(application, deactivate: true).Off();
            Assert.True(application.ScreenUpdating);
            var reverse = new ExcelScreenUpdating(application, reverseMode: true);
            application.ScreenUpdating = false;
            reverse.Off();
            Assert.True(application.ScreenUpdating);
            reverse.On();
            Assert.False(application.ScreenUpdating);
        }

        [Fact]
        public void EnumLookupsTakeNamesDescriptionsAndCodes()
        {
            // Int lookups accept a double or a numeric string, and a code with no member gives
            // null. String lookups match descriptions such as "Not in contact" and give null for a
            // non-string.
            Assert.Equal(PipelineCondition.Incomplete, ExcelEnum.LookupIntGetEnum<PipelineCondition>(2.0));
            Assert.Equal(PipelineCondition.SystemTest, ExcelEnum.LookupIntGetEnum<PipelineCondition>("3"));
            Assert.Null(ExcelEnum.LookupIntGetEnum<PipelineCondition>(9.0));
            Assert.Equal(SafetyClass.NORMAL, ExcelEnum.LookupStringGetEnum<SafetyClass>("Normal"));
            Assert.Null(ExcelEnum.LookupStringGetEnum<SafetyClass>(2.0));
            Assert.Equal(LinerType.NotAttached, ExcelEnum.LookupStringGetEnum<LinerType>("Not in contact"));
            Assert.Equal(YesNo.Yes, ExcelEnum.LookupStringGetEnum<YesNo>(ExcelEnum.Yes()));
            // Converting back gives the member name, not its description.
            Assert.Equal("NORMAL", ExcelEnum.ConvertEnumToValue((SafetyClass?)SafetyClass.NORMAL));
            Assert.Equal(true, ExcelEnum.FromCell("On", typeof(bool?)));
            Assert.Equal(false, ExcelEnum.FromCell("No", typeof(bool?)));
        }
    }
}
