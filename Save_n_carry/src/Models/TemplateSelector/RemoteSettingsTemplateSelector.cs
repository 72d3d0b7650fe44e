/*
 * Chooses the row template for a remote-settings list item by switching on its ViewItem value.
 * Each recognized en_RemoteSettingsViews value maps to exactly one template property. Unmatched
 * values, and any item whose cast or property read fails, fall back to MyTextCellView, so this
 * selector never throws.
 */
using System;
using Xamarin.Forms;
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;

namespace Save_n_carry.Models.TemplateSelector
{
    public class RemoteSettingsTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MyTextCellView { get; set; }
        public DataTemplate MySwitchCellView { get; set; }
        public DataTemplate MyOperatingModeCell { get; set; }
        public DataTemplate MyRandomCell { get; set; }
        public DataTemplate MySecondaryTextCell { get; set; }
        public DataTemplate MyCycleSwitchCell { get; set; }
        public DataTemplate MyCycleEntryCell { get; set; }
        public DataTemplate MySecondardEntryCell { get; set; }

        public DataTemplate MyTwoValuesTextCell { get; set; }

        public DataTemplate MyBatteryCell { get; set; }

        public DataTemplate MySoftwareValuesTextCell { get; set; }

        public DataTemplate MyCenteredHeadline { get; set; }

        public DataTemplate Seperator { get; set; } 

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Preset so that the catch block below can return it untouched. The exception can only
            // occur before any template is assigned.
            DataTemplate template = MyTextCellView;

            try
            {
                // A bare RemoteSettings here would resolve to the
                // Save_n_carry.Models.RemoteSettings namespace before the using static import is
                // consulted. That is why the nested type is spelled out from the namespace. A null
                // item, or an item of another type, throws here or at ViewItem and ends in the
                // catch.
                RemoteSettings.RemoteSettingsClass.RemoteSettings RS = (RemoteSettings.RemoteSettingsClass.RemoteSettings)item;

                switch (RS.ViewItem)
                {
                    case en_RemoteSettingsViews.en_MySwitchCellView:
                        template = MySwitchCellView;
                        break;

                    case en_RemoteSettingsViews.en_MyOpertingModeCellView:
                        template = MyOperatingModeCell;
                        break;

                    case en_RemoteSettingsViews.en_MyRandomCellView:
                        template = MyRandomCell;
                        break;

                    case en_RemoteSettingsViews.en_MySecondaryTextCell:
                        template = MySecondaryTextCell;
                        break;

                    case en_RemoteSettingsViews.en_MySecondaryEntryCell:
                        template = MySecondardEntryCell;
                        break;

                    case en_RemoteSettingsViews.en_MyCycleSwitchCell:
                        template = MyCycleSwitchCell;
                        break;

                    case en_RemoteSettingsViews.en_MyCycleEntryCell:
                        template = MyCycleEntryCell;
                        break;

                    case en_RemoteSettingsViews.en_MyTwoValuesTextCell:
                        template = MyTwoValuesTextCell;
                        break;

                    case en_RemoteSettingsViews.en_BatteryCellView:
                        template = MyBatteryCell;
                        break;

                    case en_RemoteSettingsViews.en_MySoftwareValuesTextCell:
                        template = MySoftwareValuesTextCell;
                        break;

                    case en_RemoteSettingsViews.en_MyCenteredHeadline:
                        template = MyCenteredHeadline;
                        break;

                    case en_RemoteSettingsViews.en_Seperator:
                        template = Seperator;
                        break;

                    // Repeats the preset so that enum values without a case, including any added
                    // later, get the plain text cell.
                    default:
                        template = MyTextCellView;
                        break;
                }
            }
            catch (Exception)
            {

            }

            // Exceptions are swallowed without a record, so a wrong item type shows up only as a
            // text cell.
            return template;
        }
    }
}
