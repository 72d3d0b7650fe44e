/*
 * Supplies popup animations for the Rg.Plugins.Popup library. A static factory returns either the
 * library's stock ScaleAnimation or a ScaleAnimation subclass with project-specific settings. Each
 * call creates a new instance.
 */
namespace Save_n_carry.Models.PopupAnimations
{
    //first animation is default animation of popup library
    //The second one is the custom one created for this project
    public static class MyPopupAnimations
    {
        public static Rg.Plugins.Popup.Interfaces.Animations.IPopupAnimation GetDefaultScaleAnimation()
        {
            return new Rg.Plugins.Popup.Animations.ScaleAnimation();
        }

        public static Rg.Plugins.Popup.Interfaces.Animations.IPopupAnimation GetMyScaleAnimation()
        {
            return new MyCustomPopupAnimation();
        }
    }

    public class MyCustomPopupAnimation : Rg.Plugins.Popup.Animations.ScaleAnimation
    {
        public MyCustomPopupAnimation()
        {
            // Popups open and close at the center, with scale values 1.0 in and 0.8 out. The
            // durations are in milliseconds, so opening takes 250 ms and closing 200 ms, with sine
            // easing.
            PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center;
            PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center;
            ScaleIn = 1.0;
            ScaleOut = 0.8;
            DurationIn = 250;
            DurationOut = 200;
            EasingIn = Xamarin.Forms.Easing.SinIn;
            EasingOut = Xamarin.Forms.Easing.SinOut;
        }
    }
}
