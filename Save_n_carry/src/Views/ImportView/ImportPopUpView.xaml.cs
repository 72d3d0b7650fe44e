/*
 * Popup page that builds its XAML-defined content, then replaces its open and close animation with
 * a shared scale animation.
 */
namespace Save_n_carry.Views.ImportView
{
    using Rg.Plugins.Popup.Pages;

    using Save_n_carry.Models.PopupAnimations;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImportPopUpView : PopupPage
    {
        public ImportPopUpView()
        {
            this.InitializeComponent();
            // Assigned after InitializeComponent so this animation overrides any Animation value
            // the XAML may set.
            this.Animation = MyPopupAnimations.GetMyScaleAnimation();
        }
    }
}
