/*
 * Defines two exception types and a one-time logging initializer. InvalidNameException carries the
 * range name that could not be found in a public Name field, which its serialization constructor
 * and GetObjectData carry across serialization. ExcelException only passes its messages and inner
 * exceptions to Exception. MelroVelInitializer writes one debug log line the first time Initialize
 * is called.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace MelroVel
{
    /// <summary>
    ///     Thrown when an invalid name is specified.
    /// </summary>
    [Serializable]
    internal class InvalidNameException : ArgumentOutOfRangeException
    {
        /// <summary>
        /// Set by every constructor except the parameterless one, which leaves it null.
        /// </summary>
        public readonly string Name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidNameException()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidNameException(string name)
            : base(name, "No range is named '" + name + "'.")
        {
            Name = name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidNameException(string name, Exception innerException)
            : base("No range is named '" + name + "'.", innerException)
        {
            Name = name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidNameException(string name, string message)
            : base(name, message)
        {
            Name = name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidNameException(string name, string message, Exception innerException)
            : base(message, innerException)
        {
            Name = name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected InvalidNameException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            // Reads the key written by GetObjectData, so the two names must stay in step.
            Name = info.GetString(nameof(Name));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base fields are written first so the standard exception state round-trips alongside
            // Name.
            base.GetObjectData(info, context);
            info.AddValue(nameof(Name), Name);
        }
    }
}
namespace MelroVel
{
    /// <summary>
    ///     The exception that is thrown when there is an Excel interop error.
    /// </summary>
    [Serializable]
    public class ExcelException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExcelException()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExcelException(string message)
            : base(message)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExcelException(
            string message,
            Exception innerException)
            : base(message, innerException)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ExcelException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}

internal class MelroVelInitializer
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Initialize()
    {
        // The static flag makes later calls return at once, so the debug line is logged on the
        // first call only.
        if (_initialized) return;
        _initialized = true;
        log4net.LogManager.GetLogger("MelroVel").Debug("MelroVel initialized");
    }

    private static bool _initialized;
}
