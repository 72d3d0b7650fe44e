// Stand-in for Rg.Plugins.Popup in this build.
namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center,
    }
}
