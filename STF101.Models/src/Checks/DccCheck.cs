/*
 * Displacement-controlled combined loading: design compressive strain against the strain capacity.
 */
using System;
using STF101.Models.Standard.Burst;

namespace STF101.Models.Standard.Dcc;

public static class DccCheck
{
    /// <summary>Girth weld factor: 1 for D/t2 up to 20, 1 - 0.01(D/t2 - 20) up to 60, 0.6 from 60.</summary>
    public static double GirthWeldFactor(double D, double t2)
    {
        double dt = D / t2;
        return dt <= 20 ? 1 : dt < 60 ? 1 - 0.01 * (dt - 20) : 0.6;
    }

    /// <summary>
    /// Strain capacity eps_c = 0.78(t2/D - 0.01)(1 + 5.75(pmin - pe)/pb(t2)) * ah^-1.5 * agw;
    /// agw null takes GirthWeldFactor(D, t2).
    /// </summary>
    public static double EpsC(double pmin, double pe, double D, double t2, double fy, double fu, double ah, double? agw = null) =>
        0.78 * (t2 / D - 0.01) * (1 + 5.75 * (pmin - pe) / BurstCheck.Pb(D, t2, fy, fu)) * Math.Pow(ah, -1.5)
        * (agw ?? GirthWeldFactor(D, t2));

    /// <summary>eps_Sd*geps/eps_c; a capacity of zero or less gives +Infinity.</summary>
    public static double Utilisation(double pmin, double pe, double epsSd, double D, double t2, double fy, double fu, double ah,
        SafetyClass sc, double? agw = null)
    {
        double epsC = EpsC(pmin, pe, D, t2, fy, fu, ah, agw);
        return epsC > 0 ? epsSd * Factors.GammaEps(sc) / epsC : double.PositiveInfinity;
    }

    /// <summary>Utilisations of load combinations a and b from the functional and environmental strains.</summary>
    public static (double A, double B) Check(double pmin, double pe, double epsF, double epsE, double gC, double D, double t2,
        double fy, double fu, double ah, SafetyClass sc, double? agw = null)
    {
        double U(double gF, double gE) => Utilisation(pmin, pe, Factors.DesignLoad(epsF, epsE, gF, gE, gC), D, t2, fy, fu, ah, sc, agw);
        return (U(Factors.GammaFA, Factors.GammaEA), U(Factors.GammaFB, Factors.GammaEB));
    }

    /// <summary>Nominal wall thickness at which the larger of a and b reaches 1 (t2 = t - allowances); NaN when none below D/2.</summary>
    public static double MinimumWallThickness(double pmin, double pe, double epsF, double epsE, double gC, double D, double fy,
        double fu, double ah, SafetyClass sc, double allowances, double? agw = null) =>
        Factors.MinimumThickness(t =>
        {
            var r = Check(pmin, pe, epsF, epsE, gC, D, t - allowances, fy, fu, ah, sc, agw);
            return Math.Max(r.A, r.B);
        }, allowances + 0.01 * D, allowances + D / 2);
}
