/*
 * Partial safety factors, material strengths and the shared thickness solver of the design checks
 * (DNV-ST-F101 style). SI units: Pa, m, degC for temperatures.
 */
using System;

namespace STF101.Models.Standard;

public static class Factors
{
    /// <summary>Material resistance factor.</summary>
    public const double GammaM = 1.15;

    /// <summary>Gravity, m/s2.</summary>
    public const double G = 9.81;

    /// <summary>Load combination a: functional and environmental load effect factors.</summary>
    public const double GammaFA = 1.2, GammaEA = 0.7;

    /// <summary>Load combination b: functional and environmental load effect factors.</summary>
    public const double GammaFB = 1.1, GammaEB = 1.3;

    /// <summary>Safety class resistance factor; pressureContainment selects the burst set.</summary>
    public static double GammaSC(SafetyClass sc, bool pressureContainment) => pressureContainment
        ? Pick(sc, 1.046, 1.138, 1.308)
        : Pick(sc, 1.04, 1.14, 1.26);

    /// <summary>Factored external overpressure (pe - pmin)*gm*gSC that collapse and propagation buckling resist.</summary>
    public static double ExternalDemand(double pe, double pmin, SafetyClass sc) => (pe - pmin) * GammaM * GammaSC(sc, false);

    /// <summary>Strain resistance factor of the displacement-controlled check.</summary>
    public static double GammaEps(SafetyClass sc) => Pick(sc, 2.0, 2.5, 3.3);

    public static double AlphaU(bool supplementaryU) => supplementaryU ? 1.00 : 0.96;

    public static double AlphaFab(ManufacturingProcess mp) => mp switch
    {
        ManufacturingProcess.Seamless => 1.00,
        ManufacturingProcess.UOE => 0.85,
        _ => 0.93, // UO, TRB, ERW
    };

    /// <summary>Strength derating of C-Mn steel in Pa: 0 up to 50 degC, 30 MPa at 100, 70 MPa at 200, linear.</summary>
    public static double TemperatureDerating(double degC) =>
        degC <= 50 ? 0
        : degC <= 100 ? 30e6 * (degC - 50) / 50
        : 30e6 + 40e6 * (degC - 100) / 100;

    /// <summary>Characteristic yield strength fy = (SMYS - fy,temp)*aU.</summary>
    public static double Fy(double smys, double fyTemp, bool supplementaryU) => (smys - fyTemp) * AlphaU(supplementaryU);

    /// <summary>Characteristic tensile strength fu = (SMTS - fu,temp)*aU.</summary>
    public static double Fu(double smts, double fuTemp, bool supplementaryU) => (smts - fuTemp) * AlphaU(supplementaryU);

    /// <summary>System test pressure factor.</summary>
    public static double AlphaSpt(SafetyClass sc) => sc == SafetyClass.LOW ? 1.03 : 1.05;

    /// <summary>Mill test pressure factor.</summary>
    public static double AlphaMpt(SafetyClass sc) => Pick(sc, 1.000, 1.088, 1.251);

    /// <summary>Condition load effect factor.</summary>
    public static double GammaC(PipelineCondition condition) => condition == PipelineCondition.SystemTest ? 0.93 : 1.0;

    /// <summary>Design load effect of one combination: functional*gF*gC + environmental*gE.</summary>
    public static double DesignLoad(double functional, double environmental, double gF, double gE, double gC) =>
        functional * gF * gC + environmental * gE;

    /// <summary>
    /// The thickness in [tLow, tHigh] where utilisationOfT is 1, by bisection; the utilisation falls as t grows.
    /// NaN when the bracket holds no such point.
    /// </summary>
    public static double MinimumThickness(Func<double, double> utilisationOfT, double tLow, double tHigh)
    {
        double gLow = utilisationOfT(tLow) - 1, gHigh = utilisationOfT(tHigh) - 1;
        if (!(gLow >= 0 && gHigh <= 0)) return double.NaN;
        if (gLow == 0) return tLow;
        if (gHigh == 0) return tHigh;
        for (int i = 0; i < 200 && tHigh - tLow > 1e-12 * tHigh; i++)
        {
            double t = 0.5 * (tLow + tHigh);
            if (utilisationOfT(t) >= 1) tLow = t; else tHigh = t;
        }
        return 0.5 * (tLow + tHigh);
    }

    private static double Pick(SafetyClass sc, double low, double medium, double high) =>
        sc == SafetyClass.LOW ? low : sc == SafetyClass.HIGH ? high : medium;
}
