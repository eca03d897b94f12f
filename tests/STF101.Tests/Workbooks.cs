using System;
using System.IO;
using Microsoft.Office.Interop.Excel;
using STF101.Interop;
using Xunit;

// The library's event hub and the log are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace STF101.Tests
{
    /// <summary>
    /// The shipped workbook opened in the Excel stand-in, with an adapter connected as the workbook's
    /// open macro does; the licence stand-in refuses, so tests call the internal members behind the gate.
    /// </summary>
    internal sealed class Connected
    {
        public Connected()
        {
            Workbook = new Application().Workbooks.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Workbook", "STF101.xml"));
            Adapter = new ExcelAdapter(Ui);
            Adapter.Connect(Workbook);
        }

        public Workbook Workbook { get; }
        public ExcelAdapter Adapter { get; }
        public AnswerNo Ui { get; } = new AnswerNo();

        public object this[string name] => Adapter.Read(name);

        public void Set(string name, object value) => Adapter.Write(name, value);

        internal sealed class AnswerNo : IUiService
        {
            public string Asked;

            public bool PopupYesNo(string message)
            {
                Asked = message;
                return false;
            }
        }
    }
}
