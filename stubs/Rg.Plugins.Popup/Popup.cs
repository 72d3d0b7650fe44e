// Stand-in for Rg.Plugins.Popup in this build (the Android head calls Popup.Init at start).
namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// Nothing to set up: there is no renderer, and PopupNavigation works without it.
        /// </summary>
        public static void Init()
        {
        }
    }
}
