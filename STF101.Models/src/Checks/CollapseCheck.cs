/*
 * External pressure (collapse) check: pc solves (pc - pel)(pc^2 - pp^2) = pc*pel*pp*f0*D/t.
 */
using System;

namespace STF101.Models.Standard.Collapse;

public static class CollapseCheck
{
    /// <summary>Elastic collapse pressure pel = 2E(t/D)^3/(1 - nu^2).</summary>
    public static double Pel(double D, double t, double E, double nu) => 2 * E * Math.Pow(t / D, 3) / (1 - nu * nu);

    /// <summary>Plastic collapse pressure pp = 2t/D*fy*afab.</summary>
    public static double Pp(double D, double t, double fy, double afab) => 2 * t / D * fy * afab;

    /// <summary>
    /// Characteristic collapse pressure, found by bisection between 0 and min(pel, pp); f0 is taken as at least 0.005.
    /// The callbacks are called once before and once after the iteration.
    /// </summary>
    public static double Pc(double D, double t, double fy, double afab, double E, double nu, double f0,
        Action onIterationStarting = null, Action onIterationEnded = null)
    {
        double pel = Pel(D, t, E, nu), pp = Pp(D, t, fy, afab), c = pel * pp * Math.Max(f0, 0.005) * D / t;
        onIterationStarting?.Invoke();
        // f(0) = pel*pp^2 > 0 and f(min(pel, pp)) <= 0, so the root lies in the bracket.
        double lo = 0, hi = Math.Min(pel, pp);
        for (int i = 0; i < 200 && hi - lo > 1e-14 * hi; i++)
        {
            double p = 0.5 * (lo + hi);
            if ((p - pel) * (p * p - pp * pp) - p * c > 0) lo = p; else hi = p;
        }
        onIterationEnded?.Invoke();
        return 0.5 * (lo + hi);
    }

    /// <summary>(pe - pmin)*gm*gSC/pc(t1).</summary>
    public static double Utilisation(double pe, double pmin, double D, double t1, double fy, double afab, double E, double nu,
        double f0, SafetyClass sc, Action onIterationStarting = null, Action onIterationEnded = null) =>
        Factors.ExternalDemand(pe, pmin, sc) / Pc(D, t1, fy, afab, E, nu, f0, onIterationStarting, onIterationEnded);

    /// <summary>Nominal wall thickness at utilisation 1 (t1 = t - allowances); NaN when there is none below D/2.</summary>
    public static double MinimumWallThickness(double pe, double pmin, double D, double fy, double afab, double E, double nu,
        double f0, SafetyClass sc, double allowances) =>
        Factors.MinimumThickness(t => Utilisation(pe, pmin, D, t - allowances, fy, afab, E, nu, f0, sc),
            allowances + 1e-9 * D, allowances + D / 2);
}
