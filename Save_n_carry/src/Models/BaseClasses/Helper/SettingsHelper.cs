/*
 * Static helpers that open choice pop-ups or pages for astro and external-input settings and
 * return the text to display afterwards. Each astro helper reads the current value from the
 * Astro_Props passed in and shows a choice list. It writes the chosen value back into that same
 * object only on a confirmed choice, and otherwise returns text for the unchanged value. Which
 * values can be edited depends on iPosMethod: longitude and latitude for GPS or USER, and the time
 * zone for USER only.
 */
using AppLanguages;
using Save_n_carry.Models.BaseClasses.Properties;
using static Save_n_carry.Models.Helper.CustomListClass;
using Save_n_carry.Models.Project;
using Save_n_carry.Views;
using Save_n_carry.Views.MasterDetailPages;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Save_n_carry.Models.Astro;

namespace Save_n_carry.Models.BaseClasses.Helper
{
    public static class SettingsHelper
    {
        public static async Task<string> OpenPosMethodPage(Astro_Props Astro_Props)
        {
            // This text is kept so that a cancelled choice, signalled by a null result, returns
            // the display text of the unchanged method.
            string BackupString = OptionsToUIConverter.DecodeEnumPosMethodToString(Astro_Props.iPosMethod);
            var Choice = await UserChoiceActions<Plugin.Clocks.ClockPosMethods.en_PosMethods>.WaitForItemChoose(AppLanguages.AppResources.Options.Localization.Options_TextPosMethod,
                                                                                        Astro_Props.AvailablePosMethods,
                                                                                        x => (OptionsToUIConverter.DecodeEnumPosMethodToString(x)),
                                                                                        OptionsToUIConverter.DecodeEnumPosMethodToString(Astro_Props.iPosMethod));

            if (Choice == null)
                return (BackupString);

            // ObjectOfItem is cast back to the enum, and the stored method changes only after a
            // non-null choice.
            Astro_Props.iPosMethod = (Plugin.Clocks.ClockPosMethods.en_PosMethods)Choice.ObjectOfItem;
            return (OptionsToUIConverter.DecodeEnumPosMethodToString(Astro_Props.iPosMethod));
        }


        public static async Task<string> OpenLongitudePage(Astro_Props Astro_Props)
        {
            string _LongitudeString = $"{Astro_Props.iLongitude}°";
            string BackupString = $"{Astro_Props.iLongitude}°";
            // Only GPS and USER allow editing the longitude. ON_TIME_ZONE and any other method
            // return the current value without opening a pop-up.
            if ((Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.GPS) ||
               (Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.USER))
            {
                var LaengeResult = await UserChoiceActions<CustomDisplayActionList>.AwaitForUserChoice(AppLanguages.AppResources.Options.Localization.Options_TextLaenge, PLZKoordinatenDatenbank.LaengeAuswahlList,
                                                                                                            new CustomDisplayActionList() { IntEnum = Astro_Props.iLongitude });
                if (LaengeResult == null)
                    return (BackupString);

                // Any result other than SAVE_CLICKED discards the choice and leaves iLongitude as
                // it was.
                if (LaengeResult.en_PopUpResult != Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                    return (BackupString);

                // This unboxes ObjectOfItem as an int, so the chosen list item must carry a boxed
                // int, or the cast throws InvalidCastException.
                Astro_Props.iLongitude = (int)LaengeResult.ObjectOfItem;
                _LongitudeString = $"{Astro_Props.iLongitude}°";
            }
            else if (Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.ON_TIME_ZONE)
            {
                _LongitudeString = $"{Astro_Props.iLongitude}°";
            }
            return (_LongitudeString);
        }

        #region Breite
        public static async Task<string> OpenLatitudePage(Astro_Props Astro_Props)
        {
            // Unlike the other strings, this starting text has no degree sign, so for a method
            // other than GPS, USER or ON_TIME_ZONE the value is returned without one.
            string _LatitudeString = $"{Astro_Props.iLatitude}";
            string BackupString = $"{Astro_Props.iLatitude}°";
            if ((Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.GPS) ||
               (Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.USER))
            {
                var BreiteResult = await UserChoiceActions<CustomDisplayActionList>.AwaitForUserChoice(AppLanguages.AppResources.Options.Localization.Options_TextBreite, PLZKoordinatenDatenbank.BreiteAuswahlList,
                                                                                                            new CustomDisplayActionList() { IntEnum = Astro_Props.iLatitude });
                if (BreiteResult == null)
                    return (BackupString);

                // Cancel or any other non-save result returns the backup text and keeps iLatitude.
                if (BreiteResult.en_PopUpResult != Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                    return (BackupString);

                Astro_Props.iLatitude = (int)BreiteResult.ObjectOfItem;
                _LatitudeString = $"{Astro_Props.iLatitude}°";
            }
            else if (Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.ON_TIME_ZONE)
            {
                _LatitudeString = $"{Astro_Props.iLatitude}°";
            }
            return (_LatitudeString);
        }
        #endregion

        #region Zeitzone
        public static async Task<string> OpenTimezonePage(Astro_Props Astro_Props)
        {
            // iGMT is halved with integer division for display: 4 shows 2, 3 shows 1, and -3 shows
            // -1 because C# truncates toward zero.
            string _GMTTimeJetLagString = $"{Astro_Props.iGMT / 2}";
            string BackupString = $"{Astro_Props.iGMT / 2}°";
            // Positive hours get a plus sign and zero or negative hours do not, so iGMT 1 (1/2 =
            // 0) gives "0h" and -4 gives "-2h". This branch replaces the starting backup text in
            // every case.
            if (Astro_Props.iGMT / 2 > 0)
            {
                BackupString = $"+{Astro_Props.iGMT / 2}h";
            }
            else
            {
                BackupString = $"{Astro_Props.iGMT / 2}h";
            }
            // Only USER lets the time zone be edited, and unlike for longitude and latitude, GPS
            // does not open this pop-up.
            if (Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.USER)
            {
                var TimeCorrectResult = await UserChoiceActions<CustomDisplayActionList>.AwaitForUserChoice(AppLanguages.AppResources.Options.Localization.Options_TextGMT, PLZKoordinatenDatenbank.GMTAuswahlList,
                                                                                                          new CustomDisplayActionList() { IntEnum = Astro_Props.iGMT });
                if (TimeCorrectResult == null)
                    return (BackupString);

                if (TimeCorrectResult.en_PopUpResult != Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                    return (BackupString);

                // The unboxed int is stored as the raw, unhalved value, and only the display text
                // divides it by 2.
                Astro_Props.iGMT = System.Convert.ToInt32((int)TimeCorrectResult.ObjectOfItem);
                if (Astro_Props.iGMT / 2 > 0)
                {
                    _GMTTimeJetLagString = $"+{Astro_Props.iGMT / 2}h";
                }
                else
                {
                    _GMTTimeJetLagString = $"{Astro_Props.iGMT / 2}h";
                }
            }
            else if (Astro_Props.iPosMethod == Plugin.Clocks.ClockPosMethods.en_PosMethods.ON_TIME_ZONE)
            {
                // For ON_TIME_ZONE the text has an hour unit but no plus sign, so iGMT 2 gives
                // "1h" here but "+1h" after a USER edit.
                _GMTTimeJetLagString = $"{Astro_Props.iGMT / 2}h";
            }
            // For any other method the text is the bare halved number without a unit.
            return _GMTTimeJetLagString;

        }
        #endregion

        public static async Task OpenExtInputPage(List<ExtInputList> ExtInputs)
        {

            // The task completes once the page is pushed onto the main page's navigation stack,
            // not when the user leaves it.
            await Application.Current.MainPage.Navigation.PushAsync(new MasterDetailExternInputDetail(ExtInputs: ExtInputs));
        }
    }
}
