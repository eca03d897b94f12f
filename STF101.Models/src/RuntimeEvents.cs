/*
 * Carries runtime findings and log traffic out of the library through static events that a host
 * subscribes to. A check builds a ValidationResult and passes it to RaiseWarning, which writes the
 * message to the warning log and then raises WarningRaised, so a host listening to both receives
 * it twice. Every raise uses a null-conditional call, so with no subscribers nothing happens.
 * Because the events are static, subscriptions last until they are removed.
 */
using System;
using STF101.RuntimeValidation.enums;
using STF101.RuntimeValidation.validationRuntime;

namespace STF101.RuntimeValidation.enums
{
    /// <summary>
    /// Declared in rising order, from Info as 0 to Error as 2.
    /// </summary>
    public enum ValidationSeverity { Info, Warning, Error }
}

namespace STF101.RuntimeValidation.validationRuntime
{
    /// <summary>
    /// A finding of a check while it runs, such as a formula used outside its range.
    /// </summary>
    public class ValidationResult
    {
        public ValidationResult(string propertyName, string message, ValidationSeverity severity)
        {
            PropertyName = propertyName;
            Message = message;
            Severity = severity;
        }

        public string PropertyName { get; }
        public string Message { get; }
        public ValidationSeverity Severity { get; }

        /// <summary>
        /// Gives only the message, so the property name and severity are dropped when the result is
        /// formatted as text.
        /// </summary>
        public override string ToString() => Message;
    }
}

namespace STF101.RuntimeValidation.events
{
    public delegate void LibLogEventHandler(string logMessage, string targetAssembly);

    /// <summary>
    /// The library's event hub: its log messages, iteration and plot progress and runtime warnings,
    /// for the host to show or log.
    /// </summary>
    public static class ExcelEventHandler
    {
        public const string TargetAssembly = "STF101";

        public static event LibLogEventHandler DebugLogged, InfoLogged, WarningLogged, ErrorLogged;
        public static event Action IterationStarting, IterationEnded, PlotGenerationStarting, PlotGenerationEnded;
        public static event Action<ValidationResult> WarningRaised;

        /// <summary>
        /// The target assembly defaults to STF101 unless a caller names another.
        /// </summary>
        public static void LogDebug(string message, string targetAssembly = TargetAssembly) => DebugLogged?.Invoke(message, targetAssembly);
        public static void LogInfo(string message, string targetAssembly = TargetAssembly) => InfoLogged?.Invoke(message, targetAssembly);
        public static void LogWarning(string message, string targetAssembly = TargetAssembly) => WarningLogged?.Invoke(message, targetAssembly);
        public static void LogError(string message, string targetAssembly = TargetAssembly) => ErrorLogged?.Invoke(message, targetAssembly);
        public static void OnIterationStarting() => IterationStarting?.Invoke();
        public static void OnIterationEnded() => IterationEnded?.Invoke();

        public static void RaiseWarning(ValidationResult warning)
        {
            // The log entry is written before the structured event is raised.
            LogWarning(warning.Message);
            WarningRaised?.Invoke(warning);
        }
    }
}
