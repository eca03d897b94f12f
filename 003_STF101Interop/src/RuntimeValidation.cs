using System;
using MelroVel;
using MelroVel.Model.Beans;

using STF101.Models.Interfaces.ResultInterfaces;
using STF101.RuntimeValidation.validationRuntime;
using STF101.RuntimeValidation;
using STF101.RuntimeValidation.io;
using STF101.RuntimeValidation.logging;
using ExcelIO = STF101.RuntimeValidation.io.ExcelIO;
using Models = STF101.Models.Models;
using System.Collections.Generic;
using STF101.Interop.Reports;
using System.IO.Compression;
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

        private bool _isIterating;
        private bool _isGeneratingPlot;

        private bool _disposed;

        public List<ValidationResult> WarningMessagesRuntime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuntimeValidation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SubscribeToEvents()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnsubscribeFromEvents()
        {
        }

        /// <summary>
        /// The library log handlers are static, so subscribing them keeps no reference to a
        /// RuntimeValidation instance alive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _onLibDebugLogged(string logMessage, string targetAssembly)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _onLibInfoLogged(string logMessage, string targetAssembly)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _onLibWarningLogged(string logMessage, string targetAssembly)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _onLibErrorLogged(string logMessage, string targetAssembly)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnIterationStarting()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnIterationEnded()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPlotGenerationEnded()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPlotGenerationStarting()
        {
        }

        /// <summary>
        /// This warning handler is an instance method, so while it stays subscribed, the event
        /// source holds a reference to this object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _onLibWarningRaised(ValidationResult validationResult)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {
        }
    }
}
