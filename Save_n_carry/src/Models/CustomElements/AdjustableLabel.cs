/*
 * Label subclass that, when its WidthRequest or HeightRequest property changes while both requests
 * are NaN, raises FontSize in steps of 0.5 until the label's unconstrained measured height reaches
 * a target height, which starts at 5.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Save_n_carry.Models.CustomElements
{
    public class AdjustableLabel : Label
    {
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == "WidthRequest" || propertyName == "HeightRequest")

                if (double.IsNaN(WidthRequest) && double.IsNaN(HeightRequest))
                {
                    double height = 5;

                    if (HeightRequest > 0 )
                    {
                        height = HeightRequest;
                    }

                    // The label is measured again on every check, so the growing font ends the
                    // loop once the label is tall enough.
                    while (Measure(double.PositiveInfinity, double.PositiveInfinity).Request.Width > 0 && Measure(double.PositiveInfinity, double.PositiveInfinity).Request.Height > 0 && Measure(double.PositiveInfinity, double.PositiveInfinity).Request.Height < height)
                    {
                        // Example: a measured height of 3 against a target of 5 keeps adding 0.5
                        // until measurement reports at least 5, or stops at once if either
                        // measured size is 0.
                        base.FontSize += 0.5;
                    }
                }
        }
    }
}
