/*
 * Binds object properties to range names and fills them from the workbook. Define turns a property
 * lambda into a Map that holds a setter, stores it, and registers this mapper with the io under
 * the target's type. ExcelIO.Execute calls each mapper's Execute, which reads every map in the
 * order it was defined: it reads the cell, converts it with FromCell, sets the property and then
 * applies any rule.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace MelroVel
{
    /// <summary>
    /// Binds range names to properties of one object; the io reads every map on Execute.
    /// </summary>
    public class Mapper
    {
        private readonly List<IMap> _maps = new List<IMap>();

        public Mapper(ExcelIO io)
        {
            IO = io;
        }

        public ExcelIO IO { get; }

        public IEnumerable<IMap> Maps => _maps;

        public Map<TProp> Define<TObj, TProp>(TObj target, string name, Expression<Func<TObj, TProp>> property, bool readOnly = false)
        {
            // The lambda body must be a plain property access such as o => o.Depth; any other body
            // makes these casts throw InvalidCastException.
            var member = (PropertyInfo)((MemberExpression)property.Body).Member;
            var map = new Map<TProp>(name, member.Name, value => member.SetValue(target, value), readOnly);
            _maps.Add(map);
            // Repeated for every Define, which only overwrites the same entry.
            IO.Register(typeof(TObj), this);
            return map;
        }

        internal void Execute()
        {
            foreach (var map in _maps) map.Read(IO);
        }
    }

    public interface IMap
    {
        string Name { get; }
        string PropertyName { get; }
        bool ReadOnly { get; }
        void Read(ExcelIO io);
    }

    public class Map<T> : IMap
    {
        private readonly Action<T> _setter;
        private Func<T, bool> _rule;

        internal Map(string name, string propertyName, Action<T> setter, bool readOnly)
        {
            Name = name;
            PropertyName = propertyName;
            ReadOnly = readOnly;
            _setter = setter;
        }

        public string Name { get; }

        public string PropertyName { get; }

        /// <summary>
        /// A read-only map gives its cell's value to the property as it stands, without unit conversion.
        /// </summary>
        public bool ReadOnly { get; }

        public Map<T> WithValueValidation(Func<T, bool> rule)
        {
            // Only one rule is kept; a later call replaces the earlier one.
            _rule = rule;
            return this;
        }

        public void Read(ExcelIO io)
        {
            // Example: T is double?, the cell holds the string "12.5" and the unit is 1000, so the
            // result is 12500. An empty cell gives null, and casting that to a non-nullable value
            // type throws.
            var value = (T)ExcelEnum.FromCell(io.Read(Name), typeof(T), ReadOnly ? 1.0 : io.UnitOf(Name));
            _setter(value);
            // The setter runs before the rule, so a failing value is still stored on the property.
            if (_rule != null && !_rule(value)) io.ValidationFailures[Name] = PropertyName;
        }
    }
}
