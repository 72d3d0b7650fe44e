/*
 * Android label renderer that turns on uniform auto-sizing for the native text view whenever a
 * Forms label is attached, so the text scales to fit the label's bounds.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Save_n_carry.Android.CustomRenderer
{
  internal class AdjustableLabelRenderer : LabelRenderer
  {
    public AdjustableLabelRenderer(Context context) : base(context)
    {
    }

    protected override void OnDraw(global::Android.Graphics.Canvas canvas)
    {
      base.OnDraw(canvas);
    }

    protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
    {
      base.OnElementChanged(e);

      //Get the Control of the Renderer
      var labelTextView = Control;

      // If the auto-size call throws for any reason, the catch sets a fixed size of 50 dip
      // instead, so the label still shows readable text.
      try
      {
        labelTextView.SetAutoSizeTextTypeWithDefaults(global::Android.Widget.AutoSizeTextType.Uniform);
      }
      catch (System.Exception) { labelTextView.SetTextSize(global::Android.Util.ComplexUnitType.Dip, 50); }
    }
  }
}
