using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Plugin.Clocks;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.Project;
using Save_n_carry.ViewModels.MasterDetailPages;
using Xamarin.Forms;
using static Save_n_carry.Models.Helper.CustomListClass;

namespace Save_n_carry.Views.MasterDetailPages
{
    /// <summary>
    /// The app's root page: the menu (MDPageMaster) beside the page it opens. Project pages are pushed on the
    /// app's navigation stack, the other menu targets replace the detail page.
    /// </summary>
    public class MDPage : MasterDetailPage
    {
        /// <summary>
        /// These are set by the constructor, so they always point to the most recently created
        /// MDPage.
        /// </summary>
        public static MDPage currentMDPage { get; private set; }
        public static MDPageMaster staticMasterPage { get; private set; }

        /// <summary>
        /// Raised when open connections of project pages must close (cancel of a connection, app going to sleep).
        /// </summary>
        public static event EventHandler CloseBLEConnectionChanged;
        public static event EventHandler CloseBLEConnectionForSleepChanged;

        public enum en_Navigations
        {
            HOMEPAGE,
            PROJECTMENU,
            BT_REMOTE
        }

        public bool IsAppInSleep { get; private set; }

        /// <summary>
        /// Culture names of the app languages, in the order of AppSprachen's lists.
        /// </summary>
        static readonly Dictionary<string, string> AppLanguageCultures = new Dictionary<string, string>
        {
            { AppSprachen.CZ, "cs-CZ" }, { AppSprachen.DK, "da-DK" }, { AppSprachen.DE, "de-DE" }, { AppSprachen.GB, "en-GB" },
            { AppSprachen.ES, "es-ES" }, { AppSprachen.FR, "fr-FR" }, { AppSprachen.GR, "el-GR" }, { AppSprachen.IT, "it-IT" },
            { AppSprachen.NL, "nl-NL" }, { AppSprachen.NO, "nb-NO" }, { AppSprachen.SE, "sv-SE" }
        };

        public MDPage()
        {
            MDPageMaster master = new MDPageMaster();
            Master = master;
            staticMasterPage = master;
            currentMDPage = this;

            OnTapped(master.StartseiteLayout, StartseiteClicked);
            OnTapped(master.ProjektLayout, () => ShowStaticNavigationPage(en_Navigations.PROJECTMENU));
            OnTapped(master.ProjektNeuLayout, () => ProjectMenuItemTapped(ProjectMenuItems.New));
            OnTapped(master.ProjektOffnenLayout, () => ProjectMenuItemTapped(ProjectMenuItems.Open));
            OnTapped(master.ProjektLesenLayout, () => ProjectMenuItemTapped(ProjectMenuItems.Read));
            OnTapped(master.ProjektLoeschenLayout, () => ProjectMenuItemTapped(ProjectMenuItems.Delete));
            OnTapped(master.ProjektTeilenLayout, () => ProjectMenuItemTapped(ProjectMenuItems.Share));
            OnTapped(master.PDFLayout, () => ProjectMenuItemTapped(ProjectMenuItems.PDF));
            OnTapped(master.BTRemoteLayout, BT_Remote_Clicked);
            OnTapped(master.HilfeLayout, () => ShowMenuPage(MDPageMenuItem.PageEnum.HelpPage, master.HilfeLabel.Text));
            OnTapped(master.ImpressumLayout, () => ShowMenuPage(MDPageMenuItem.PageEnum.ImpressumPage, master.ImpressumLabel.Text));
            OnTapped(master.DatenschutzLayout, () => ShowMenuPage(MDPageMenuItem.PageEnum.DataProtectionPage, master.DatenschutzLabel.Text));
            OnTapped(master.EinstellungenLayout, ChooseAppLanguage);
            // The sender is cast to bool, so this event must be raised with a boxed bool as
            // sender, or the cast throws.
            MDPageMaster.DebugWindowToggleEvent += (sender, e) => DebugHelper.ToggleDebugWindow((bool)sender);

            // Detail is set last, after Master and all tap handlers exist. A master-detail page
            // needs both before it is shown.
            ShowStaticNavigationPage(en_Navigations.HOMEPAGE);
        }

        static void OnTapped(View row, Action action)
        {
            // Each menu row gets one more recognizer per call, so a row wired twice would run its
            // action twice.
            row.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(action) });
        }

        public void ShowStaticNavigationPage(en_Navigations navigation)
        {
            switch (navigation)
            {
                case en_Navigations.HOMEPAGE:
                    Detail = new MasterHomePage();
                    break;
                case en_Navigations.PROJECTMENU:
                    Detail = new ProjectMenuPage();
                    break;
                case en_Navigations.BT_REMOTE:
                    Detail = new BT_RemotePage();
                    break;
            }
            IsPresented = false;
        }

        public void StartseiteClicked()
        {
            ShowStaticNavigationPage(en_Navigations.HOMEPAGE);
        }

        public void BT_Remote_Clicked()
        {
            ShowStaticNavigationPage(en_Navigations.BT_REMOTE);
        }

        void ShowMenuPage(MDPageMenuItem.PageEnum page, string title)
        {
            ShowPage(new MDPageMenuItem((int)page, title, null), null, false);
        }

        void ProjectMenuItemTapped(ProjectMenuItems item)
        {
            IsPresented = false;
            // A new view model is created for every tap, so no menu state carries over between
            // taps.
            new MasterDetailProjectMenuViewModel().ItemTapped.Execute(item);
        }

        /// <summary>
        /// The page that shows a project: the climate page for thermostats and hygrostats, the shutter page
        /// for projects with the shutter UI, else the standard page.
        /// </summary>
        public static int GetPageEnum(UserProject project)
        {
            // Climate types are checked first, so a thermostat or hygrostat project gets the
            // climate page even if its UI type is shutter.
            switch (project.ClockSettings.clockFunctions.ClockFunctionType)
            {
                case ClockFunctions.en_ClockfunctionType.CLIMATE_TS:
                case ClockFunctions.en_ClockfunctionType.CLIMATE_HS:
                    return (int)MDPageMenuItem.PageEnum.ClimatePorjectPage;
            }
            if (new ViewModelHelperClass { Project = project }.ProjectUI == ProjectUITyp.en_Shutter)
                return (int)MDPageMenuItem.PageEnum.ShutterProjectPage;
            return (int)MDPageMenuItem.PageEnum.StandardProjectPage;
        }

        /// <summary>
        /// Opens the item's page. A project page gets the project, and asks for a new name first when
        /// ShowChangeNameDialogAtStart is set; given a device, the page reads the project from it.
        /// </summary>
        public async void ShowPage(MDPageMenuItem item, UserProject project, bool ShowChangeNameDialogAtStart, BLEDeviceStruct DeviceToRead = null)
        {
            IsPresented = false;
            // Without a project, the detail page is replaced, and item.TargetType needs a
            // parameterless constructor or Activator throws.
            if (project == null)
            {
                Detail = (Page)Activator.CreateInstance(item.TargetType);
                return;
            }

            ViewModelHelperClass ViewModelHelper = new ViewModelHelperClass
            {
                Project = project,
                ShowChangeNameDialogAtStart = ShowChangeNameDialogAtStart,
                BLEDeviceToConnectTo = DeviceToRead,
                ReadDevieAtStart = DeviceToRead != null
            };
            Page ProjectPage;
            switch ((MDPageMenuItem.PageEnum)item.Id)
            {
                case MDPageMenuItem.PageEnum.ClimatePorjectPage:
                    // Only CLIMATE_HS gives humidity mode; CLIMATE_TS and anything else give
                    // temperature.
                    ClimateModesClass.ClimateModes Mode = project.ClockSettings.clockFunctions.ClockFunctionType == ClockFunctions.en_ClockfunctionType.CLIMATE_HS
                        ? ClimateModesClass.ClimateModes.en_Humidity : ClimateModesClass.ClimateModes.en_Temperatur;
                    ProjectPage = new MasterDetailClimateProjectView(ViewModelHelper, Mode);
                    break;
                default:
                    // TargetType here must have a constructor that takes a ViewModelHelperClass.
                    ProjectPage = (Page)Activator.CreateInstance(item.TargetType, ViewModelHelper);
                    break;
            }
            NavigationPage.SetHasNavigationBar(ProjectPage, false);
            // The project page is pushed on the main page's stack, above the whole menu page, not
            // into Detail. Because the method is async void, callers return before the push ends
            // and cannot catch its exceptions.
            await Application.Current.MainPage.Navigation.PushAsync(ProjectPage);
        }

        /// <summary>
        /// Menu "settings": the app language. The chosen language is applied and kept for the next start.
        /// </summary>
        async void ChooseAppLanguage()
        {
            IsPresented = false;
            List<CustomDisplayActionList> Languages = new List<CustomDisplayActionList>();
            foreach (string Language in AppSprachen.AppSprachenHM)
                Languages.Add(new CustomDisplayActionList { DisplayText = Language });

            Item Choosen = await Models.DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(staticMasterPage.EinstellungenLabel.Text, Languages);
            // A null ItemText, or a text that is not a key of AppLanguageCultures, leaves the
            // language unchanged.
            if (Choosen.ItemText != null && AppLanguageCultures.TryGetValue(Choosen.ItemText, out string CultureName))
                App.SetLanguage(new CultureInfo(CultureName));
        }

        public void SetIsAppInSleep(bool isAppInSleep)
        {
            IsAppInSleep = isAppInSleep;
        }

        public void CreateDisconnect()
        {
            // With no subscribers this does nothing. A static event keeps its subscribers
            // referenced until they unsubscribe.
            CloseBLEConnectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void CreateSleepDisconnect()
        {
            CloseBLEConnectionForSleepChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// After a resume the remote page connects again to its remembered device.
        /// </summary>
        public void CreateBTRemoteResumeConnection()
        {
            // Only while the remote page is showing: a new BT_RemotePage replaces it. On any other
            // page, resume does nothing here.
            if (Detail is BT_RemotePage)
                BT_Remote_Clicked();
        }
    }
}
