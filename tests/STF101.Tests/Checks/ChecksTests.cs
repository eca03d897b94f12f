/*
 * Design check formulas against hand calculations for one pipe: D 323.9 mm, t 20.6 mm, tfab 1 mm,
 * tcorr 3 mm, SMYS 450 MPa, SMTS 535 MPa at 20 degC without requirement U (fy 432, fu 513.6 MPa),
 * seamless, E 207 GPa, nu 0.3, f0 0.005, safety class Medium; then the formula branches.
 */
using STF101.Models.Standard;
using STF101.Models.Standard.Burst;
using STF101.Models.Standard.Collapse;
using STF101.Models.Standard.Dcc;
using STF101.Models.Standard.Lcc;
using STF101.Models.Standard.PropBuckling;
using Xunit;

namespace STF101.Tests;

public class ChecksTests
{
    /// <summary>
    /// Lengths in metres: T1 = 20.6 - 1 - 3 = 16.6 mm removes both allowances and feeds burst and
    /// collapse; T2 = 17.6 mm removes corrosion only and feeds propagation buckling, LCC and DCC.
    /// </summary>
    const double D = 0.3239, T = 0.0206, TFab = 0.001, TCorr = 0.003, T1 = T - TFab - TCorr, T2 = T - TCorr;
    const double E = 207e9, Nu = 0.3, F0 = 0.005, Ah = 0.92;
    const SafetyClass Sc = SafetyClass.NORMAL;
    /// <summary>
    /// Derating at 20 degC is zero, as the bands below give up to 50 degC, and false means no
    /// requirement U, so Fy = 450 * 0.96 = 432 MPa and Fu = 535 * 0.96 = 513.6 MPa.
    /// </summary>
    static readonly double Fy = Factors.Fy(450e6, Factors.TemperatureDerating(20), false);
    static readonly double Fu = Factors.Fu(535e6, Factors.TemperatureDerating(20), false);
    /// <summary>
    /// For example 1025 * 9.81 * 300 = 3016575 Pa, the figure the burst test asserts.
    /// </summary>
    static readonly double Pe300 = BurstCheck.ExternalPressure(1025, 300), Pe2000 = BurstCheck.ExternalPressure(1025, 2000);

    /// <summary>
    /// The band is relative to expected, so an expected 0 leaves a zero-width band and only an
    /// exact 0 passes.
    /// </summary>
    static void Near(double expected, double actual, double relTol = 1e-4) =>
        Assert.InRange(actual, expected - System.Math.Abs(expected) * relTol, expected + System.Math.Abs(expected) * relTol);

    [Fact]
    public void Burst_MatchesHandCalculation()
    {
        Near(432e6, Fy); Near(513.6e6, Fu);
        // 25e6 * 1.1 + 800 * 9.81 * 10 = 27.5e6 + 78480 = 27578480 Pa.
        double pli = BurstCheck.LocalIncidentalPressure(25e6, 1.1, 800, 10);
        Near(27578480, pli); Near(3016575, Pe300);
        Near(53.8925e6, BurstCheck.Pb(D, T1, Fy, Fu));
        Near(0.596449, BurstCheck.Utilisation(pli, Pe300, D, T1, Fy, Fu, Sc));
        Near(0.0141102, BurstCheck.MinimumWallThickness(pli, Pe300, D, Fy, Fu, Sc, TFab + TCorr));
        Near(28957404, BurstCheck.MinimumSystemTestPressure(pli, Sc));
        Near(27836826, BurstCheck.MinimumMillTestPressure(pli, Pe300, Sc, false));
    }

    [Fact]
    public void Collapse_MatchesHandCalculation()
    {
        int started = 0, ended = 0;
        // Pc reports its start and end through the two callbacks, and each must fire exactly once
        // for one evaluation.
        Near(38.7809e6, CollapseCheck.Pc(D, T1, Fy, 1.0, E, Nu, F0, () => started++, () => ended++));
        Assert.Equal((1, 1), (started, ended));
        Near(0.679842, CollapseCheck.Utilisation(Pe2000, 0, D, T1, Fy, 1.0, E, Nu, F0, Sc));
        Near(0.0174570, CollapseCheck.MinimumWallThickness(Pe2000, 0, D, Fy, 1.0, E, Nu, F0, Sc, TFab + TCorr));
    }

    [Fact]
    public void PropBuckling_MatchesHandCalculation()
    {
        // 35 * 432e6 * (17.6 / 323.9)^2.5 gives 10.41 MPa, the same Ppr the arrestor result
        // repeats.
        Near(10.40653e6, PropBucklingCheck.Ppr(D, T2, Fy, 1.0));
        Near(2.533492, PropBucklingCheck.Utilisation(Pe2000, 0, D, T2, Fy, 1.0, Sc));
        // Only TCorr is added back here, where burst and collapse add TFab + TCorr.
        Near(0.0285270, PropBucklingCheck.MinimumWallThickness(Pe2000, 0, D, Fy, 1.0, Sc, TCorr));
        var r = PropBucklingCheck.Arrestor(Pe2000, 0, D, T2, Fy, 1.0, D + 0.02, 0.035, 485e6 * 0.96, 1.0, Sc);
        Near(10.40653e6, r.Ppr); Near(53.84814e6, r.PprArrestor); Near(52.33195e6, r.Px); Near(0.503801, r.Utilisation);
        Near(789.424, PropBucklingCheck.MinimumArrestorDepth(0, 1025, D, T2, Fy, 1.0, Sc));
    }

    [Fact]
    public void Lcc_InternalAndExternalOverpressure()
    {
        Near(713329.9, LccCheck.Mp(D, T2, Fy)); Near(7316330, LccCheck.Sp(D, T2, Fy));
        var i = LccCheck.Check(25e6, Pe300, 0, 300e3, 100e3, -500e3, -100e3, 1.0, D, T2, Fy, Fu, 1.0, E, Nu, F0, Sc);
        Assert.True(i.InternalOverpressure);
        Near(0.582128, i.A); Near(0.660228, i.B);
        // Zero internal pressure against 2000 m of water gives external overpressure, and a B
        // above 1 is still returned as a plain number.
        var x = LccCheck.Check(0, Pe2000, 0, 300e3, 100e3, -500e3, -100e3, 1.0, D, T2, Fy, Fu, 1.0, E, Nu, F0, Sc);
        Assert.False(x.InternalOverpressure);
        Near(0.937995, x.A); Near(1.016096, x.B);
        Near(0.0172646, LccCheck.MinimumWallThickness(25e6, Pe300, 0, 300e3, 100e3, -500e3, -100e3, 1.0, D, Fy, Fu, 1.0, E, Nu, F0, Sc, TCorr));
    }

    [Fact]
    public void Lcc_PressureFactors()
    {
        Near(0.442808, LccCheck.Qh(25e6, Pe300, D, T2, Fy, Fu));
        // With no internal pressure Qh is exactly 0.
        Assert.Equal(0, LccCheck.Qh(0, Pe300, D, T2, Fy, Fu));
        Near(0.5, LccCheck.AlphaP(0.5, 0.5));        // qh < 2/3: 1 - beta
        Near(0.85, LccCheck.AlphaP(0.5, 0.9));       // 1 - 3*0.5*0.1
    }

    [Theory]
    [InlineData(10, 0.5)]          // D/t2 below 15
    [InlineData(30, 0.3333333)]    // (60 - 30)/90
    [InlineData(70, 0)]            // above 60
    public void Lcc_BetaBands(double dOverT, double beta) => Near(beta, LccCheck.Beta(D, D / dOverT), 1e-6);

    [Fact]
    public void Dcc_MatchesHandCalculation()
    {
        Near(0.0273328, DccCheck.EpsC(0, Pe300, D, T2, Fy, Fu, Ah));
        var r = DccCheck.Check(0, Pe300, 0.002, 0.0005, 1.0, D, T2, Fy, Fu, Ah, Sc);
        Near(0.251529, r.A); Near(0.260676, r.B);
        Near(0.0129036, DccCheck.MinimumWallThickness(0, Pe300, 0.002, 0.0005, 1.0, D, Fy, Fu, Ah, Sc, TCorr));
    }

    /// <summary>
    /// The values fit 1 - 0.01 * (D/t - 20) held between 0.6 and 1.0: 15 gives 1.05, held at 1.0;
    /// 40 gives 0.8; 60 gives 0.6; 80 gives 0.4, raised to 0.6.
    /// </summary>
    [Theory]
    [InlineData(15, 1.0)]
    [InlineData(40, 0.8)]
    [InlineData(60, 0.6)]
    [InlineData(80, 0.6)]
    public void Dcc_GirthWeldFactorBands(double dOverT, double agw) => Near(agw, DccCheck.GirthWeldFactor(D, D / dOverT), 1e-9);

    /// <summary>
    /// Negative temperatures also give zero, not a negative derating, and between the 75 and 150
    /// degC rows lies the 30 MPa at 100 degC that the adapter test expects.
    /// </summary>
    [Theory]
    [InlineData(-10, 0)]
    [InlineData(50, 0)]
    [InlineData(75, 15e6)]
    [InlineData(150, 50e6)]
    [InlineData(250, 90e6)]
    public void TemperatureDeratingBands(double degC, double derating) => Near(derating, Factors.TemperatureDerating(degC), 1e-9);

    [Fact]
    public void MinimumThickness_NaNWithoutRoot() => Assert.True(double.IsNaN(Factors.MinimumThickness(t => 0.5, 0.001, 0.1)));
}
