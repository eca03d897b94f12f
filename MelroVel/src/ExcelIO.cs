/*
 * Connects to one workbook and reads and writes its cells by range name. GetRange resolves each
 * name, and Guard turns Excel's COMException into ExcelException. SheetChange events are
 * dispatched to the handlers whose named range intersects the changed cells. Mappers register
 * themselves per target type, and Execute runs them all after clearing the last run's failures.
 * Connect must be called first, because Workbook and Application stay null until then.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using log4net;
using Microsoft.Office.Interop.Excel;

namespace MelroVel
{
    public delegate void WorkbookConnectEventHandler(ExcelIO sender);

    public delegate void RangeChangeEventHandler(Range target);

    /// <summary>
    /// Reads and writes a connected workbook by range name, routes cell changes to the handlers of
    /// the names they touch and runs the maps that bind names to model properties.
    /// </summary>
    public class ExcelIO
    {
        private static readonly ILog Log = LogManager.GetLogger("MelroVel");

        /// <summary>
        /// Keys compare case-insensitively, so "Depth" and "DEPTH" share one list of handlers.
        /// </summary>
        private readonly Dictionary<string, List<RangeChangeEventHandler>> _changeHandlers =
            new Dictionary<string, List<RangeChangeEventHandler>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// One mapper is kept per target type, and registering another for the same type replaces
        /// the earlier one.
        /// </summary>
        private readonly Dictionary<Type, Mapper> _mappers = new Dictionary<Type, Mapper>();
        /// <summary>
        /// Example: SetUnit("Depth", 0.001) makes a cell holding 250 read as 0.25 through a map
        /// that is not read-only; a name with no entry reads with a factor of 1.0.
        /// </summary>
        private readonly Dictionary<string, double> _units = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);

        public event WorkbookConnectEventHandler WorkbookConnect;

        public Application Application { get; private set; }

        public Workbook Workbook { get; private set; }

        public ExcelScreenUpdating ScreenUpdating { get; private set; }

        /// <summary>
        /// Names whose value broke its map's rule at the last Execute, with the property they feed.
        /// </summary>
        public Dictionary<string, string> ValidationFailures { get; } = new Dictionary<string, string>();

        public IEnumerable<Mapper> Mappers => _mappers.Values;

        public void Connect(Workbook workbook)
        {
            MelroVelInitializer.Initialize();
            Workbook = workbook;
            Application = workbook.Application;
            ScreenUpdating = new ExcelScreenUpdating(Application);
            // WorkbookConnect is raised last, so its handlers already see Workbook, Application
            // and ScreenUpdating set.
            workbook.SheetChange += _onSheetChange;
            WorkbookConnect?.Invoke(this);
        }

        public Range GetRange(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new InvalidNameException(name);
            // Workbook-level names win; after them, sheet-level names are searched in sheet order
            // and the first match is used.
            var xlName = Workbook.Names.FindName(name);
            if (xlName == null)
            {
                foreach (Worksheet sheet in Workbook.Worksheets)
                {
                    xlName = sheet.Names.FindName(name);
                    if (xlName != null) break;
                }
            }
            if (xlName == null) throw new InvalidNameException(name);
            // RefersToRange fails with a COMException when the name refers to a constant or
            // formula rather than to cells, and Guard rethrows that as ExcelException.
            return Guard(() => xlName.RefersToRange, name);
        }

        public object Read(string name)
        {
            var range = GetRange(name);
            return Guard(() => range.Value2, name);
        }

        public void Write(string name, object value)
        {
            var range = GetRange(name);
            Guard(() => range.Value2 = value, name);
        }

        public void AddChangeHandler(string name, RangeChangeEventHandler handler)
        {
            // Called only for its check, so an unknown name throws here and is never stored.
            GetRange(name);
            if (!_changeHandlers.TryGetValue(name, out var handlers)) _changeHandlers[name] = handlers = new List<RangeChangeEventHandler>();
            handlers.Add(handler);
        }

        public void SetUnit(string name, double siPerExcelUnit) => _units[name] = siPerExcelUnit;

        public double UnitOf(string name) => _units.TryGetValue(name, out var unit) ? unit : 1.0;

        /// <summary>
        /// Reads every map's cell into its property.
        /// </summary>
        public void Execute()
        {
            // Cleared first so the dictionary holds only failures from this run.
            ValidationFailures.Clear();
            foreach (var mapper in _mappers.Values) mapper.Execute();
        }

        internal void Register(Type target, Mapper mapper) => _mappers[target] = mapper;

        private void _onSheetChange(object sh, Range target)
        {
            // Iterates over a copy, so a handler may add handlers during dispatch without breaking
            // the enumeration; ToArray below does the same for each list.
            foreach (var entry in new List<KeyValuePair<string, List<RangeChangeEventHandler>>>(_changeHandlers))
            {
                try
                {
                    // Each name is resolved again on every change, and a failure is logged so that
                    // the remaining names are still handled.
                    if (Application.Intersect(GetRange(entry.Key), target) == null) continue;
                    foreach (var handler in entry.Value.ToArray()) handler(target);
                }
                catch (Exception e)
                {
                    Log.Error("Change handler of " + entry.Key + " failed", e);
                }
            }
        }

        /// <summary>
        /// Only COMException is wrapped; any other exception passes through unchanged.
        /// </summary>
        private static T Guard<T>(Func<T> action, string name)
        {
            try { return action(); }
            catch (COMException e) { throw new ExcelException("Excel failed on '" + name + "': " + e.Message, e); }
        }
    }

    public static class NamesExtensions
    {
        /// <summary>
        /// The name, or null where the collection has none: Excel's Item throws for a missing name.
        /// </summary>
        public static Name FindName(this Names names, string name)
        {
            try { return names.Item(name); }
            catch (COMException) { return null; }
        }
    }
}
