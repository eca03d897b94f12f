/*
 * Load-controlled combined loading (bending, effective axial force and pressure), load combinations a and b.
 */
using System;
using STF101.Models.Standard.Burst;
using STF101.Models.Standard.Collapse;

namespace STF101.Models.Standard.Lcc;

public static class LccCheck
{
    /// <summary>Plastic moment capacity Mp = fy(D - t2)^2 t2.</summary>
    public static double Mp(double D, double t2, double fy) => fy * (D - t2) * (D - t2) * t2;

    /// <summary>Plastic axial force capacity Sp = fy*pi*(D - t2)*t2.</summary>
    public static double Sp(double D, double t2, double fy) => fy * Math.PI * (D - t2) * t2;

    /// <summary>Flow stress parameter: 0.5 for D/t2 below 15, (60 - D/t2)/90 up to 60, 0 above.</summary>
    public static double Beta(double D, double t2)
    {
        double dt = D / t2;
        return dt < 15 ? 0.5 : dt <= 60 ? (60 - dt) / 90 : 0;
    }

    /// <summary>ac = (1 - beta) + beta*fu/fy.</summary>
    public static double AlphaC(double beta, double fy, double fu) => 1 - beta + beta * fu / fy;

    /// <summary>Pressure ratio qh = (pi - pe)/pb(t2)*2/sqrt3 under internal overpressure, else 0.</summary>
    public static double Qh(double pi, double pe, double D, double t2, double fy, double fu) =>
        pi > pe ? (pi - pe) / BurstCheck.Pb(D, t2, fy, fu) * 2 / Math.Sqrt(3) : 0;

    /// <summary>ap = 1 - beta for qh below 2/3, else 1 - 3beta(1 - qh).</summary>
    public static double AlphaP(double beta, double qh) => qh < 2.0 / 3 ? 1 - beta : 1 - 3 * beta * (1 - qh);

    /// <summary>
    /// Utilisation for design moment mSd and design effective axial force sSd: internal overpressure (pi >= pe)
    /// {gm*gSC*|MSd|/(ac*Mp) + (gm*gSC*SSd/(ac*Sp))^2}^2 + (ap*(pi - pe)/(ac*pb(t2)))^2, external overpressure the
    /// same bending term plus (gm*gSC*(pe - pmin)/pc(t2))^2.
    /// </summary>
    public static double Utilisation(double pi, double pe, double pmin, double mSd, double sSd, double D, double t2,
        double fy, double fu, double afab, double E, double nu, double f0, SafetyClass sc)
    {
        double g = Factors.GammaM * Factors.GammaSC(sc, false);
        double beta = Beta(D, t2), ac = AlphaC(beta, fy, fu);
        double axial = g * sSd / (ac * Sp(D, t2, fy));
        double bending = Math.Pow(g * Math.Abs(mSd) / (ac * Mp(D, t2, fy)) + axial * axial, 2);
        double pressure = pi >= pe
            ? AlphaP(beta, Qh(pi, pe, D, t2, fy, fu)) * (pi - pe) / (ac * BurstCheck.Pb(D, t2, fy, fu))
            : g * (pe - pmin) / CollapseCheck.Pc(D, t2, fy, afab, E, nu, f0);
        return bending + pressure * pressure;
    }

    /// <summary>
    /// Utilisations of load combinations a and b from the functional (mF, sF) and environmental (mE, sE) moments
    /// and effective axial forces, and whether the internal overpressure formula applied.
    /// </summary>
    public static (double A, double B, bool InternalOverpressure) Check(double pi, double pe, double pmin,
        double mF, double mE, double sF, double sE, double gC, double D, double t2, double fy, double fu,
        double afab, double E, double nu, double f0, SafetyClass sc)
    {
        double U(double gF, double gE) => Utilisation(pi, pe, pmin, Factors.DesignLoad(mF, mE, gF, gE, gC),
            Factors.DesignLoad(sF, sE, gF, gE, gC), D, t2, fy, fu, afab, E, nu, f0, sc);
        return (U(Factors.GammaFA, Factors.GammaEA), U(Factors.GammaFB, Factors.GammaEB), pi >= pe);
    }

    /// <summary>Nominal wall thickness at which the larger of a and b reaches 1 (t2 = t - allowances); NaN when none below D/2.</summary>
    public static double MinimumWallThickness(double pi, double pe, double pmin, double mF, double mE, double sF, double sE,
        double gC, double D, double fy, double fu, double afab, double E, double nu, double f0, SafetyClass sc, double allowances) =>
        Factors.MinimumThickness(t =>
        {
            var r = Check(pi, pe, pmin, mF, mE, sF, sE, gC, D, t - allowances, fy, fu, afab, E, nu, f0, sc);
            return Math.Max(r.A, r.B);
        }, allowances + 1e-9 * D, allowances + D / 2);
}
