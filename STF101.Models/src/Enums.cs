using System.ComponentModel;

namespace STF101
{
    /// <summary>
    /// Load condition of a check; the operation and test forms share these numbers.
    /// </summary>
    public enum PipelineCondition { Corroded = 1, Incomplete = 2, SystemTest = 3 }

    public enum PipelineOperationCondition { Corroded = 1, Incomplete = 2 }

    public enum PipelineTestCondition { SystemTest = 3 }

    /// <summary>
    /// NORMAL is the standard's Medium safety class.
    /// </summary>
    public enum SafetyClass { LOW = 1, NORMAL = 2, HIGH = 3 }

    public enum TestSafetyClass { LOW = 1, NORMAL = 2, HIGH = 3 }

    public enum YesNo { No = 0, Yes = 1 }

    public enum MaterialClass { List, Custom, LETHAL, PUP, CONTAINMENT }

    public enum ManufacturingProcess { Seamless, UO, TRB, ERW, UOE }

    public enum DiameterType { OD, ID, NA }

    public enum ToleranceType { Plus, Minus, PlusMinus, NA }

    public enum LinerType { [Description("Mechanically in contact")] MechAttached, [Description("Not in contact")] NotAttached }

    public enum MomentInputOption { Applied, Secondary, Implicit, NA }

    public enum StrainInputOption { Applied, Secondary, Implicit, NA }

    public enum ForceInputOption { Applied, Secondary, NA }

    public enum CalcStatus { NotRun, Success, Failed, InvalidInput }
}
