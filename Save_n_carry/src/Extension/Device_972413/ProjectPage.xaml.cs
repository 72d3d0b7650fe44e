/*
 * A Xamarin.Forms page that builds a ProjectPageViewModel with no input, from a byte list or from
 * a UserProject, then binds itself to it. Taps on the settings and time lists are cast to their
 * item types and passed to the view model by type.
 */
using Save_n_carry.Extension.Device_972413;
using Save_n_carry.Models;
using Save_n_carry.Models.Project;
using ReactiveUI;
using ReactiveUI.Legacy;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using ReactiveUI.Fody.Helpers;
using Save_n_carry.ViewModels;
using Save_n_carry.Models.CustomElements;

using System.Xml.Serialization;

namespace Save_n_carry.Extension.Device_972413
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectPage : ContentPage
    {

        /// <summary>
        /// The setter raises OnPropertyChanged so bindings notice a replaced view model.
        /// </summary>
        private ProjectPageViewModel _ViewModel; public ProjectPageViewModel ViewModel { get { return _ViewModel; } set { _ViewModel = value; OnPropertyChanged(); } }

        #region Constructor

        public ProjectPage()
        {
            // The view model exists before InitializeComponent, and BindingContext is set
            // afterwards.
            ViewModel = new ProjectPageViewModel(); InitializeComponent(); BindingContext = ViewModel;
        }

        public ProjectPage(List<Byte> ReadSettings)
        {
            ViewModel = new ProjectPageViewModel(ReadSettings); InitializeComponent(); BindingContext = ViewModel;
        }

        public ProjectPage(UserProject LoadedProject) { ViewModel = new ProjectPageViewModel(LoadedProject); InitializeComponent(); BindingContext = ViewModel; }

        #endregion

        /// <summary>
        /// The cast throws InvalidCastException if this list ever holds something other than a
        /// SettingsItem.
        /// </summary>
        private void Settings_ItemTapped(object sender, ItemTappedEventArgs e) { SettingsItem Item = (SettingsItem)e.Item; ViewModel.SettingsItemTapped(Item.Settings_Type); }

        /// <summary>
        /// As above, this assumes every tapped item is a TimeItem.
        /// </summary>
        private void Time_ItemTapped(object sender, ItemTappedEventArgs e) { TimeItem Item = (TimeItem)e.Item; ViewModel.TimeItemTapped(Item.Type); }

    }
}
