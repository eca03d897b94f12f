using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MelroVel.Model
{
    /// <summary>
    /// Base of the objects bound to a workbook: the helpers their Excel forms call on cell values.
    /// </summary>
    public abstract class XlModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The mapper that binds this object's properties to range names, when it has one.
        /// </summary>
        protected Mapper Mapper { get; set; }

        protected static T XlAsFunctional<T>(T value) => value;

        protected static string XlAsString(object value) => value?.ToString();

        protected static double? ToXlValue(double? value) => value;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

}

namespace MelroVel
{
    public static class XlValueExtensions
    {
        /// <summary>
        /// The value, or the type's default when there is none.
        /// </summary>
        public static T Resolve<T>(this T? value) where T : struct => value ?? default(T);

        /// <summary>
        /// A missing number resolves to NaN, so every comparison with it is false.
        /// </summary>
        public static double Resolve(this double? value) => value ?? double.NaN;
    }
}
