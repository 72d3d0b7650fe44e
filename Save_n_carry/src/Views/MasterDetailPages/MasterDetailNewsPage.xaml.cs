/*
 * Shows a news page with the app name and an OEM logo; tapping the logo opens the side menu of the
 * current master-detail page. Some OEM ids change the layout: one shrinks the logo, two hide the
 * name labels. Size changes are copied into the shared ScreenSize values. Back asks whether to
 * close the app.
 */
using System;
using Plugin.BLE_ProductDefines;
using Save_n_carry.Models.ScreenSize;
using Save_n_carry.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Models.Project;

namespace Save_n_carry.Views.MasterDetailPages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailNewsPage : ContentPage
    {
        private double ScreenWidth;
        private double ScreenHeight;

        public MasterDetailNewsPage()
        {
            InitializeComponent();

            var gotoSide = new TapGestureRecognizer();
            // IsPresented set to true slides out the master-detail side menu held in
            // MDPage.currentMDPage.
            gotoSide.Tapped += (sender, e) => { MDPage.currentMDPage.IsPresented = true; };

            LabelAppName.Text = OEMModel.AppName;
            OEMLogo.GestureRecognizers.Add(gotoSide);

            switch (OEMModel.OEMApp)
            {
                case BLEProductDefines.en_oem_id.En_oem_abus_220584_2:
                    {
                        OEMLogo.Scale = 0.5;
                    }
                    break;

                case BLEProductDefines.en_oem_id.En_oem_oj0:
                case BLEProductDefines.en_oem_id.En_oem_oj4:
                    {
                        LabelAppName.IsVisible = false;
                        LabelBy.IsVisible = false;
                    }
                    break;

                case BLEProductDefines.en_oem_id.en_oem_undefined:
                case BLEProductDefines.en_oem_id.En_oem_ojr:
                default:
                    break;
            }

            // Width and Height are known only after layout, so the size is copied into the static
            // ScreenSize when it changes rather than in the constructor.
            SizeChanged += (s, e) => {
                ScreenWidth = Width;
                ScreenHeight = Height;
                ScreenSize.WidthInDPI = ScreenWidth;
                ScreenSize.HeightInDPI = ScreenHeight;
            };
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            ShowCloseDialogAndDisconnect();

            // Returning true marks the back press as handled, so the page is not popped and the
            // dialog decides instead.
            return true;            
        }

        void ShowCloseDialogAndDisconnect()
        {           
            ShowCloseDialog(); 
        }

        async void ShowCloseDialog()
        {
            // The method is async void, so the back handler returns before the user answers. The
            // app closes only if the user picks the accept ("close") button.
            if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppLanguages.AppResources.Notifications.Localization.Close_App_Headline, AppLanguages.AppResources.Notifications.Localization.Close_App_Descr, AppLanguages.AppResources.Notifications.Localization.close, AppLanguages.AppResources.Notifications.Localization.Transceive_Error_Abort))
            {
                ICloseApplication closer = DependencyService.Get<ICloseApplication>();
                // If no ICloseApplication is registered, the null-conditional call does nothing
                // and the app stays open.
                closer?.closeApplication();
            }
        }
    }
}
