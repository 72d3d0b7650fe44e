/*
 * Renderer for Android entries that removes the native padding and background and maps the Forms
 * element's horizontal and vertical text alignment onto the EditText's gravity flags. This runs
 * each time an element is attached.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Save_n_carry.Droid
{
  internal class CustomEntryRenderer : EntryRenderer
  {
    public CustomEntryRenderer(Context context)
      : base(context)
    {

    }

    protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Entry> e)
    {
      base.OnElementChanged(e);
      if (Control != null)
      {
        this.Control.SetPadding(0, 0, 0, 0);
        // Relative padding is cleared as well, so start and end padding set by the platform cannot
        // bring back an inset in right-to-left layouts.
        this.Control.SetPaddingRelative(0, 0, 0, 0);
        // A null background removes the native drawable, including its underline, so only the
        // Forms styling is visible.
        this.Control.Background = null;
        // Left is the starting value, and it stays Left if the horizontal alignment matches none
        // of the cases.
        var gravityFlags = GravityFlags.Left;
        switch (e.NewElement.HorizontalTextAlignment)
        {
          case Xamarin.Forms.TextAlignment.Start:
            gravityFlags = GravityFlags.Left;
            break;
          case Xamarin.Forms.TextAlignment.Center:
            gravityFlags = GravityFlags.Center;
            break;
          case Xamarin.Forms.TextAlignment.End:
            gravityFlags = GravityFlags.Right;
            break;
        }
        // Vertical flags are ORed onto the horizontal choice. For example, Center horizontally
        // with End vertically gives Center | Bottom.
        switch (e.NewElement.VerticalTextAlignment)
        {
          case Xamarin.Forms.TextAlignment.Start:
            gravityFlags |= GravityFlags.Top;
            break;
          case Xamarin.Forms.TextAlignment.Center:
            gravityFlags |= GravityFlags.CenterVertical;
            break;
          case Xamarin.Forms.TextAlignment.End:
            gravityFlags |= GravityFlags.Bottom;
            break;
        }
        this.Control.Gravity = gravityFlags;
      }
    }
  }
}
