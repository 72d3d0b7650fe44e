// Written for this repo (the enum was missing): the device filters of the remote's device list
// (FilterButtonModel; FilterButtonView.xaml passes them as command parameter).
namespace Save_n_carry.Views.ContentViews.Remote
{
    public enum DeviceFilters
    {
        NoFilter,
        FilterForSC,
        FilterForSC_Week,
        FilterForSC_Astro,
        FilterForSC_Year,
        FilterForRC,
        FilterForHybrid,
        FilterForHybrid_SC,
        FilterForHybrid_SC_Week,
        FilterForHybrid_SC_Astro,
        FilterForHybrid_RC,
        FilterForHybrid_TS,
        FilterForHybrid_HR
    }
}
