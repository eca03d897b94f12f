/*
 * Propagation buckling check and the buckle arrestor (crossover pressure px).
 */
using System;

namespace STF101.Models.Standard.PropBuckling;

public static class PropBucklingCheck
{
    /// <summary>Propagating pressure ppr = 35*fy*afab*(t2/D)^2.5.</summary>
    public static double Ppr(double D, double t2, double fy, double afab) => 35 * fy * afab * Math.Pow(t2 / D, 2.5);

    /// <summary>(pe - pmin)*gm*gSC/ppr.</summary>
    public static double Utilisation(double pe, double pmin, double D, double t2, double fy, double afab, SafetyClass sc) =>
        Factors.ExternalDemand(pe, pmin, sc) / Ppr(D, t2, fy, afab);

    /// <summary>Nominal wall thickness at utilisation 1 (t2 = t - allowances); NaN when there is none below D/2.</summary>
    public static double MinimumWallThickness(double pe, double pmin, double D, double fy, double afab, SafetyClass sc, double allowances) =>
        Factors.MinimumThickness(t => Utilisation(pe, pmin, D, t - allowances, fy, afab, sc), allowances + 1e-9 * D, allowances + D / 2);

    /// <summary>
    /// Buckle arrestor of length lba: px = ppr + (ppr,BA - ppr)*(1 - exp(-20*t2*lba/D^2)), ppr,BA from the
    /// arrestor's diameter, thickness and yield strength (same afab); Utilisation = (pe - pmin)*gm*gSC/px.
    /// </summary>
    public static ArrestorUtilResult Arrestor(double pe, double pmin, double D, double t2, double fy, double afab,
        double dArrestor, double tArrestor, double fyArrestor, double lba, SafetyClass sc)
    {
        double ppr = Ppr(D, t2, fy, afab), pprBA = Ppr(dArrestor, tArrestor, fyArrestor, afab);
        double px = ppr + (pprBA - ppr) * (1 - Math.Exp(-20 * t2 * lba / (D * D)));
        return new ArrestorUtilResult { Utilisation = Factors.ExternalDemand(pe, pmin, sc) / px, Ppr = ppr, PprArrestor = pprBA, Px = px };
    }

    /// <summary>Water depth at which the unarrested pipe's utilisation reaches 1: (ppr/(gm*gSC) + pmin)/(rho_w*g).</summary>
    public static double MinimumArrestorDepth(double pmin, double rhoWater, double D, double t2, double fy, double afab, SafetyClass sc) =>
        (Ppr(D, t2, fy, afab) / (Factors.GammaM * Factors.GammaSC(sc, false)) + pmin) / (rhoWater * Factors.G);

}
