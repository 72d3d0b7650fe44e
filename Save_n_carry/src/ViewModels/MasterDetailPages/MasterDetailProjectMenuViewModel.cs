using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Save_n_carry.Interfaces;
using Save_n_carry.Models;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Views;
using Save_n_carry.Views.MasterDetailPages;
using Xamarin.Forms;
using static Save_n_carry.Models.Helper.CustomListClass;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    /// <summary>
    /// The project menu (ProjectMenuPage and the menu's project rows): new, open, read, delete, share and PDF.
    /// </summary>
    public class MasterDetailProjectMenuViewModel
    {
        public string AppName { get; } = OEMModel.AppName;
        public string ProjectHeadline { get; } = AppLanguages.AppResources.Notifications.Localization.Projekt_Headline;
        public string ProjectNewLabel { get; } = AppLanguages.AppResources.Localization.Button_New;
        public string ProjectOpenLabel { get; } = AppLanguages.AppResources.Localization.Button_Open;
        public string ProjectReadLabel { get; } = AppLanguages.AppResources.Localization.Read;
        public string ProjectDeleteLabel { get; } = AppLanguages.AppResources.Localization.deleteText;
        public string ProjectShareLabel { get; } = AppLanguages.AppResources.Localization.Button_Share;
        public string ProjectPDFLabel { get; } = AppLanguages.AppResources.Localization.Create_PDF_Label;
        public string ByOEMPartnerLabel { get; } = string.Empty;

        public ICommand ItemTapped { get; }

        /// <summary>
        /// A zero size makes the settings area of the button bar take no space.
        /// </summary>
        public ButtonBarClass ButtonBar { get; } = new ButtonBarClass() { GridSettingsSize = new GridLength(0) };

        public MasterDetailProjectMenuViewModel()
        {
            ItemTapped = new Command(ItemWasTapped);
            // MDPage.currentMDPage must be set before Home is tapped. It is read at tap time, not
            // here.
            ButtonBar.HomeTapped = new Command(() => MDPage.currentMDPage.StartseiteClicked());
        }

        /// <summary>
        /// The parameter must be a boxed ProjectMenuItems. Another type throws on the cast, and
        /// null throws on unboxing. Being async void, any exception is not returned to the caller.
        /// </summary>
        async void ItemWasTapped(object obj)
        {
            switch ((ProjectMenuItems)obj)
            {
                case ProjectMenuItems.New:
                    {
                        List<CustomDisplayActionList> ClocksToChooseFrom = Clocks.AvailableClocks
                            .Select(x => new CustomDisplayActionList { DisplayText = x.ClockName }).ToList();
                        Item Clock = await Models.DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(ProjectNewLabel, ClocksToChooseFrom);
                        // FirstOrDefault takes the first clock with that name. A choice matching
                        // no clock ends without a project.
                        Plugin.Clocks.IClockSettings Settings = Clocks.AvailableClocks.FirstOrDefault(x => x.ClockName == Clock.ItemText);
                        if (Settings == null)
                            return;

                        UserProject Project = new UserProject(Settings.ClockName, (int)Settings.clockFunctions.ClockFunctionType);
                        // The third argument is true for new and read projects and false for one
                        // loaded from file.
                        MDPage.currentMDPage.ShowPage(new MDPageMenuItem(MDPage.GetPageEnum(Project), Project.ProjectName, ProjectHeadline), Project, true);
                        break;
                    }
                case ProjectMenuItems.Open:
                    {
                        string ProjectName = await ChooseProject(ProjectOpenLabel, AppLanguages.AppResources.Notifications.Localization.Öffnen_KeineProjekteVorhanden);
                        if (ProjectName == null)
                            return;

                        // The file is the project name plus Defines.cldxEndung in the internal
                        // project folder. Share and PDF build the same path.
                        UserProject Project = SaveNLoad.LoadProject(Path.Combine(StaticPaths.InternalProject_Path, ProjectName + Defines.cldxEndung));
                        if (Project != null)
                            MDPage.currentMDPage.ShowPage(new MDPageMenuItem(MDPage.GetPageEnum(Project), Project.ProjectName, ProjectHeadline), Project, false);
                        break;
                    }
                case ProjectMenuItems.Read:
                    {
                        // The user picks the transfer technology first: a clock read over NFC tells by its password which
                        // clock it is.
                        Item Technology = await UserChoiceActions<object>.WaitForUserChooseTransfertechnology(ProjectReadLabel);
                        // A cancelled choice, or one carrying no object, ends the read.
                        if (Technology?.ObjectOfItem == null)
                            return;
                        // ObjectOfItem is boxed, so it is converted to int and compared with the
                        // enum's value.
                        if (Convert.ToInt32(Technology.ObjectOfItem) == (int)Plugin.Clocks.TransferTechnology.en_Transfertechnology.NFC)
                        {
                            UserProject ReadProject = await new Models.NFC.NFCTransActionClass().ReadNFCAsync();
                            if (ReadProject != null)
                                MDPage.currentMDPage.ShowPage(new MDPageMenuItem(MDPage.GetPageEnum(ReadProject), ReadProject.ProjectName, ProjectHeadline), ReadProject, true);
                            // The NFC branch returns here, so the Bluetooth scan below runs only
                            // for other technologies.
                            return;
                        }

                        // A new project of the clock the user picks from the scan, read from it once it is named.
                        Models.BluetoothLE.BLEDeviceStruct Device = await Models.DisplayActionModel.DisplayActionModel.CreateBLEScanPage(default);
                        if (Device == null)
                            return;
                        (string ClockName, Plugin.Clocks.ClockFunctions.en_ClockfunctionType ClockType) = Models.BluetoothLE.HelperClass<string>.ConvertBLEDeviceStructToClock(Device);
                        // A null name ends the read without creating a project.
                        if (ClockName == null)
                            return;

                        UserProject Project = new UserProject(ClockName, (int)ClockType);
                        // The scanned device is handed on so the page can read from that clock.
                        MDPage.currentMDPage.ShowPage(new MDPageMenuItem(MDPage.GetPageEnum(Project), Project.ProjectName, ProjectHeadline), Project, true, Device);
                        break;
                    }
                case ProjectMenuItems.Delete:
                    {
                        string ProjectName = await ChooseProject(ProjectDeleteLabel, AppLanguages.AppResources.Notifications.Localization.Löschen_KeineProjekteVorhanden);
                        if (ProjectName == null)
                            return;

                        // Deletion happens only when the user confirms with the delete button.
                        if (await Application.Current.MainPage.DisplayAlert(ProjectDeleteLabel, ProjectName, AppLanguages.AppResources.Localization.deleteText, AppLanguages.AppResources.Localization.PopUp_Cancel))
                            SaveNLoad.DeleteProject(ProjectName);
                        break;
                    }
                case ProjectMenuItems.Share:
                    {
                        string ProjectName = await ChooseProject(ProjectShareLabel, AppLanguages.AppResources.Notifications.Localization.Öffnen_KeineProjekteVorhanden);
                        if (ProjectName == null)
                            return;

                        // The phone's file provider gives the URI under which the app the user picks may read the file.
                        object ProjectUri = DependencyService.Get<IFileProvider>().GetUriWithFileProvider(OEMModel.AndroidFileProvider, Path.Combine(StaticPaths.InternalProject_Path, ProjectName + Defines.cldxEndung), "Projects");
                        // Device here is Xamarin.Forms.Device; the scanned device in the read case
                        // exists only in that block. The provider's result must form an absolute
                        // URI, or System.Uri throws.
                        Device.OpenUri(new System.Uri(ProjectUri.ToString()));
                        break;
                    }
                case ProjectMenuItems.PDF:
                    {
                        string ProjectName = await ChooseProject(ProjectPDFLabel, AppLanguages.AppResources.Notifications.Localization.Öffnen_KeineProjekteVorhanden);
                        if (ProjectName == null)
                            return;

                        // Off Android the report is drawn and written here (on Android the PDF plug-in draws it).
                        UserProject Project = SaveNLoad.LoadProject(Path.Combine(StaticPaths.InternalProject_Path, ProjectName + Defines.cldxEndung));
                        string PDFPath = Path.Combine(StaticPaths.InternalPDF_Path, ProjectName + ".pdf");
                        new Models.PDFModel.PDFModel().CreateSfPDF(Project, PDFPath);
                        // The path is shown only if the file was written, so a failed write shows
                        // no message.
                        if (File.Exists(PDFPath))
                            await Application.Current.MainPage.DisplayAlert(ProjectPDFLabel, PDFPath, "Ok");
                        break;
                    }
            }
        }

        /// <summary>
        /// Lets the user pick one of the saved projects; null when there is none or the user cancels.
        /// </summary>
        async System.Threading.Tasks.Task<string> ChooseProject(string Headline, string NoProjectsText)
        {
            List<CustomDisplayActionList> Projects = SaveNLoad.GetAllProjectsForUserChoice();
            // With no saved projects, the user sees the given text and the caller gets null.
            if (Projects.Count == 0)
            {
                await Application.Current.MainPage.DisplayAlert(Headline, NoProjectsText, "Ok");
                return null;
            }
            Item Choosen = await Models.DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(Headline, Projects);
            return Choosen.ItemText;
        }
    }
}
