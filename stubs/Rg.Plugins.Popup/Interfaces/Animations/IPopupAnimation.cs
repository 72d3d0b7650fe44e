// Stand-in for Rg.Plugins.Popup in this build: the type of PopupPage.Animation.
namespace Rg.Plugins.Popup.Interfaces.Animations
{
    public interface IPopupAnimation
    {
    }
}
