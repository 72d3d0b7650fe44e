// Written for this repo (the page was missing): the detail page of the menu row "BT Remote" (MDPage); its view
// model is BTRemoteViewModel.
using Save_n_carry.ViewModels.MasterDetailPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BT_RemotePage : ContentPage
    {
        BTRemoteViewModel ViewModel;

        public BT_RemotePage()
        {
            InitializeComponent();

            ViewModel = new BTRemoteViewModel();
            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.OnPageAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.OnPageDisappearing();
        }
    }
}
