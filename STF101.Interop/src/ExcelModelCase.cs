/*
 * Binds one check's case settings to cells of an Excel sheet through a CaseBean: the pipeline
 * condition, the safety class and three allowance switches. ExcelEnum converts between sheet text
 * or numbers and enum values. The base class starts on default addresses, and each subclass
 * re-points the five ranges at its own check's Main sheet names in its constructor. The burst
 * subclasses also read the condition through narrower enums, and the test one reads the safety
 * class that way too. A static factory picks lined, clad or standard pipe handling from the
 * results and wraps the first matching pipe in an ExcelModel.
 */
using System.Runtime.InteropServices;
using STF101.Controllers;
using STF101.Models;
using STF101.Models.Interfaces.InputInterfaces;
using STF101.Models.Interfaces.ResultInterfaces;
using MelroVel;
using MelroVel.Model.Beans;
using STF101.Interop.Constants;

namespace STF101.Interop
{
    [ComVisible(false)]
    public class ExcelModelCase : ModelCase
    {
        /// <summary>
        /// Every case starts on fixed default addresses, then creates the bean that reads and
        /// writes the sheet, handing this case to it.
        /// </summary>
        public ExcelModelCase(ExcelIO io)
        {
            // Set ranges specific for Excel
            ConditionRange    = "A2";
            SafetyClassRange  = "$B$11";
            CorrodedRange     = "$B$13";
            ErodedRange       = "$B$18";
            DeratedRange = "$B$37";
            _mb = new CaseBean(io, this);
        }

        /// <summary>
        /// Points the ranges at the Main sheet's names of one check; a check without a name for a
        /// setting reads it as empty.
        /// </summary>
        protected void SetRanges(string condition, string safetyClass, string corroded, string eroded, string derated)
        {
            ConditionRange = condition;
            SafetyClassRange = safetyClass;
            CorrodedRange = corroded;
            ErodedRange = eroded;
            DeratedRange = derated;
        }
        string conditionAddress = "$B$2";
        string safetyClassAddress = "$B$10";
        string corrodedAddress = "$B$12";
        string erodedAddress = "$B$17";
        string deratedAddress = "$B$36";
        /// <summary>
        /// The five range properties hold cell addresses or sheet names, and only this class and
        /// its subclasses can change them, through the constructor or SetRanges.
        /// </summary>
        public string ConditionRange { get; protected set; }
        public string SafetyClassRange { get; protected set; }
        public string CorrodedRange { get; protected set; }
        public string ErodedRange { get; protected set; }
        public string DeratedRange { get; protected set; }
        /// <summary>
        /// The condition cell is read as an integer and mapped to PipelineCondition, while the
        /// safety class below is matched by its text; both setters write the enum's sheet value
        /// back through the bean.
        /// </summary>
        public override PipelineCondition? PipelineCondition
        {
            get
            {
                return ExcelEnum.LookupIntGetEnum<PipelineCondition>(_mb.Condition);
            }
            set
            {
                 _mb.Condition = ExcelEnum.ConvertEnumToValue(value);
            }
        }
        public override SafetyClass? SafetyClass
        {
            get
            {
                return ExcelEnum.LookupStringGetEnum<SafetyClass>(_mb.SafetyClass);
            }
            set
            {
                _mb.SafetyClass = ExcelEnum.ConvertEnumToValue(value);
            }
        }

        /// <summary>
        /// The getter never returns null: anything in the cell that does not map to Yes, an empty
        /// cell included, gives false. The setter writes No for both false and null, so a null set
        /// comes back as false.
        /// </summary>
        public override bool? IncludeCorrosionAllowance
        {
            get
            {
                return ExcelEnum.LookupStringGetEnum<YesNo>(_mb.Corroded) == YesNo.Yes;
            }
            set
            {
                _mb.Corroded = value.HasValue && value.Value ? ExcelEnum.Yes() : ExcelEnum.No();
            }
        }
        /// <summary>
        /// Same rule as the corrosion switch: not Yes reads as false, and null or false writes No.
        /// </summary>
        public override bool? IncludeErosionAllowance
        {
            get
            {
                return ExcelEnum.LookupStringGetEnum<YesNo>(_mb.Eroded) == YesNo.Yes;
            }
            set
            {
                _mb.Eroded = value.HasValue && value.Value ? ExcelEnum.Yes() : ExcelEnum.No();
            }
        }

        /// <summary>
        /// Same Yes/No rule again, for the derating cell.
        /// </summary>
        public override bool? IncludeDerating
        {
            get
            {
                return ExcelEnum.LookupStringGetEnum<YesNo>(_mb.Derated) == YesNo.Yes;
            }
            set
            {
                _mb.Derated = value.HasValue && value.Value ? ExcelEnum.Yes() : ExcelEnum.No();
            }
        }

        private static class CaseMappers
        {
            public static Mapper PrimaryMapper;
            public static Mapper SecondaryMapper;
            public static Mapper TertiaryMapper;
        }
    }


    [ComVisible(false)]
    public class ExcelModelCaseBurstOperation : ExcelModelCase
    {
        /// <summary>
        /// Burst operation passes no condition name, so its condition reads as empty, while the
        /// other four settings point at the operation entries.
        /// </summary>
        public ExcelModelCaseBurstOperation(ExcelIO io) : base(io)
        {
            SetRanges(null, MAINSHEET.BURSTSAFETYCLASSOPERATION, MAINSHEET.BURSTINCLUDECORROSIONALLOWANCEOPERATION,
                MAINSHEET.BURSTINCLUDEEROSIONALLOWANCEOPERATION, MAINSHEET.BURSTINCLUDEDERATINGOPERATION);
        }

        /// <summary>
        /// Reads the cell through PipelineOperationCondition and converts to PipelineCondition by
        /// underlying value, keeping null as null. The setter converts the other way by value, so
        /// the members used here must share numbers in both enums.
        /// </summary>
        public override PipelineCondition? PipelineCondition
        {
            get
            {
                var res = ExcelEnum.LookupIntGetEnum<PipelineOperationCondition>(_mb.Condition);
                return res == null ? default(PipelineCondition?) : (PipelineCondition)res;
            }

            set
            {
                _mb.Condition = ExcelEnum.ConvertEnumToValue((PipelineOperationCondition?)value);
            }
        }
    }

    [ComVisible(false)]
    public class ExcelModelCaseBurstTest : ExcelModelCase
    {
        /// <summary>
        /// The system test takes the operation's safety class; the sheet has no test condition.
        /// </summary>
        public ExcelModelCaseBurstTest(ExcelIO io) : base(io)
        {
            SetRanges(null, MAINSHEET.BURSTSAFETYCLASSOPERATION, MAINSHEET.BURSTINCLUDECORROSIONALLOWANCETEST,
                MAINSHEET.BURSTINCLUDEEROSIONALLOWANCETEST, MAINSHEET.BURSTINCLUDEDERATINGTEST);
        }

        /// <summary>
        /// Same value-based conversion as the operation case, but through PipelineTestCondition, so
        /// only values that enum knows are read or written.
        /// </summary>
        public override PipelineCondition? PipelineCondition
        {
            get
            {
                var res = ExcelEnum.LookupIntGetEnum<PipelineTestCondition>(_mb.Condition);
                return res == null ? default(PipelineCondition?) : (PipelineCondition)res;
            }

            set
            {
                _mb.Condition = ExcelEnum.ConvertEnumToValue((PipelineTestCondition?)value);
            }
        }

        /// <summary>
        /// The cell text is matched against TestSafetyClass and then cast to SafetyClass by
        /// underlying value. A value being set is cast to TestSafetyClass the same way before it is
        /// written.
        /// </summary>
        public override SafetyClass? SafetyClass
        {
            get
            {
                return (SafetyClass?)ExcelEnum.LookupStringGetEnum<TestSafetyClass>(_mb.SafetyClass);
            }
            set
            {
                _mb.SafetyClass = ExcelEnum.ConvertEnumToValue((TestSafetyClass?)value);
            }
        }
    }

    [ComVisible(false)]
    public class ExcelModelCaseCollapse : ExcelModelCase
    {
        public ExcelModelCaseCollapse(ExcelIO io) : base(io)
        {
            // Unlike the burst cases, this check passes a load-condition name, so its condition is
            // read from the sheet and uses the base PipelineCondition mapping.
            SetRanges(MAINSHEET.COLLAPSELOADCONDITION, MAINSHEET.COLLAPSESAFETYCLASS, MAINSHEET.COLLAPSEINCLUDECORROSIONALLOWANCE,
                MAINSHEET.COLLAPSEINCLUDEEROSIONALLOWANCE, MAINSHEET.COLLAPSEINCLUDEDERATING);
        }
    }

    [ComVisible(false)]
    public class ExcelModelCasePropBuck : ExcelModelCase
    {
        public ExcelModelCasePropBuck(ExcelIO io) : base(io)
        {
            // Same pattern as the collapse case, with this check's own load condition, safety
            // class and allowance entries.
            SetRanges(MAINSHEET.PROPBUCKLINGLOADCONDITION, MAINSHEET.PROPBUCKLINGSAFETYCLASS, MAINSHEET.PROPBUCKLINGINCLUDECORROSIONALLOWANCE,
                MAINSHEET.PROPBUCKLINGINCLUDEEROSIONALLOWANCE, MAINSHEET.PROPBUCKLINGINCLUDEDERATING);
        }
    }

    [ComVisible(false)]
    public class ExcelModelCaseDcc : ExcelModelCase
    {
        public ExcelModelCaseDcc(ExcelIO io) : base(io)
        {
            // Same pattern again, for the DCC entries.
            SetRanges(MAINSHEET.DCCLOADCONDITION, MAINSHEET.DCCSAFETYCLASS, MAINSHEET.DCCINCLUDECORROSIONALLOWANCE,
                MAINSHEET.DCCINCLUDEEROSIONALLOWANCE, MAINSHEET.DCCINCLUDEDERATING);
        }
    }

    [ComVisible(false)]
    public class ExcelModelCaseLcc : ExcelModelCase
    {
        public ExcelModelCaseLcc(ExcelIO io) : base(io)
        {
            // Same pattern again, for the LCC entries.
            SetRanges(MAINSHEET.LCCLOADCONDITION, MAINSHEET.LCCSAFETYCLASS, MAINSHEET.LCCINCLUDECORROSIONALLOWANCE,
                MAINSHEET.LCCINCLUDEEROSIONALLOWANCE, MAINSHEET.LCCINCLUDEDERATING);
        }
    }


    /// <summary>
    /// Chooses lined, clad or standard pipe handling from the results and builds a model around the
    /// first pipe that handling gives.
    /// </summary>
    public static class ExcelModelFactory
    {
        public static ExcelModel GetModel(ISTF101Inputs inputs, ISTF101Results results, ExcelIO xlIo)
        {
            // Example with a minimum single-wall requirement of 12: an inner diameter present and
            // a Tnom of 10 select lined pipes. A Tnom of 14 with layers summing to 11 fails the
            // first test and selects clad pipes. Without an inner diameter the first test fails
            // whatever Tnom is. Layers summing to 12 or more, or a missing sum, fall through to
            // standard pipes.
            if (results.InnerDiameter.HasValue && // Act as an In to Out diameter indicator on internal events
                results.MinimumSingleWallRequirement.HasValue && inputs.Tnom <= results.MinimumSingleWallRequirement.Value) // If Multiple layer are expected and not enough values are provided
            {
                return ForLinedPipes(inputs, results, xlIo);
            }
            else if (results.MinimumSingleWallRequirement.HasValue && results.SumOfIndividualLayerThickness.HasValue &&
                results.SumOfIndividualLayerThickness.Value < results.MinimumSingleWallRequirement.Value)
            {
                return ForCladPipes(inputs, results, xlIo);
            }
            else
            {
                return ForStandardPipes(inputs, results, xlIo);
            }
        }

        private static ExcelModel ForStandardPipes(ISTF101Inputs inputs, ISTF101Results results, ExcelIO xlIo)
        {
            var pipe = StandardPipes.GetFirst(inputs, results);
            
            // The model gets a one-element array, so only the first pipe is ever used.
            return new ExcelModel(inputs, results, xlIo, new[] { pipe });
        }

        private static ExcelModel ForLinedPipes(ISTF101Inputs inputs, ISTF101Results results, ExcelIO xlIo)
        {
            var pipe = LinedPipes.GetFirst(inputs, results);

            // As for standard pipes, the model wraps a single lined pipe.
            return new ExcelModel(inputs, results, xlIo, new[] { pipe });
        }

        private static ExcelModel ForCladPipes(ISTF101Inputs inputs, ISTF101Results results, ExcelIO xlIo)
        {
            var pipe = CladPipes.GetFirst(inputs, results);
            // As for standard pipes, the model wraps a single clad pipe.
            return new ExcelModel(inputs, results, xlIo, new[] { pipe });
        }
    }
}
