// A small in-memory stand-in for the Excel interop assembly: Excel cannot run here. It holds only
// the members the project calls and does their work as Excel does, with cells kept in memory and
// workbooks read from XML Spreadsheet 2003 files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel;

public delegate void WorkbookEvents_SheetChangeEventHandler(object Sh, Range Target);
public delegate void WorkbookEvents_BeforeCloseEventHandler(ref bool Cancel);
public delegate void WorkbookEvents_SheetBeforeDeleteEventHandler(object Sh);

public class Application
{
    public Application() { Workbooks = new Workbooks(this); }
    public Workbooks Workbooks { get; }
    /// <summary>
    /// This stub only stores the flag: nothing is drawn, so switching it off changes nothing,
    /// whereas Excel stops redrawing its window while it is false.
    /// </summary>
    public bool ScreenUpdating { get; set; } = true;
    public bool EnableEvents { get; set; } = true;
    /// <summary>
    /// This stub only stores the flag and never prompts, so it has no effect, whereas Excel uses it
    /// to show or suppress confirmations such as the one on deleting a sheet.
    /// </summary>
    public bool DisplayAlerts { get; set; } = true;

    public Range Intersect(Range Arg1, Range Arg2)
    {
        if (Arg1 == null || Arg2 == null || Arg1.Worksheet != Arg2.Worksheet) return null;
        int r1 = Math.Max(Arg1.R1, Arg2.R1), c1 = Math.Max(Arg1.C1, Arg2.C1);
        int r2 = Math.Min(Arg1.R2, Arg2.R2), c2 = Math.Min(Arg1.C2, Arg2.C2);
        return r1 <= r2 && c1 <= c2 ? new Range(Arg1.Worksheet, r1, c1, r2, c2) : null;
    }
}

public class Workbooks : IEnumerable
{
    private readonly Application _app;
    internal readonly List<Workbook> List = new();
    internal Workbooks(Application app) { _app = app; }
    public int Count => List.Count;
    public Workbook this[object index] => (index is string s
        ? List.FirstOrDefault(w => Xl.Eq(w.Name, s))
        : List.ElementAtOrDefault(Xl.Int(index) - 1)) ?? throw Xl.Err("No open workbook " + index);
    public IEnumerator GetEnumerator() => List.GetEnumerator();

    // A workbook already open is returned as it is.
    public Workbook Open(string Filename)
    {
        var full = Path.GetFullPath(Filename);
        if (List.FirstOrDefault(w => Xl.Eq(w.FullName, full)) is { } open) return open;
        if (!File.Exists(full)) throw Xl.Err("Cannot find the file " + full);
        List.Add(Xl.Read(_app, full));
        return List[List.Count - 1];
    }
}

public class Workbook
{
    internal Workbook(Application app, string fullName)
    {
        Application = app; FullName = fullName; Worksheets = new Sheets(); Names = new Names(this, null);
        Name = System.IO.Path.GetFileName(fullName); Path = System.IO.Path.GetDirectoryName(fullName);
    }

    public Application Application { get; }
    public string Name { get; }
    public string FullName { get; }
    public string Path { get; } // the folder
    public Sheets Worksheets { get; }
    public Sheets Sheets => Worksheets;
    public Names Names { get; }

    public event WorkbookEvents_SheetChangeEventHandler SheetChange;
    public event WorkbookEvents_BeforeCloseEventHandler BeforeClose;
    public event WorkbookEvents_SheetBeforeDeleteEventHandler SheetBeforeDelete;

    public void Close(object SaveChanges = null)
    {
        bool cancel = false;
        if (Application.EnableEvents) BeforeClose?.Invoke(ref cancel);
        if (!cancel) Application.Workbooks.List.Remove(this);
    }

    internal void OnChange(Worksheet ws, Range target) { if (Application.EnableEvents) SheetChange?.Invoke(ws, target); }
    internal void OnBeforeDelete(Worksheet ws) { if (Application.EnableEvents) SheetBeforeDelete?.Invoke(ws); }
}

public class Sheets : IEnumerable
{
    internal readonly List<Worksheet> List = new();
    public int Count => List.Count;
    public object this[object index] => Find(index) ?? throw new ArgumentException("No sheet " + index);
    public IEnumerator GetEnumerator() => List.GetEnumerator();

    internal Worksheet Find(object index) => index is string s
        ? List.FirstOrDefault(w => Xl.Eq(w.Name, s))
        : List.ElementAtOrDefault(Xl.Int(index) - 1);
}

public class Worksheet
{
    internal readonly Workbook Book;
    internal readonly Dictionary<(int, int), object> Data = new();
    private string _name;

    internal Worksheet(Workbook book, string name) { Book = book; _name = name; Names = new Names(book, this); }

    public string Name
    {
        get => _name;
        // This stub refuses only empty and taken names, whereas Excel also refuses names longer
        // than 31 characters or containing any of : \ / ? * [ ].
        set => _name = string.IsNullOrEmpty(value) || Book.Worksheets.List.Any(w => w != this && Xl.Eq(w.Name, value))
            ? throw Xl.Err("Invalid or taken sheet name '" + value + "'") : value;
    }

    public object Parent => Book;
    public Application Application => Book.Application;
    public Names Names { get; }
    public Range Cells => new(this, 1, 1, Xl.MaxRow, Xl.MaxCol);

    // An A1 address ("B3", "$B$3:$D$9", "Main!B3") or a name: sheet-level first, then workbook-level.
    public Range get_Range(object Cell1, object Cell2 = null)
    {
        var a = Resolve(Cell1);
        if (Cell2 == null) return a;
        var b = Resolve(Cell2);
        return new Range(this, Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));
    }

    private Range Resolve(object cell)
    {
        var s = (cell as string)?.Trim();
        var r = cell as Range ?? Xl.Ref(Book, this, s, false) ?? (Names.Item(s) ?? Book.Names.Item(s))?.RefersToRange;
        if (r == null) throw Xl.Err("No range '" + cell + "' on sheet " + Name);
        return r.Worksheet == this ? r : throw Xl.Err("Range '" + cell + "' is not on sheet " + Name);
    }

    // Before/After may be a sheet of another workbook. A taken name becomes "Name (2)".
    public void Copy(object Before = null, object After = null)
    {
        // With neither Before nor After given, this stub throws, whereas Excel copies the sheet
        // into a new workbook.
        var at = (Before ?? After) as Worksheet ?? throw Xl.Err("Copy needs a Before or After worksheet");
        var list = at.Book.Worksheets.List;
        var name = Name;
        for (int i = 2; list.Any(w => Xl.Eq(w.Name, name)); i++) name = $"{Name} ({i})";
        var copy = new Worksheet(at.Book, name);
        foreach (var kv in Data) copy.Data[kv.Key] = kv.Value;
        list.Insert(list.IndexOf(at) + (Before != null ? 0 : 1), copy);
        foreach (var t in Names.List.Select(n => (n.Name, r: n.RefersToRange)))
            copy.Names.Put(t.Name, t.r.Worksheet == this ? new Range(copy, t.r.R1, t.r.C1, t.r.R2, t.r.C2) : t.r);
    }

    public void Delete()
    {
        // Unlike Excel, no confirmation is asked whatever DisplayAlerts holds, the last remaining
        // sheet may be deleted, and names elsewhere pointing at this sheet are removed outright,
        // where Excel keeps them with a #REF! reference.
        Book.OnBeforeDelete(this);
        Book.Worksheets.List.Remove(this);
        Book.Names.List.RemoveAll(n => n.RefersToRange.Worksheet == this);
        foreach (var w in Book.Worksheets.List) w.Names.List.RemoveAll(n => n.RefersToRange.Worksheet == this);
        Names.List.Clear();
    }

    internal object Get(int r, int c) => Data.TryGetValue((r, c), out var v) ? v : null;

    internal void Set(int r, int c, object v) { if (Xl.Norm(v) is { } x) Data[(r, c)] = x; else Data.Remove((r, c)); }
}

public class Range
{
    internal readonly int R1, C1, R2, C2;
    private readonly int _kind; // 0 cells, 1 Rows, 2 Columns: for Count and the one-index indexer

    internal Range(Worksheet ws, int r1, int c1, int r2, int c2, int kind = 0)
    {
        if (r1 < 1 || c1 < 1 || r2 > Xl.MaxRow || c2 > Xl.MaxCol || r1 > r2 || c1 > c2)
            throw Xl.Err($"Range R{r1}C{c1}:R{r2}C{c2} is outside the sheet");
        Worksheet = ws; R1 = r1; C1 = c1; R2 = r2; C2 = c2; _kind = kind;
    }

    public Worksheet Worksheet { get; }
    public object Parent => Worksheet;
    public Application Application => Worksheet.Application;
    public int Row => R1;
    public int Column => C1;
    public Range Rows => new(Worksheet, R1, C1, R2, C2, 1);
    public Range Columns => new(Worksheet, R1, C1, R2, C2, 2);
    public int Count => _kind == 1 ? R2 - R1 + 1 : _kind == 2 ? C2 - C1 + 1 : checked((R2 - R1 + 1) * (C2 - C1 + 1));
    public string Address => Xl.A1(R1, C1) + (R1 == R2 && C1 == C2 ? "" : ":" + Xl.A1(R2, C2));

    // Excel's Range.Item. One index: n-th row of Rows, n-th column of Columns, else n-th cell along the rows.
    public Range this[object RowIndex, object ColumnIndex = null]
    {
        get
        {
            int i = Xl.Int(RowIndex) - 1;
            if (ColumnIndex != null) return Cell(R1 + i, C1 + Xl.Int(ColumnIndex) - 1);
            if (_kind == 1) return new Range(Worksheet, R1 + i, C1, R1 + i, C2);
            if (_kind == 2) return new Range(Worksheet, R1, C1 + i, R2, C1 + i);
            int w = C2 - C1 + 1;
            return Cell(R1 + i / w, C1 + i % w);
        }
    }

    public Range Offset(object RowOffset = null, object ColumnOffset = null)
    {
        int dr = Xl.Int(RowOffset ?? 0), dc = Xl.Int(ColumnOffset ?? 0);
        return new Range(Worksheet, R1 + dr, C1 + dc, R2 + dr, C2 + dc);
    }

    public Range Resize(object RowSize = null, object ColumnSize = null) =>
        new(Worksheet, R1, C1, R1 + Xl.Int(RowSize ?? R2 - R1 + 1) - 1, C1 + Xl.Int(ColumnSize ?? C2 - C1 + 1) - 1);

    // A block reads as object[rows, columns] with lower bounds 1.
    public object Value2
    {
        get
        {
            if (R1 == R2 && C1 == C2) return Worksheet.Get(R1, C1);
            var a = (object[,])Array.CreateInstance(typeof(object), new[] { R2 - R1 + 1, C2 - C1 + 1 }, new[] { 1, 1 });
            foreach (var kv in Worksheet.Data) if (Holds(kv.Key)) a[kv.Key.Item1 - R1 + 1, kv.Key.Item2 - C1 + 1] = kv.Value;
            return a;
        }
        set
        {
            if (value is Array { Rank: 2 } block)
            {
                int b0 = block.GetLowerBound(0), b1 = block.GetLowerBound(1);
                // A block smaller than the range leaves the remaining cells untouched, whereas
                // Excel fills them with #N/A.
                for (int i = 0; i < Math.Min(block.GetLength(0), R2 - R1 + 1); i++)
                    for (int j = 0; j < Math.Min(block.GetLength(1), C2 - C1 + 1); j++)
                        Worksheet.Set(R1 + i, C1 + j, block.GetValue(b0 + i, b1 + j));
            }
            else if (value is Array { Rank: 1 } line)
            {
                int lb = line.GetLowerBound(0);
                if (C1 == C2) // one column: filled from the top
                    for (int i = 0; i < Math.Min(line.Length, R2 - R1 + 1); i++) Worksheet.Set(R1 + i, C1, line.GetValue(lb + i));
                else          // otherwise each row from the left
                    for (int r = R1; r <= R2; r++)
                        for (int j = 0; j < Math.Min(line.Length, C2 - C1 + 1); j++) Worksheet.Set(r, C1 + j, line.GetValue(lb + j));
            }
            else if (Xl.Norm(value) is { } v)
                for (int r = R1; r <= R2; r++)
                    for (int c = C1; c <= C2; c++) Worksheet.Set(r, c, v);
            else Clear();
            Worksheet.Book.OnChange(Worksheet, this);
        }
    }

    public object ClearContents() { Clear(); Worksheet.Book.OnChange(Worksheet, this); return true; }

    private void Clear() => Worksheet.Data.Keys.Where(Holds).ToList().ForEach(k => Worksheet.Data.Remove(k));

    private bool Holds((int r, int c) k) => k.r >= R1 && k.r <= R2 && k.c >= C1 && k.c <= C2;

    private Range Cell(int r, int c) => new(Worksheet, r, c, r, c);
}

public class Names : IEnumerable
{
    private readonly Workbook _book;
    private readonly Worksheet _sheet; // null for the workbook-level names
    internal readonly List<Name> List = new();

    internal Names(Workbook book, Worksheet sheet) { _book = book; _sheet = sheet; }

    public int Count => List.Count;
    public IEnumerator GetEnumerator() => List.GetEnumerator();

    // Null for a missing name, as the project expects.
    public Name Item(object Index) => Index is string s
        ? List.FirstOrDefault(n => Xl.Eq(n.Name, s))
        : List.ElementAtOrDefault(Xl.Int(Index) - 1);

    // RefersTo: a Range, or "=Main!$B$3", "=Main!R3C2:R9C4", "='CPB-Report'!R2C2". A name is redefined.
    public Name Add(string Name, object RefersTo)
    {
        if (!Regex.IsMatch(Name ?? "", @"^[A-Za-z_\\][\w.\\]*$") || Xl.Area(Name, true) != null)
            throw Xl.Err("Invalid name '" + Name + "'");
        var text = (RefersTo as string)?.Trim().TrimStart('=');
        var target = RefersTo as Range ?? Xl.Ref(_book, _sheet, text, true) ?? throw Xl.Err($"Name {Name}: cannot refer to '{RefersTo}'");
        return Put(Name, target);
    }

    internal Name Put(string name, Range target)
    {
        List.RemoveAll(n => Xl.Eq(n.Name, name));
        List.Add(new NameItem(this, name, target));
        return List[List.Count - 1];
    }
}

// An interface as in the interop assembly: no C# class may have a member named like itself.
public interface Name
{
    string Name { get; }
    string RefersTo { get; } // "=Main!$B$3"
    Range RefersToRange { get; }
    void Delete();
}

internal sealed class NameItem : Name
{
    private readonly Names _owner;
    internal NameItem(Names owner, string name, Range target) { _owner = owner; Name = name; RefersToRange = target; }
    public string Name { get; }
    public string RefersTo => "=" + Xl.SheetRef(RefersToRange.Worksheet.Name) + "!" + RefersToRange.Address;
    public Range RefersToRange { get; }
    public void Delete() => _owner.List.Remove(this);
}

internal static class Xl
{
    internal const int MaxRow = 1048576, MaxCol = 16384;
    private static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";

    internal static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    internal static int Int(object o) => Convert.ToInt32(o, CultureInfo.InvariantCulture);
    internal static COMException Err(string message) => new(message, unchecked((int)0x800A03EC));

    internal static string A1(int r, int c)
    {
        var col = "";
        for (; c > 0; c = (c - 1) / 26) col = (char)('A' + (c - 1) % 26) + col;
        return "$" + col + "$" + r;
    }

    internal static string SheetRef(string sheet) =>
        Regex.IsMatch(sheet, @"^[A-Za-z_]\w*$") ? sheet : "'" + sheet.Replace("'", "''") + "'";

    // "B3", "$B$3:$D$9" (and "R3C2:R9C4" when r1c1) as {r1, c1, r2, c2}; null if not an address.
    internal static int[] Area(string text, bool r1c1)
    {
        var a = new List<int>();
        foreach (var p in text.Split(':'))
        {
            Match m = Regex.Match(p, @"^\$?([A-Za-z]{1,3})\$?([0-9]{1,7})$"), k = Regex.Match(p, @"^[Rr]([0-9]{1,7})[Cc]([0-9]{1,5})$");
            if (m.Success) a.AddRange(new[] { int.Parse(m.Groups[2].Value), m.Groups[1].Value.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1) });
            else if (r1c1 && k.Success) a.AddRange(new[] { int.Parse(k.Groups[1].Value), int.Parse(k.Groups[2].Value) });
            else return null;
        }
        if (a.Count == 2) a.AddRange(a.ToArray());
        return a.Count != 4 ? null : new[] { Math.Min(a[0], a[2]), Math.Min(a[1], a[3]), Math.Max(a[0], a[2]), Math.Max(a[1], a[3]) };
    }

    // "[Sheet!]address", the sheet defaulting to the given one; null if it is none.
    internal static Range Ref(Workbook book, Worksheet sheet, string text, bool r1c1)
    {
        if (string.IsNullOrEmpty(text)) return null;
        int bang = text.LastIndexOf('!');
        if (bang >= 0)
        {
            var name = text.Substring(0, bang);
            if (name.Length > 1 && name[0] == '\'' && name[name.Length - 1] == '\'') name = name.Substring(1, name.Length - 2).Replace("''", "'");
            sheet = book.Worksheets.Find(name);
        }
        var a = sheet == null ? null : Area(text.Substring(bang + 1), r1c1);
        return a == null || a.Min() < 1 || a[2] > MaxRow || a[3] > MaxCol ? null : new Range(sheet, a[0], a[1], a[2], a[3]);
    }

    // As a cell holds it: double, string, bool or null (an empty string clears, as in Excel).
    internal static object Norm(object v)
    {
        switch (v)
        {
            case null: case DBNull: return null;
            case string s: return s.Length == 0 ? null : s;
            case bool or double: return v;
            case DateTime d: return d.ToOADate();
        }
        var code = Type.GetTypeCode(v.GetType());
        if (code >= TypeCode.SByte && code <= TypeCode.Decimal) return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        throw Err("A cell cannot hold a " + v.GetType().Name);
    }

    internal static Workbook Read(Application app, string path)
    {
        XElement root;
        try { root = XDocument.Load(path).Root; }
        catch (Exception e) { throw Err("Cannot read " + path + ": " + e.Message); }
        if (root?.Name != Ss + "Workbook") throw Err(path + " is not an XML Spreadsheet 2003 workbook");

        var book = new Workbook(app, path);
        foreach (var xs in root.Elements(Ss + "Worksheet"))
        {
            var ws = new Worksheet(book, (string)xs.Attribute(Ss + "Name"));
            book.Worksheets.List.Add(ws);
            int r = 0;
            foreach (var row in xs.Elements(Ss + "Table").Elements(Ss + "Row"))
            {
                r = (int?)row.Attribute(Ss + "Index") ?? r + 1;
                int c = 0;
                foreach (var cell in row.Elements(Ss + "Cell"))
                {
                    c = (int?)cell.Attribute(Ss + "Index") ?? c + 1;
                    if (cell.Element(Ss + "Data") is { } d) ws.Set(r, c, Value(d));
                    c += (int?)cell.Attribute(Ss + "MergeAcross") ?? 0;
                }
                r += (int?)row.Attribute(Ss + "Span") ?? 0;
            }
        }
        // Names last: they may refer to any sheet of the file.
        AddNames(book.Names, root);
        foreach (var xs in root.Elements(Ss + "Worksheet")) AddNames(book.Worksheets.Find((string)xs.Attribute(Ss + "Name")).Names, xs);
        return book;
    }

    private static void AddNames(Names names, XElement parent)
    {
        foreach (var n in parent.Elements(Ss + "Names").Elements(Ss + "NamedRange"))
            names.Add((string)n.Attribute(Ss + "Name"), (string)n.Attribute(Ss + "RefersTo"));
    }

    private static object Value(XElement data) => (string)data.Attribute(Ss + "Type") switch
    {
        "Number" => double.Parse(data.Value, NumberStyles.Float, CultureInfo.InvariantCulture),
        "Boolean" => data.Value.Trim() == "1" || Eq(data.Value.Trim(), "true"),
        _ => data.Value,
    };
}
