using System.Runtime.CompilerServices;

namespace MelroVel
{
    public class ExcelScreenUpdating
    {
        private readonly Microsoft.Office.Interop.Excel.Application _excelAppInstance;
        private bool _screenUpdatingIsOn;
        private int _counter;
        /// <summary>
        /// Being readonly, the limit can only be assigned in the constructor and stays fixed for
        /// the instance's lifetime.
        /// </summary>
        private readonly int _counterLimit;

        /// <summary>
        /// NoInlining stops the JIT from merging this into callers, so it keeps its own stack
        /// frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ExcelScreenUpdating(Microsoft.Office.Interop.Excel.Application excelAppInstance,
            bool deactivate = false,
            bool reverseMode = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void On()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Off()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableScreenUpdating()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableScreenUpdating()
        {
        }
    }
}
