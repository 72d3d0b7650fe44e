using Save_n_carry.Models.BluetoothLE;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Save_n_carry.Models
{
    /// <summary>
    /// Class to display debug messages. Only available in Debug Builds, otherwise no output.
    /// </summary>
    public static class DebugWriter
    {
        /// <summary>
        /// Conditional write to Debugger-Compiler - only available in DEBUG Mode, otherwise - no message (Save flash space)
        /// </summary>
        /// <param name="Text"></param>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void WriteToDebugger(string Text, DebugHelper.VerboseLevels VerboseLvl = DebugHelper.VerboseLevels.en_BLE_And_Debug)
        {
            // Generate String List
            DebugHelper.AddTextToDebugOutput(Text, VerboseLvl);
        }

        /// <summary>
        /// Conditional write to Debugger-Compiler with user defined color - only available in DEBUG Mode, otherwise - no message (Save flash space)
        /// </summary>
        /// <param name="Text"></param>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void WriteToDebugger(string Text, Color TextColor, DebugHelper.VerboseLevels VerboseLvl = DebugHelper.VerboseLevels.en_BLE_And_Debug)
        {
            // With Conditional("DEBUG"), calls to these methods, including the evaluation of their
            // arguments, are left out of builds without the DEBUG symbol. Argument expressions
            // therefore must not carry side effects the app relies on.
            DebugHelper.AddTextToDebugOutput(Text, TextColor, VerboseLvl);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        public static void WriteErrorToDebugger(string Text)
        {
        }
    }
}
