// Stand-in for Acr.UserDialogs in this build: the app only hides the loading indicator.
namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// Nothing in the app shows a loading indicator, so there is none to hide.
        /// </summary>
        public void HideLoading()
        {
        }
    }
}
