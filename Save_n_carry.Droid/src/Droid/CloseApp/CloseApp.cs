/*
 * Implements the shared close-application interface on Android by finishing the current activity
 * and all activities beneath it sharing its affinity.
 */
using Xamarin.Forms;

namespace Save_n_carry.Droid.CloseApp
{
    public class
        CloseApp : Save_n_carry.Interfaces.ICloseApplication
    {
        public void closeApplication()
        {
            var activity = (global::Android.App.Activity)Forms.Context;
            activity.FinishAffinity();
        }
    }
}
