/*
 * Slider subclass that carries a start color, an end color and a Transparency value, with both
 * colors defaulting to Color.Transparent and Transparency to 1; its property-change override only
 * forwards to the base.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Models.CustomElements
{
    public class GradientSlider : Slider
    {
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        public Color StartColor { get; set; } = Color.Transparent;
        public Color EndColor { get; set; } = Color.Transparent;
        public double Transparency { get; set; } = 1;
    }
}
