using System.Runtime.CompilerServices;

namespace STF101.Interop.Reports.Standard
{
    /// <summary>
    /// This base holds COM references to the Excel application and workbook. Subclasses build their
    /// own sheets by overriding Create.
    /// </summary>
    public class ReportBase
    {
        private Microsoft.Office.Interop.Excel.Application _excelApplicationInstance;
        private Microsoft.Office.Interop.Excel.Workbook _wb;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportBase(MelroVel.ExcelIO xlIo)
        {
        }

        /// <summary>
        /// C# takes an optional argument's default from the type the call is made through, so
        /// overrides must keep replace defaulting to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Create(bool replace = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Microsoft.Office.Interop.Excel.Worksheet GetReportSheet(string shname, bool replace = false)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetTemplatePath()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Microsoft.Office.Interop.Excel.Workbook GetTemplateBook()
        {
            return null;
        }
    }
}
