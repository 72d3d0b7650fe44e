// Written for this repo (the class was missing): the debug window row of a page, bound as
// DebugWindow.DebugGridHeight / DebugWindow.IsDebugVisible; DebugHelper keeps its state (debug.cfg).
using Save_n_carry.Models.BluetoothLE;
using Xamarin.Forms;

namespace Save_n_carry.Models.Project
{
    public class DebugWindowClass
    {
        public GridLength DebugGridHeight
        {
            get { return DebugHelper.GridHeight; }
        }

        public bool IsDebugVisible
        {
            get { return DebugHelper.DebugOutputVisible; }
        }
    }
}
