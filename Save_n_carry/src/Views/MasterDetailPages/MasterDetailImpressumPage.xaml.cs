/*
 * Fills an about page with company, contact and version details, taking the values from OEMModel
 * and the texts from localized resources. Tap gestures on the email, website and Datenschutz
 * labels open mailto or http links through the platform. Tapping the version name five times saves
 * test devices through BT_Device_db and shows an alert. The hardware back button sends the user to
 * the start page of the current MDPage.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Save_n_carry.Models;
using Save_n_carry.Models.BTDatabase;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.Project;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailImpressumPage : ContentPage ,INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for OEMLogoScale, set once in the constructor from OEMModel.
        /// </summary>
        private float _OEMLogoScale;
        private int TapCounter { get; set; }

        /// <summary>
        /// The setter raises PropertyChanged so that XAML bindings pick up the new scale; they
        /// resolve against this page because BindingContext is the page itself.
        /// </summary>
        public float OEMLogoScale
        {
            get { return _OEMLogoScale; }
            set
            {
                this._OEMLogoScale = value;
                OnPropertyChanged("OEMLogoScale");
            }
        }
        public MasterDetailImpressumPage()
        {
            InitializeComponent();

            OEMLogoScale = OEMModel.OEMLogoScale;

            // The version ID and version name come from the OS_Version plugin; the name label also
            // gets the tap gesture below.
            BuildVersionNumber.Text = Plugin.OS_Version.CrossOS_Version.Current.GetVersionID;
            BuildVersionName.Text = Plugin.OS_Version.CrossOS_Version.Current.GetVersionName;

            BuildVersionName.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    BuildVersionNameTapped();
                })
            });

            EmailLabel.Text = OEMModel.ImpressumEmail; //Email Adress

            WebsiteLabel.Text = OEMModel.ImpressumHomePage;

            FirmNameLabel.Text = OEMModel.ImpressumFirmName;
            FirmAdressLabel.Text = OEMModel.ImpressumFirmAdress;
            FirmAdress_Country.Text = OEMModel.ImpressumFirmAdress_Country;
            
            Datenschutz.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Headline;
            DatenschutzLink.Text = OEMModel.Impressum_DatenschutzLink; 

            Email.Text = AppLanguages.AppResources.Localization.Impressum_Email;
            Website.Text = AppLanguages.AppResources.Localization.Impressum_Website;
            Adress.Text = AppLanguages.AppResources.Localization.Impressum_Adress;

            EmailLabel.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    OnEmailClicked();
                })
            });

            WebsiteLabel.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    OnWebsiteClicked();
                })
            });

            DatenschutzLink.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    OnDatenschutzClicked();
                })
            });
            // Makes the page its own binding source so that OEMLogoScale resolves in the XAML.
            this.BindingContext = this;
        }
        /// <summary>
        /// Each tap adds one to TapCounter. The fifth tap reaches 5, which saves the test devices
        /// and awaits the alert, and then the counter goes back to 0, so another five taps run the
        /// step again.
        /// </summary>
        async void BuildVersionNameTapped()
        {
            TapCounter++;

            if(this.TapCounter >= 5)
            {
                BT_Device_db.TestCase_Save();

                await DisplayActionModel.CreateAlertPopUpPageAsync("Test", "Created some TestDevices", false);
                TapCounter = 0;
            }
        }

        /// <summary>
        /// The base result is ignored, and returning true marks the back press as handled, so the
        /// app switches to the start page instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            GetBackToNewsPage();
            return true;
        }

        private void GetBackToNewsPage()
        {
            MDPage.currentMDPage.StartseiteClicked();
        }


        void OnWebsiteClicked()
        {
            Device.OpenUri(new System.Uri("http://"+ OEMModel.ImpressumHomePage));
        }

        void OnEmailClicked()
        {
            // The mailto scheme hands the address to the device's mail handler.
            Device.OpenUri(new System.Uri("mailto:"+ OEMModel.ImpressumEmail));
        }

        void OnDatenschutzClicked()
        {
            Device.OpenUri(new System.Uri("http://" + OEMModel.Impressum_DatenschutzLink));
        }
    }
}
