using System.Runtime.CompilerServices;

namespace MelroVel
{
    public class ExcelScreenUpdating
    {
        private readonly Microsoft.Office.Interop.Excel.Application _excelAppInstance;
        private bool _screenUpdatingIsOn;
        /// <summary>
        /// Nesting depth of unmatched Off calls; only the 0-to-1 and 1-to-0 transitions touch
        /// Excel.
        /// </summary>
        private int _counter;
        private readonly int _counterLimit;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ExcelScreenUpdating(Microsoft.Office.Interop.Excel.Application excelAppInstance,
            bool deactivate = false,
            bool reverseMode = false)
        {
            _excelAppInstance = excelAppInstance;
            // With reverseMode the roles swap: Off turns updating on and the final On turns it
            // off.
            _screenUpdatingIsOn = !reverseMode;
            // A limit of 0 makes every Off return early, so the counter stays 0 and neither method
            // ever changes Excel.
            _counterLimit = deactivate ? 0 : int.MaxValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void On()
        {
            // An On with no pending Off is ignored; e.g. Off, Off, On leaves the counter at 1 and
            // updating still off.
            if (_counter > 0 && --_counter == 0)
            {
                if (_screenUpdatingIsOn) EnableScreenUpdating(); else DisableScreenUpdating();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Off()
        {
            if (_counter >= _counterLimit) return;
            if (_counter++ == 0)
            {
                if (_screenUpdatingIsOn) DisableScreenUpdating(); else EnableScreenUpdating();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableScreenUpdating()
        {
            _excelAppInstance.ScreenUpdating = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableScreenUpdating()
        {
            _excelAppInstance.ScreenUpdating = false;
        }
    }
}
