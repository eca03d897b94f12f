/*
 * Base for report writers that fill sheets of the open Excel workbook. The constructor caches the
 * Excel application and workbook from the ExcelIO it is given. Model, Inputs and Results are read
 * through that ExcelIO on each access, which requires it to be an ExcelAdapter. Subclasses
 * override Create and use these helpers to find or copy a sheet from the template workbook and
 * fill its named ranges, with Out scaling SI values into report units.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using STF101.Interop.Constants;
using STF101.Models;

namespace STF101.Interop.Reports.Standard
{
    public class ReportBase
    {
        private Microsoft.Office.Interop.Excel.Application _excelApplicationInstance;
        private Microsoft.Office.Interop.Excel.Workbook _wb;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportBase(MelroVel.ExcelIO xlIo)
        {
            XlIo = xlIo;
            _excelApplicationInstance = xlIo.Application;
            _wb = xlIo.Workbook;
        }

        protected MelroVel.ExcelIO XlIo { get; }

        /// <summary>
        /// The cast runs on every access, so Model follows the adapter's current model. An ExcelIO
        /// that is not an ExcelAdapter throws InvalidCastException here.
        /// </summary>
        protected ExcelModel Model => ((ExcelAdapter)XlIo).CurrentModel;

        protected ExcelInputData Inputs => (ExcelInputData)Model.Inputs;

        protected ResultData Results => Model.Results;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Create(bool replace = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Microsoft.Office.Interop.Excel.Worksheet GetReportSheet(string shname, bool replace = false)
        {
            // Sheets are matched by exact name, and an existing sheet is reused unless replace is
            // set.
            var existing = _wb.Worksheets.Cast<Worksheet>().FirstOrDefault(sheet => sheet.Name == shname);
            if (existing != null && !replace) return existing;
            // Alerts are switched off so Excel deletes the old sheet without asking, and the
            // previous setting is restored straight after.
            var alerts = _excelApplicationInstance.DisplayAlerts;
            _excelApplicationInstance.DisplayAlerts = false;
            existing?.Delete();
            _excelApplicationInstance.DisplayAlerts = alerts;
            // The template sheet is copied after the current last sheet and then looked up again
            // by name, so the template workbook must hold a sheet named shname.
            var last = (Worksheet)_wb.Worksheets[_wb.Worksheets.Count];
            ((Worksheet)GetTemplateBook().Worksheets[shname]).Copy(After: last);
            return (Worksheet)_wb.Worksheets[shname];
        }

        /// <summary>
        /// Writes values into a named block of the report sheet from the top; a value that does not
        /// apply (null or NaN) shows as not applicable.
        /// </summary>
        protected static void Put(Worksheet sheet, string name, params object[] values)
        {
            sheet.Names.Item(name).RefersToRange.Value2 = MelroVel.ExcelEnum.ToColumn(values
                .Select(v => v == null || v is double d && double.IsNaN(d) ? COMMONCONSTANTS.NOTAPPLICABLE : v).ToArray());
        }

        /// <summary>
        /// Writes one value at a row of a named block.
        /// </summary>
        protected static void PutAt(Worksheet sheet, string name, int row, object value)
        {
            // Unlike Put, this writes null as it is; only NaN becomes the not-applicable text.
            sheet.Names.Item(name).RefersToRange[row].Value2 = value is double d && double.IsNaN(d) ? COMMONCONSTANTS.NOTAPPLICABLE : value;
        }

        /// <summary>
        /// An SI value in the report's unit.
        /// </summary>
        protected static object Out(double? value, double unit = 1) => value / unit;

        protected void PutDiameter(Worksheet sheet, string diameterName, string inputOption)
        {
            // Both named blocks come from the same input: the long text ("Inner diameter" or
            // "Outer diameter") and the short code ("ID" or "OD").
            Put(sheet, diameterName, Parsers.MapDiameterString(Inputs.SteelDiameterInputOption));
            Put(sheet, inputOption, Parsers.MapDiameterType(Inputs.SteelDiameterInputOption));
        }

        /// <summary>
        /// The steel inputs that open the burst and collapse reports.
        /// </summary>
        protected object[] SteelInputs()
        {
            var i = Inputs;
            // Put writes these values from the top of the block, so the order of this array
            // decides which row each value lands in.
            return new[] { Out(i.SteelDiameter, UI.OutputUnits.Length), Out(i.Tnom, UI.OutputUnits.Length),
                Out(i.SteelWallThicknessFabricationTolerance, UI.OutputUnits.Length), Out(i.SteelWallThicknessCorrosionAllowance, UI.OutputUnits.Length),
                Out(i.ErosionAllowance, UI.OutputUnits.Length), Out(i.SteelSMYS, UI.OutputUnits.Stress), Out(i.SteelSMTS, UI.OutputUnits.Stress),
                Parsers.MapBoolToYesNo(i.SupplementaryRequirementU), Out(i.WaterDepth, UI.OutputUnits.Depth) };
        }

        /// <summary>
        /// The inputs that open the load interaction reports, up to the case's safety class.
        /// </summary>
        protected object[] LoadInputs(ModelCase check)
        {
            var i = Inputs;
            // Only the safety class comes from the case; every other value is shared by all cases.
            return new[] { Out(i.SteelDiameter, UI.OutputUnits.Length), Out(i.Tnom, UI.OutputUnits.Length),
                Out(i.SteelWallThicknessCorrosionAllowance, UI.OutputUnits.Length), Out(i.SteelSMYS, UI.OutputUnits.Stress),
                Out(i.SteelSMTS, UI.OutputUnits.Stress), Parsers.MapSafetyClass(check.SafetyClass) };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetTemplatePath()
        {
            // CodeBase, not Location: a shadow-copied assembly still finds the template beside its original.
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(ReportBase).Assembly.CodeBase).LocalPath), "Templates", "Reports.xml");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Microsoft.Office.Interop.Excel.Workbook GetTemplateBook()
        {
            // Opens the template workbook through the same Excel instance on each call.
            return _excelApplicationInstance.Workbooks.Open(GetTemplatePath());
        }
    }
}
