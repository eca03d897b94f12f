/*
 * Uses reflection to list the workbook names declared as string constants on an
 * IExcelNameContainer, then maps each name to the address of the range it refers to.
 */
using MelroVel;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace STF101.Interop.Constants;

[ComVisible(false)]
public static class ExcelNameContainerExtensions
{
    public static List<string> Names(this IExcelNameContainer obj)
    {
        // IsLiteral together with not IsInitOnly keeps only const fields, so static readonly
        // values such as SHNAME are excluded.
        var fields = obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Where(fi => fi.IsLiteral && !fi.IsInitOnly);
        return fields.Select(x => x.GetRawConstantValue()).Cast<string>().ToList();
    }

    public static Dictionary<string, string> Addresses(this IExcelNameContainer obj, Worksheet sheet)
    {
        var wb = (Workbook)sheet.Parent;

        return obj.Names().ToDictionary(name => name, name =>
        {
            // A workbook-scoped name takes precedence; otherwise the name is looked up among the
            // sheet's own names.
            var wbName = wb.Names.FindName(name);
            if (wbName != null)
            {
                return wbName.RefersToRange.Address;
            }
            var wsName = sheet.Names.Item(name);
            return wsName.RefersToRange.Address;
        });
    }
}
