/*
 * Writes one case's computed results into a worksheet column. Each method copies values from
 * ISTF101Results into a double array in the row order of one model kind, passes the array through
 * ExcelEnum.ToColumn, and assigns the outcome to the column's Value2 in a single write.
 */
using MelroVel;
using Microsoft.Office.Interop.Excel;
using STF101.Models.Interfaces.ResultInterfaces;

namespace STF101.Interop.CaseSheets;

public static class ResultWriters
{
    public static void StandardModels(Range column, ISTF101Results results)
    {
        // The first six slots hold NaN where LinedModels puts liner values, so both layouts have
        // 17 entries and the eleven shared results from MinComponentWallThickness onward land on
        // the same rows for standard and lined cases.
        double[] CASERESCELLS = {
            double.NaN,
            double.NaN,
            double.NaN,
            double.NaN,
            double.NaN,
            double.NaN,
            results.MinComponentWallThickness,
            results.MinComponentWallThicknessIncludingTolerances,
            results.IdealBurstPressure,
            results.MaterialBurstPressure,
            results.AllowableBurstPressure,
            results.PressureContainmentCheck,
            results.PressureContainmentCheckStatus,
            results.DisplacementInducedCollapsePressure,
            results.CombinedLoadingCriteria_X,
            results.CombinedLoadingCriteria_X_Env,
            results.FatalTestAbleStatus,
        };
        column.Value2 = ExcelEnum.ToColumn(CASERESCELLS);
    }
    public static void LinedModels(Range column, ISTF101Results results)
    {
        // This uses the same 17-row layout as StandardModels, with the six liner and material
        // values filling the top rows.
        double[] CASERESCELLS = {
            results.LinerCriticalCompression,
            results.LinerYieldStressTemperatureDeratingFactor,
            results.LinerTensileStrengthTemperatureDeratingFactor,
            results.NominalMinimumYieldStrength,
            results.NominalMinimumTensileStrength,
            results.LinerWallThickness,
            results.MinComponentWallThickness,
            results.MinComponentWallThicknessIncludingTolerances,
            results.IdealBurstPressure,
            results.MaterialBurstPressure,
            results.AllowableBurstPressure,
            results.PressureContainmentCheck,
            results.PressureContainmentCheckStatus,
            results.DisplacementInducedCollapsePressure,
            results.CombinedLoadingCriteria_X,
            results.CombinedLoadingCriteria_X_Env,
            results.FatalTestAbleStatus
        };
        column.Value2 = ExcelEnum.ToColumn(CASERESCELLS);
    }
    public static void CladModels(Range column, ISTF101Results results)
    {
        // Clad cases use their own ten-row layout, so rows here don't line up with the other two
        // methods; for example, row 2 holds MinComponentWallThicknessIncludingTolerances instead
        // of a NaN slot.
        double[] CASERESCELLS = {
            results.CrushingThickness,
            results.MinComponentWallThicknessIncludingTolerances,
            results.CladMaterialBurstPressure,
            results.PressureContainmentCheck,
            results.PressureContainmentCheckStatus,
            results.CladBucklePressure,
            results.CladPropBuckleCheck,
            results.CombinedLoadingCriteria_X,
            results.CombinedLoadingCriteria_X_Env,
            results.FatalTestAbleStatus
        };
        column.Value2 = ExcelEnum.ToColumn(CASERESCELLS);

    }

}
