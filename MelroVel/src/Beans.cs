/*
 * Gives model objects typed properties that live in workbook cells instead of in fields. Each
 * accessor passes its own name, filled in by CallerMemberName, to Get, GetDouble or Set. RangeOf
 * then reads the owner's matching XxxRange property by reflection, and ExcelIO reads or writes the
 * range with that name. Nothing is cached, so every access looks up the range name and the Excel
 * name again.
 */
using System.Runtime.CompilerServices;

namespace MelroVel.Model.Beans
{
    /// <summary>
    /// A bean's property Xxx reads and writes the range named by its owner's XxxRange property; an
    /// owner without a name for it reads null and ignores writes.
    /// </summary>
    public abstract class Bean
    {
        private readonly ExcelIO _io;
        /// <summary>
        /// Read by reflection on every access, so the range name follows whatever the owner's
        /// XxxRange property returns at that moment.
        /// </summary>
        private readonly object _owner;

        protected Bean(ExcelIO io, object owner)
        {
            _io = io;
            _owner = owner;
        }

        protected object Get([CallerMemberName] string property = null)
        {
            var name = RangeOf(property);
            return name == null ? null : _io.Read(name);
        }

        /// <summary>
        /// FromCell is called with its default unit of 1, so no unit conversion happens; an empty
        /// cell, or a string that does not parse as a number, reads as null.
        /// </summary>
        protected double? GetDouble([CallerMemberName] string property = null) => (double?)ExcelEnum.FromCell(Get(property), typeof(double?));

        protected void Set(object value, [CallerMemberName] string property = null)
        {
            var name = RangeOf(property);
            if (name != null) _io.Write(name, value);
        }

        /// <summary>
        /// Example: for Pressure this reads the owner's PressureRange. A missing property gives
        /// null through ?., and the property's value must be a string or null for the cast to
        /// succeed.
        /// </summary>
        private string RangeOf(string property) => (string)_owner.GetType().GetProperty(property + "Range")?.GetValue(_owner);
    }

    public class CaseBean : Bean
    {
        public CaseBean(ExcelIO io, object owner) : base(io, owner) { }

        public object Condition { get => Get(); set => Set(value); }
        public object SafetyClass { get => Get(); set => Set(value); }
        public object Corroded { get => Get(); set => Set(value); }
        public object Eroded { get => Get(); set => Set(value); }
        public object Derated { get => Get(); set => Set(value); }
    }

    public class LoadsBean : Bean
    {
        public LoadsBean(ExcelIO io, object owner) : base(io, owner) { }

        public object MomentInput { get => Get(); set => Set(value); }
        public object StrainInput { get => Get(); set => Set(value); }
        /// <summary>
        /// A null value is boxed as null and written as such, which empties the cell.
        /// </summary>
        public double? Functional { get => GetDouble(); set => Set(value); }
        public double? Environmental { get => GetDouble(); set => Set(value); }
        public double? LoadEffectFactor { get => GetDouble(); set => Set(value); }
    }

    public class PressureBean : Bean
    {
        public PressureBean(ExcelIO io, object owner) : base(io, owner) { }

        public double? Pressure { get => GetDouble(); set => Set(value); }
        public double? Height { get => GetDouble(); set => Set(value); }
        public double? MassDensity { get => GetDouble(); set => Set(value); }
    }
}
