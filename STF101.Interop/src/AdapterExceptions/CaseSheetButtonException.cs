/*
 * Exception raised when an action cannot run because the button it needs is not found. The button
 * name is embedded in a fixed message.
 */
using System;
using System.Runtime.InteropServices;

namespace STF101.Interop.AdapterExceptions
{
    [ComVisible(false)]
    public class CaseSheetButtonException : Exception
    {
        public CaseSheetButtonException(string buttonName)
            : base(MyMsg(buttonName))
        { }

        private static string MyMsg(string buttonName)
        {
            return "Implementation of the action is failed. Button '" + buttonName + "' isn't found";
        }
    }
    
}
