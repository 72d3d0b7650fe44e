/*
 * Builds Rg.Plugins.Popup scale animations for popup pages. Each call returns a new ScaleAnimation
 * centred on screen that starts at scale 1.2 when opening and ends at scale 0.8 when closing, with
 * spring easing, 400 ms in and 300 ms out. The two methods differ only in whether the darkened
 * background animates along with the popup.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;

namespace Save_n_carry.Models.PopupAnimations
{
    public static class MyPopupAnimations
    {
        /// <summary>
        /// Variant that also fades the popup background in and out.
        /// </summary>
        public static ScaleAnimation GetScaleAnimation()
        {
            var scaleAnimation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1.2,
                ScaleOut = 0.8,
                DurationIn = 400,
                DurationOut = 300,
                EasingIn = Easing.SpringIn,
                EasingOut = Easing.SpringOut,
                HasBackgroundAnimation = true,
            };

            return scaleAnimation;
        }


        /// <summary>
        /// Variant used by AlertPopUpPage; the background appears and disappears without animation.
        /// </summary>
        public static ScaleAnimation GetMyScaleAnimation() {
            ScaleAnimation scaleAnimation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1.2,
                ScaleOut = 0.8,
                DurationIn = 400,
                DurationOut = 300,
                EasingIn = Easing.SpringIn,
                EasingOut = Xamarin.Forms.Easing.SpringOut,
                HasBackgroundAnimation = false
            };
            return scaleAnimation;
        }
    }
}
