using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace MelroVel
{
    /// <summary>
    /// Converts between cell values and enums, flags and numbers. A cell names an enum member by its
    /// name or its Description (case and spaces ignored), or by its number where numbers are accepted.
    /// </summary>
    public static class ExcelEnum
    {
        public static T? LookupIntGetEnum<T>(object value) where T : struct, Enum => (T?)Match(typeof(T), value, true);

        public static T? LookupStringGetEnum<T>(object value) where T : struct, Enum => (T?)Match(typeof(T), value, false);

        public static object ConvertEnumToValue(Enum value) => value?.ToString();

        public static string Yes() => "Yes";

        public static string No() => "No";

        /// <summary>
        /// The values as one column of cells: Excel writes a one-dimensional array along a row.
        /// </summary>
        public static object[,] ToColumn<T>(T[] values)
        {
            var column = new object[values.Length, 1];
            for (var i = 0; i < values.Length; i++) column[i, 0] = values[i];
            return column;
        }

        /// <summary>
        /// A cell's value as the given property type; numbers are multiplied by unit to give SI.
        /// </summary>
        public static object FromCell(object value, Type type, double unit = 1.0)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value as string == "") return null;
            if (target == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (target.IsEnum) return Match(target, value, true);
            if (target == typeof(bool))
            {
                if (value is bool flag) return flag;
                var text = Match(typeof(Flag), value, true);
                return text == null ? null : (object)((int)text % 2 == 1);
            }
            if (value is string s)
                return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number * unit : (object)null;
            return target == typeof(double) ? Convert.ToDouble(value) * unit : value;
        }

        private static object Match(Type type, object value, bool acceptNumbers)
        {
            if (acceptNumbers && value is double code) return Enum.IsDefined(type, (int)code) ? Enum.ToObject(type, (int)code) : null;
            var text = Squeeze(value as string);
            if (string.IsNullOrEmpty(text)) return null;
            if (acceptNumbers && int.TryParse(text, out var number)) return Match(type, (double)number, true);
            var field = type.GetFields().FirstOrDefault(f => f.IsLiteral && (Squeeze(f.Name) == text
                || Squeeze(((DescriptionAttribute)Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute)))?.Description) == text));
            return field?.GetValue(null);
        }

        private static string Squeeze(string text) => text?.Replace(" ", "").ToUpperInvariant();

        private enum Flag { No, Yes, Off, On, False, True }
    }
}
