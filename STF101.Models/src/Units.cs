using System.Linq;

namespace STF101.UI
{
    /// <summary>
    /// SI, the units the model computes in.
    /// </summary>
    public static class Units
    {
        public const double Length = 1, Stress = 1, Pressure = 1, Force = 1, Moment = 1, Strain = 1, Depth = 1, Density = 1, Temperature = 1;
        public const string LengthName = "m", StressName = "Pa", ForceName = "N", MomentName = "N*m", StrainName = "-";
    }

    /// <summary>
    /// Units of the Main sheet's inputs: an SI value is the sheet value times the factor.
    /// </summary>
    public static class InputUnits
    {
        public const double Length = 1e-3, Stress = 1e6, Pressure = 1e6, Force = 1e3, Moment = 1e3, Strain = 1e-2, Depth = 1, Density = 1, Temperature = 1;

        private static readonly (string Part, double Factor)[] ByName =
        {
            ("Ratio", 1), ("InputOption", 1), ("Derating", Stress), ("SMYS", Stress), ("SMTS", Stress), ("Emodulus", Stress),
            ("Pressure", Pressure), ("Diameter", Length), ("Thickness", Length), ("Tolerance", Length), ("Allowance", Length),
            ("OutOfRoundness", Strain), ("Functional", Force), ("Environmental", Force),
        };

        /// <summary>
        /// The factor of an input property, found from its name.
        /// </summary>
        public static double Of(string property) => ByName.FirstOrDefault(u => property.Contains(u.Part)).Factor is var f && f > 0 ? f : 1;
    }

    /// <summary>
    /// Units of the results on Main and in the reports: the shown value is the SI value divided by the factor.
    /// </summary>
    public static class OutputUnits
    {
        public const double Length = 1e-3, Stress = 1e6, Pressure = 1e6, Force = 1e3, Moment = 1e3, Strain = 1e-2, Depth = 1, Density = 1;
    }

    /// <summary>
    /// Converts one quantity between the sheet's unit and SI.
    /// </summary>
    public class UnitUtil
    {
        private readonly double _factor;

        public UnitUtil(double factor) => _factor = factor;

        public double? ToXLValue(double? value) => value / _factor;

        public double? ToSIValue(double? value) => value * _factor;
    }
}
