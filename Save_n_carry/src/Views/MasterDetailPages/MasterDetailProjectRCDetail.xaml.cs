/*
 * Code-behind for a project detail page that hands its behaviour to a ProjectViewModel. The
 * constructor gives the page's SWTTimePicker to the settings object, builds the view model from it
 * and makes that the binding context. Appearing, disappearing, the back button and four SWT button
 * clicks are then forwarded to the view model.
 */
using Save_n_carry.Models.Project;
using Save_n_carry.ViewModels.MasterDetailPages;
using Plugin.BLE_ProductDefines;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailProjectRCDetail : ContentPage, System.ComponentModel.INotifyPropertyChanged
    {
        ProjectViewModel ViewModel;

        public MasterDetailProjectRCDetail(ViewModelHelperClass ViewModelSettings)
        {
            // This must run first, because SWTTimePicker is only created when the XAML loads and
            // would be null on the next line otherwise.
            InitializeComponent();
            // The picker is stored before the view model is built, so the settings object already
            // holds it when passed in.
            ViewModelSettings.TimePicker = this.SWTTimePicker;
            ViewModel = new ProjectViewModel(ViewModelSettings);
            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (ViewModel != null)
            {
				ViewModel.OnAppearing();
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (ViewModel !=null )
            {
               ViewModel.OnDisappearing();
            }
        }
        /// <summary>
        /// The view model's return value decides whether the back press counts as handled.
        /// </summary>
        protected override bool OnBackButtonPressed()
		{
			// Handle the Android back button
			base.OnBackButtonPressed();
			// Check whether the ViewModel is still available
			if (ViewModel is null)
			{
				// No more ViewModel available, go back to previous Page
				return true;
			}
			else
			{
				// (**1**) Return back the call
				return ViewModel.OnBackButtonPressed();
			}
		}
		//Allgemein
		private void OperationModeTapped(object sender, EventArgs e)
        {
        }
        private void SWT_MultiUp_Clicked(object sender, EventArgs e)
        {
            // ViewModel is set in the constructor, so these click forwards do no null check.
            ViewModel.SWT_MultiUp_Clicked(sender, e);
        }

        private void SWT_MultiDown_Clicked(object sender, EventArgs e)
        {
            ViewModel.SWT_MultiDown_Clicked(sender, e);
        }

        private void SWT_Up_Clicked(object sender, EventArgs e)
        {
            ViewModel.SWT_Up_Clicked(sender, e);
        }

        private void SWT_Down_Clicked(object sender, EventArgs e)
        {
            ViewModel.SWT_Down_Clicked(sender, e);
        }
    }
}
