/*
 * Does Excel's part for the add-in and no more: opens the workbook in the Excel stand-in, creates the
 * adapter as the workbook's open macro does, connects it, then runs a script of lines:
 *   set NAME VALUE   a user typing into a named cell
 *   call MEMBER [ARG] a button's macro calling a public member of the adapter
 *   get NAME         prints a cell
 * Usage: mono ExcelHost.exe SCRIPT [WORKBOOK]; the script is read from standard input when SCRIPT is "-".
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using STF101.Interop;

internal static class Program
{
    private static int Main(string[] args)
    {
        var workbook = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Workbook", "STF101.xml");
        var lines = args.Length == 0 || args[0] == "-" ? Console.In.ReadToEnd().Split('\n') : File.ReadAllLines(args[0]);
        var adapter = new ExcelAdapter();
        adapter.Connect(new Application().Workbooks.Open(Path.GetFullPath(workbook)));
        foreach (var line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
        {
            var parts = line.Split(new[] { ' ' }, 3);
            switch (parts[0])
            {
                case "set":
                    adapter.Write(parts[1], double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : (object)parts[2]);
                    break;
                case "call":
                    var member = typeof(ExcelAdapter).GetMethod(parts[1]);
                    var arguments = member.GetParameters().Select((p, i) => parts.Length > 2 && i == 0 ? Convert.ChangeType(parts[2], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue);
                    var result = member.Invoke(adapter, arguments.ToArray());
                    if (member.ReturnType != typeof(void)) Console.WriteLine(parts[1] + " -> " + result);
                    break;
                case "get":
                    Console.WriteLine(parts[1] + " = " + Convert.ToString(adapter.Read(parts[1]), CultureInfo.InvariantCulture));
                    break;
                default:
                    Console.Error.WriteLine("Unknown line: " + line);
                    return 1;
            }
        }
        return 0;
    }
}
