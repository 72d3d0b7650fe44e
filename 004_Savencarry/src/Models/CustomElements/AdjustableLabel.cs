using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Save_n_carry.Models.CustomElements
{
    /// <summary>
    /// Grows the font in 0.5 steps while the measured height stays below the target.
    /// </summary>
    public class AdjustableLabel : Label
    {
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // The check runs only when WidthRequest or HeightRequest has changed, and only if both
            // are unset (NaN).
            if (propertyName == "WidthRequest" || propertyName == "HeightRequest")

                if (double.IsNaN(WidthRequest) && double.IsNaN(HeightRequest))
                {
                    // With HeightRequest NaN, the HeightRequest > 0 check is false, so the target
                    // stays at 5.
                    double height = 5;

                    if (HeightRequest > 0 )
                    {
                        height = HeightRequest;
                    }

                    // Because DesiredSize is not re-measured inside the loop, the condition can
                    // stay true and the loop may not end.
                    while (DesiredSize.Request.Width > 0 && DesiredSize.Request.Height > 0 && DesiredSize.Request.Height < height)
                    {
                        base.FontSize += 0.5;
                    }
                }
        }
    }
}
