// Written for the build (the first commit lacks it): the spinning icon of NFCTransActionView.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Save_n_carry.Models.CustomElements
{
    /// <summary>
    /// An Image that turns while Animation is true, in the app's usual cycle: one turn over
    /// 800 ms, snap back to 0, pause 1 s. Animation is checked between cycles.
    /// </summary>
    public class RotatingImage : Image
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(bool), typeof(RotatingImage), false,
                propertyChanged: (bindable, oldValue, newValue) => ((RotatingImage)bindable).Rotate());

        public bool Animation
        {
            get { return (bool)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }

        private bool IsRotating { get; set; }

        private async void Rotate()
        {
            if (IsRotating)
                return;

            IsRotating = true;
            while (Animation)
            {
                await this.RotateTo(360, 800, Easing.Linear);
                await this.RotateTo(0, 0);
                await Task.Delay(1000);
            }
            IsRotating = false;
        }
    }
}
