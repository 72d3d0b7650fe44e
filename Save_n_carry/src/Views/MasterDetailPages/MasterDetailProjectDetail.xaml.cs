/*
 * Shows a project page in Xamarin.Forms and hands its behavior to a ProjectViewModel that is built
 * only by the settings constructor and used as the binding context. Back presses, appearing,
 * disappearing and list-item taps all go to that view model, and each one checks for null first
 * because the parameterless constructor leaves it unset.
 */
using Save_n_carry.Models.TemplateSelector;
using Save_n_carry.ViewModels.MasterDetailPages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailProjectDetail : ContentPage
    {
        ProjectViewModel ProjectViewModel;
        public MasterDetailProjectDetail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so that InitializeComponent runs before the
        /// binding context is set.
        /// </summary>
        public MasterDetailProjectDetail(Models.Project.ViewModelHelperClass ViewModelSettings)
        : this()
        {
            ProjectViewModel = new ProjectViewModel( ViewModelSettings );
            BindingContext = ProjectViewModel;
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // The view model decides whether the back press is handled. Without one, returning
            // true consumes the press and the page stays open.
            if( ProjectViewModel != null )
                return ProjectViewModel.OnBackButtonPressed();
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing(); 
            if(ProjectViewModel != null)
            {
                ProjectViewModel?.OnAppearing();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if(ProjectViewModel != null)
            {
                ProjectViewModel?.OnDisappearing();
            }
        }

        /// <summary>
        /// The tapped item is cast with as, so an item of another type sets the selection to null.
        /// </summary>
        private void SchaltzeitenEinträge_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (ProjectViewModel != null)
                ProjectViewModel.SelectedItem = e.Item as Models.Project.SWTForUIClass;
        }

        public delegate void ChangeEventHandler(object sender, EventArgs args);
    }
}
