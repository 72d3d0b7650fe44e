/*
 * Draws an Android slider over a horizontal colour gradient taken from a GradientSlider element.
 * When an element is first attached, OnElementChanged copies its start colour, end colour and
 * transparency into private properties. Each DispatchDraw then fades both colours by that
 * transparency, fills the whole canvas with a linear gradient across the view's width, and lets
 * the slider draw its own parts on top.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Save_n_carry.Models.CustomElements;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Save_n_carry.Droid
{
  internal class GradientSliderRenderer : SliderRenderer
  {
    #region Properties

    private Xamarin.Forms.Color StartColor
    {
      get;
      set;
    }
    private Xamarin.Forms.Color EndColor
    {
      get;
      set;
    }
    private double Transparency
    {
      get;
      set;
    }

    #endregion

    #region Constructor
    public GradientSliderRenderer(Context context)
      : base(context)
    {
    }

    #endregion

    #region Protected Functions
    protected override void DispatchDraw(Canvas canvas)
    {

      // Dithering softens visible banding between the gradient's colour steps.
      using (var paint = new Paint
      {
        Dither = true,
      })
      {
        // Transparency is applied to copies of the stored colours, before each gradient is built.
        var startColor = StartColor.MultiplyAlpha(Transparency);
        // For example, a Transparency of 0.5 turns an opaque colour's alpha of 1 into 0.5.
        var endColor = EndColor.MultiplyAlpha(Transparency);

        // The gradient runs from x = 0 to the view's width at y = 0, so colour changes only
        // horizontally. Mirror tiling reflects it outside that span.
        using (var linearGradient = new LinearGradient(0, 0, Width, 0, startColor.ToAndroid(), endColor.ToAndroid(), Shader.TileMode.Mirror))
        {
          if (linearGradient != null)
          {
            paint.SetShader(linearGradient);
          }

          // The gradient is painted first and base.DispatchDraw comes after, so the track and
          // thumb appear above the gradient rather than hidden under it.
          canvas.DrawPaint(paint);

          base.DispatchDraw(canvas);
        }
      }
    }

    protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
    {
      base.OnElementChanged(e);

      // The values are copied only when a new element is attached for the first time. Replacing or
      // detaching an element leaves the stored colours unchanged.
      if (e.OldElement != null || Element == null)
      {
        return;
      }

      // If the element is a plain Slider, the cast throws and the exception is swallowed, which
      // leaves all three properties at their default values.
      try  //use your custom bindable properties
      {
        StartColor = ((GradientSlider)e.NewElement).StartColor;
        EndColor = ((GradientSlider)e.NewElement).EndColor;
        Transparency = ((GradientSlider)e.NewElement).Transparency;
      }
      catch (Exception)
      {
      }  //when there is no your custom property
    }

    #endregion
  }
}
