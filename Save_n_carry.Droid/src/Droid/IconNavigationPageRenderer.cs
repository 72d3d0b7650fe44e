/*
 * Replaces the drawer toggle icon in the main activity's toolbar with a home icon. After every
 * layout pass it finds the toolbar through the current activity, scans the toolbar's children for
 * image buttons that show a DrawerArrowDrawable, and gives each of them the ic_home_24 drawable
 * loaded through the stored context.
 */
using Android.Content;
using AndroidX.AppCompat.Graphics.Drawable;
using AndroidX.AppCompat.Widget;
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android.AppCompat;

namespace Save_n_carry.Droid
{
  public class IconNavigationPageRenderer : MasterDetailPageRenderer
  {
    #region Private Properties

    private Context context
    {
      get;
      set;
    }

    #endregion

    #region constructor

    public IconNavigationPageRenderer(Context context) : base(context)
    {
      this.context = context;
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// Returns null when the current activity is not MainActivity or has no view with the toolBar
    /// id, in which case OnLayout returns without changes.
    /// </summary>
    private static Toolbar GetToolbar()
    {
      var mainActivity = CrossCurrentActivity.Current.Activity as MainActivity;
      var toolbar = (Toolbar)mainActivity?.FindViewById(Resource.Id.toolBar);
      return toolbar;
    }

    #endregion

    #region Protected Functions

    protected override void OnLayout(bool changed, int l, int t, int r, int b)
    {
      base.OnLayout(changed, l, t, r, b);

      Toolbar toolbar = GetToolbar();

      if (toolbar == null)
        return;

      for (int j = 0; j < toolbar.ChildCount; j++)
      {
        // Only buttons still showing the drawer arrow are changed. Once a button shows the home
        // icon it no longer matches, so later layout passes skip it.
        if (!(toolbar.GetChildAt(j) is global::Android.Widget.ImageButton toolbarChild))
          continue;
        else if (!(toolbarChild?.Drawable is DrawerArrowDrawable drawable))
          continue;

        toolbarChild.SetImageDrawable(context.GetDrawable(Resource.Drawable.ic_home_24));
      }
    }

    #endregion
  }
}
