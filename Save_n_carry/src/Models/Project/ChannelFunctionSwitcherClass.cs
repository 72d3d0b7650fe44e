/*
 * Sets a clock project's active switching functions and switching types from one flagged channel,
 * and opens a stored project by name. The static class finds, for the flagged channel, the
 * function-type set whose function equals that channel's current function. It then assigns that
 * set's two lists onto the clock functions, but only for the clock models the type checker
 * accepts. The import class finds a stored file by exact name or by substring, loads it, and cuts
 * switching times beyond the clock's maximum. It then shows the project page, reports the cut
 * entries and deletes the import file, or lists the folder in an alert when nothing matches.
 */
using System;
using System.Collections.Generic;
using Plugin.Clocks;
using static Plugin.Clocks.ClockFunctions;
using System.Linq;



namespace Save_n_carry.Models.Project
{
    public static class ChannelFunctionSwitcherClass
    {

        /// <summary>
        /// If no channel is flagged or no set matches, the two lists of a default-constructed set
        /// are assigned as they are.
        /// </summary>
        public static void ChangeChannelFunctionAndType(UserProject project, bool[] ChannelToChange)
        {
            ChannelFunctionTypes newTypes = SelectCorrectChannelDataAndDoAction(project, ChannelToChange); //Auswahl der für den Kanal richtigen Funktionstypen und Funktionstypen ändern
          
            SetNewChannelFunctions(project, newTypes.Schaltfunktionen);
            SetNewChannelType(project, newTypes.Schalttypen);

        }



        private static ChannelFunctionTypes SelectCorrectChannelDataAndDoAction(UserProject project, bool[] ChannelToChange)
        {
            ChannelFunctionTypes newTypes = new ChannelFunctionTypes();
            // A later flagged channel with a match overrides earlier ones. For flags {true, false,
            // true}, channel 2's match wins, and channel 0's result stays only if channel 2 has no
            // match.
            for (int i = 0; i < ChannelToChange.Length; i++)
            {
                if(ChannelToChange[i] == true)
                {
                    // ElementAt throws if the flag array is longer than the channel function list,
                    // so both must have matching lengths.
                    ClockChannelFunctions data = project.ClockSettings.clockFunctions.ChannelFunctions.ElementAt(i);
                    Available_Functions currentFunction = data.CurrentFunction;
                    foreach (ChannelFunctionTypes types in data.AvailableFunctionTypes)
                    {
                        if (types.AvailableFunction == currentFunction)
                        {
                            newTypes = types;
                            // Stops at the first matching set, so later sets with the same
                            // function are ignored.
                            break;
                        }
                    }
                }

            }

            return newTypes;
        }


        private static void SetNewChannelFunctions(UserProject project, List<en_Available_Schaltfunktionen> Functions)
        {
            project.ClockSettings.clockFunctions.Schaltfunktionen = Functions;

        }

        private static void SetNewChannelType(UserProject project, List<en_Available_Schalttypen> Type)
        {
            project.ClockSettings.clockFunctions.Schalttypen = Type;
        }

        /// <summary>
        /// Channel must lie in [0, Channels), or the indexing below throws.
        /// </summary>
        public static void CheckAndSetCurrentChannelFunction(this UserProject project, int Channel = 0)
        {
            if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) || ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
            {
                 bool[] newChannelsBool = new bool[project.ClockSettings.Channels];
                 newChannelsBool = Enumerable.Repeat<bool>(false, newChannelsBool.Count()).ToArray();
                 // Exactly one channel is flagged, so the selection above uses only this channel.
                 newChannelsBool[Channel] = true;
                 ChangeChannelFunctionAndType(project, newChannelsBool);
            }
        }

        /// <summary>
        /// Accepts the same clock models that CheckAndSetCurrentChannelFunction acts on.
        /// </summary>
        public static bool CheckIfChannelFunctionAvailable(this UserProject project)
        {
            if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) || ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
    }


    public class CheckImportedProjectAndOpen
    {
        public void CheckAndOpen(string ProjectToLoad)
        {
            UserProject x = null;




                List<string> files = SaveNLoad.GetAllProjects().ToList();
                // Prefers a stored file whose name equals the name; otherwise takes the first
                // stored path containing the name as a substring.
                string temp = files.FirstOrDefault(file => System.IO.Path.GetFileName(file) == ProjectToLoad || System.IO.Path.GetFileNameWithoutExtension(file) == ProjectToLoad)
                    ?? files.FirstOrDefault(file => file.Contains(ProjectToLoad)); //sucht nach Projekt welches das Clock Produkt enthält


                if (temp != null)
                {
                    x = SaveNLoad.LoadProject(temp);
                    // What the clock cannot hold stays out of the project and is listed on the blocked-import page.
                    List<SchaltzeitStructClass> blocked = x.UserSWTList.Skip(x.ClockSettings.MaxSWTs).ToList();
                    // Removal matches entries by the list's equality test.
                    x.UserSWTList.RemoveAll(blocked.Contains);
                    Views.MasterDetailPages.MDPageMenuItem MDPageItem = new Views.MasterDetailPages.MDPageMenuItem(Views.MasterDetailPages.MDPage.GetPageEnum(x), x.ProjectName, AppLanguages.AppResources.Notifications.Localization.Projekt_Headline);
                    Views.MasterDetailPages.MDPage.currentMDPage.ShowPage(MDPageItem, x, true);
                    if (blocked.Count > 0)
                        _ = DisplayActionModel.DisplayActionModel.CreateBlockedImportListPageAsync(x.ProjectName, blocked);

                if (Plugin.FileSystem.CrossFileSystem.IsSupported)
                {
                    // The import file is deleted only after a match and only where the file system
                    // plugin is supported.
                    Plugin.FileSystem.CrossFileSystem.Current.deleteProject(Plugin.FileSystem.CrossFileSystem.Current.getPath("/Projects/", OEMModel.AppName) + OEMModel.ImportFileName);
                }


            }
                else
                {
                    string ProjectFolderItems = string.Empty;
                    // Builds a newline-separated list of the stored file names to show beside the
                    // requested name.
                    files.ForEach(file =>
                    {
                        ProjectFolderItems += System.IO.Path.GetFileName(file) + "\n";
                    });
                    ShowImportErrorMessage("Import Error", "Das Projekt konnte nicht importiert werden\nImportiert: " + ProjectToLoad + "\n" + ProjectFolderItems);

                }
            


        }


        /// <summary>
        /// The method is async void, so callers continue without waiting for the alert to close.
        /// </summary>
        private async void ShowImportErrorMessage(string Headline, string Description)
        {
            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Headline, Description, "OK");
        }
    }
    
}
