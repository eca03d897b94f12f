/*
 * Listens to the static events of the Excel event handler for as long as an instance is alive.
 * Library log messages are passed on to the logger that GlobalLogging.SelectLogger picks.
 * Validation warnings are collected in a list that callers read through WarningMessagesRuntime.
 * Start and end events switch the iteration and plot flags on and off. The constructor subscribes
 * and Dispose unsubscribes, and because the event source is static, an instance that is never
 * disposed stays reachable through its instance handlers.
 */
using System;

using STF101.RuntimeValidation.validationRuntime;
using System.Collections.Generic;
using XlEvtManager = STF101.RuntimeValidation.events.ExcelEventHandler;
using System.Runtime.CompilerServices;

namespace STF101.Interop
{
    /// <summary>
    /// The class is sealed, so Dispose(bool) is private rather than protected virtual, and no
    /// subclass can add its own cleanup.
    /// </summary>
    internal sealed class RuntimeValidation : IDisposable
    {
        /// <summary>
        /// readonly fixes only the list reference after construction. Warnings can still be added
        /// to or removed from the list.
        /// </summary>
        private readonly List<ValidationResult> _warningMessages;

        /// <summary>
        /// These flags do not count nesting: a second Starting before an Ended leaves the flag
        /// true, and a single Ended clears it.
        /// </summary>
        private bool _isIterating;
        private bool _isGeneratingPlot;

        /// <summary>
        /// Makes a repeated Dispose call return early, so handlers are removed only once.
        /// </summary>
        private bool _disposed;

        public List<ValidationResult> WarningMessagesRuntime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This is the live list, not a copy, so callers see warnings added later, and
                // anything they remove is gone for every reader.
                return _warningMessages;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuntimeValidation()
        {
            // The list is created before any handler is attached, so _onLibWarningRaised never
            // finds it null.
            _warningMessages = new List<ValidationResult>();
            SubscribeToEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SubscribeToEvents()
        {
            // Each constructed instance adds its own handlers. With two live instances, every log
            // message is written twice, and every warning goes into both lists.
            XlEvtManager.DebugLogged += _onLibDebugLogged;
            XlEvtManager.InfoLogged += _onLibInfoLogged;
            XlEvtManager.WarningLogged += _onLibWarningLogged;
            XlEvtManager.ErrorLogged += _onLibErrorLogged;
            XlEvtManager.IterationStarting += OnIterationStarting;
            XlEvtManager.IterationEnded += OnIterationEnded;
            XlEvtManager.PlotGenerationStarting += OnPlotGenerationStarting;
            XlEvtManager.PlotGenerationEnded += OnPlotGenerationEnded;
            XlEvtManager.WarningRaised += _onLibWarningRaised;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnsubscribeFromEvents()
        {
            // Each -= removes one delegate equal to the one added, bound to this instance for
            // instance handlers, so other instances stay subscribed.
            XlEvtManager.DebugLogged -= _onLibDebugLogged;
            XlEvtManager.InfoLogged -= _onLibInfoLogged;
            XlEvtManager.WarningLogged -= _onLibWarningLogged;
            XlEvtManager.ErrorLogged -= _onLibErrorLogged;
            XlEvtManager.IterationStarting -= OnIterationStarting;
            XlEvtManager.IterationEnded -= OnIterationEnded;
            XlEvtManager.PlotGenerationStarting -= OnPlotGenerationStarting;
            XlEvtManager.PlotGenerationEnded -= OnPlotGenerationEnded;
            XlEvtManager.WarningRaised -= _onLibWarningRaised;
        }

        /// <summary>
        /// The library log handlers are static, so subscribing them keeps no reference to a
        /// RuntimeValidation instance alive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _onLibDebugLogged(string logMessage, string targetAssembly)
        {
            // targetAssembly picks the logger, so an unknown or null source still logs, through
            // the main logger.
            GlobalLogging.SelectLogger(targetAssembly).Debug(logMessage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _onLibInfoLogged(string logMessage, string targetAssembly)
        {
            GlobalLogging.SelectLogger(targetAssembly).Info(logMessage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _onLibWarningLogged(string logMessage, string targetAssembly)
        {
            GlobalLogging.SelectLogger(targetAssembly).Warn(logMessage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _onLibErrorLogged(string logMessage, string targetAssembly)
        {
            GlobalLogging.SelectLogger(targetAssembly).Error(logMessage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnIterationStarting()
        {
            _isIterating = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnIterationEnded()
        {
            _isIterating = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPlotGenerationEnded()
        {
            _isGeneratingPlot = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPlotGenerationStarting()
        {
            _isGeneratingPlot = true;
        }

        /// <summary>
        /// This warning handler is an instance method, so while it stays subscribed, the event
        /// source holds a reference to this object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _onLibWarningRaised(ValidationResult validationResult)
        {
            // Warnings are appended in arrival order, and repeats are kept.
            _warningMessages.Add(validationResult);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {
            if (_disposed) return;
            // Handlers are removed only on the explicit Dispose path. A call with disposing false
            // would mark the object disposed but leave it subscribed.
            if (disposing) UnsubscribeFromEvents();
            _disposed = true;
        }
    }
}
