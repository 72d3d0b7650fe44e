/*
 * Hides the soft keyboard for the activity currently in the foreground. It gets the input method
 * manager from that activity, hides input for the window of the focused view, and then clears
 * focus from the window's root view.
 */
using Save_n_carry.Interfaces;

namespace Save_n_carry.Droid
{
  public class AndroidKeyBoardHelper : IKeyboardHelper
  {
    public void HideKeyboard()
    {
      // The focused view belongs to the current activity; the application context is never one.
      var context = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
      if (context.GetSystemService(global::Android.Content.Context.InputMethodService) is global::Android.Views.InputMethods.InputMethodManager inputMethodManager && context is global::Android.App.Activity)
      {
        var activity = context as global::Android.App.Activity;
        // With no focused view the token is null, but the hide call and the focus clearing still
        // run.
        var token = activity.CurrentFocus?.WindowToken;
        inputMethodManager.HideSoftInputFromWindow(token, global::Android.Views.InputMethods.HideSoftInputFlags.None);
        // Clearing focus after hiding means no entry is left focused once the keyboard is gone.
        activity.Window.DecorView.ClearFocus();
      }
    }
  }
}
