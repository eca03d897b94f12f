/*
 * Pressure containment (burst) check, also used for the system test with the test pressure.
 */
using System;

namespace STF101.Models.Standard.Burst;

public static class BurstCheck
{
    /// <summary>Pressure containment resistance pb(t) = 2t/(D-t) * min(fy, fu/1.15) * 2/sqrt3.</summary>
    public static double Pb(double D, double t, double fy, double fu) => 2 * t / (D - t) * Fcb(fy, fu) * 2 / Math.Sqrt(3);

    /// <summary>Local incidental pressure pli = pd*ginc + rho_i*g*href.</summary>
    public static double LocalIncidentalPressure(double pd, double gammaInc, double rhoContent, double hRef) =>
        pd * gammaInc + rhoContent * Factors.G * hRef;

    /// <summary>External water pressure pe = rho_w*g*h.</summary>
    public static double ExternalPressure(double rhoWater, double depth) => rhoWater * Factors.G * depth;

    /// <summary>(pli - pe)*gm*gSC/pb(t1); with plt for pli it is the system test check.</summary>
    public static double Utilisation(double pli, double pe, double D, double t1, double fy, double fu, SafetyClass sc) =>
        RequiredResistance(pli, pe, sc) / Pb(D, t1, fy, fu);

    /// <summary>Minimum system test pressure aspt*pli.</summary>
    public static double MinimumSystemTestPressure(double pli, SafetyClass sc) => Factors.AlphaSpt(sc) * pli;

    /// <summary>Minimum mill test pressure (pli - pe)*ampt/aU.</summary>
    public static double MinimumMillTestPressure(double pli, double pe, SafetyClass sc, bool supplementaryU) =>
        (pli - pe) * Factors.AlphaMpt(sc) / Factors.AlphaU(supplementaryU);

    /// <summary>
    /// Nominal wall thickness at which the utilisation is 1: t1 solves pb(t1) = (pli - pe)*gm*gSC,
    /// then allowances (the tolerance and corrosion the caller removes from t to get t1) are added.
    /// </summary>
    public static double MinimumWallThickness(double pli, double pe, double D, double fy, double fu, SafetyClass sc, double allowances)
    {
        double p = RequiredResistance(pli, pe, sc), k = Fcb(fy, fu) * 2 / Math.Sqrt(3);
        return p * D / (2 * k + p) + allowances;
    }

    private static double Fcb(double fy, double fu) => Math.Min(fy, fu / 1.15);

    private static double RequiredResistance(double pli, double pe, SafetyClass sc) =>
        (pli - pe) * Factors.GammaM * Factors.GammaSC(sc, true);
}
