using System;
using System.Linq;
using MelroVel;
using STF101.Models.Interfaces.InputInterfaces;
using STF101.Models.Interfaces.ResultInterfaces;
using STF101.RuntimeValidation.enums;
using STF101.RuntimeValidation.validationRuntime;
using STF101.UI;
using Hub = STF101.RuntimeValidation.events.ExcelEventHandler;

namespace STF101.Models
{
    public delegate void ModelEventHandler(object caller, ModelEventArgs e);

    /// <summary>
    /// A model warning about one input; NamedRange is the range that input is read from, when it has one.
    /// </summary>
    public class ModelEventArgs : EventArgs
    {
        public ModelEventArgs(string propertyName, string namedRange, string message)
        {
            PropertyName = propertyName;
            NamedRange = namedRange;
            Message = message;
        }

        public string PropertyName { get; }
        public string NamedRange { get; }
        public string Message { get; }
    }

    /// <summary>
    /// Inputs, results, the checks' cases and loads, and the pipe that calculates.
    /// </summary>
    public class Model
    {
        /// <summary>
        /// When true, a check that throws is logged and reported as failed, and the run goes on.
        /// </summary>
        public static bool ExecuteOperationOnErrorOccurred { get; set; } = true;

        private readonly Pipe[] _pipes;

        public Model(ISTF101Inputs inputs, ISTF101Results results, ExcelIO io, Pipe[] pipes)
        {
            Inputs = inputs;
            Results = (ResultData)results;
            IO = io;
            _pipes = pipes;
        }

        public ISTF101Inputs Inputs { get; }
        public ResultData Results { get; }
        public ExcelIO IO { get; }
        public Pipe Pipe => _pipes[0];

        public ModelCase BurstOperationCase { get; set; }
        public ModelCase BurstTestCase { get; set; }
        public ModelCase CollapseCase { get; set; }
        public ModelCase PropBucklingCase { get; set; }
        public ModelCase LccCase { get; set; }
        public ModelCase DccCase { get; set; }
        public PressureLoadCase OperationPressure { get; set; }
        public PressureLoadCase TestPressure { get; set; }
        public PressureLoadCase MinPressure { get; set; }
        public MomentLoads MomentLoads { get; set; }
        public AxialForceLoads AxialForceLoads { get; set; }
        public StrainLoads StrainLoads { get; set; }

        public event ModelEventHandler ModelWarning;

        /// <summary>
        /// Gives the io the unit of every mapped name, found from the property it feeds.
        /// </summary>
        public static void SetUnitSystemOnCompletionOfMapping(ExcelIO io)
        {
            foreach (var map in io.Mappers.SelectMany(m => m.Maps).Where(m => !m.ReadOnly))
                io.SetUnit(map.Name, InputUnits.Of(map.PropertyName));
        }

        public CalcStatus CalculateBurst() => Run(nameof(CalculateBurst), () => Pipe.Burst(this));
        public CalcStatus CalculateCollapse() => Run(nameof(CalculateCollapse), () => Pipe.Collapse(this));
        public CalcStatus CalculatePropBuckling() => Run(nameof(CalculatePropBuckling), () => Pipe.PropBuckling(this));
        public CalcStatus CalculateLcc() => Run(nameof(CalculateLcc), () => Pipe.Lcc(this));
        public CalcStatus CalculateDcc() => Run(nameof(CalculateDcc), () => Pipe.Dcc(this));

        /// <summary>
        /// Warns that an input takes a check outside its range: through the hub and to the model's listeners.
        /// </summary>
        public void Warn(string propertyName, string message)
        {
            var map = IO?.Mappers.SelectMany(m => m.Maps).FirstOrDefault(m => m.PropertyName.TrimStart('_') == propertyName);
            Hub.RaiseWarning(new ValidationResult(propertyName, message, ValidationSeverity.Warning));
            ModelWarning?.Invoke(this, new ModelEventArgs(propertyName, map?.Name, message));
        }

        private CalcStatus Run(string check, Func<CalcStatus> calculate)
        {
            try
            {
                Hub.LogDebug(check + " started");
                var status = calculate();
                Hub.LogInfo(check + ": " + status);
                return status;
            }
            catch (Exception e) when (ExecuteOperationOnErrorOccurred)
            {
                Hub.LogError(check + " failed: " + e);
                return CalcStatus.Failed;
            }
        }
    }
}
