// Written for this repo, stand-in for the generated part of the missing MasterDetailProjectRCDetail.xaml:
// the named elements that the code-built InitializeComponent() (.Layout) creates, and the page of the row template (.SwitchTimeRow).
using Xamarin.Forms;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class MasterDetailProjectRCDetail
    {
        private MasterDetailProjectRCDetail ProjectPage;
        private Image Auto_Image;
        private Image Manual_Image;
        private Image Holiday_Image;
        private ListView SchaltzeitenEinträge;
        private TimePicker SWTTimePicker;

        private sealed partial class SwitchTimeRowTemplate
        {
            /// <summary>
            /// The page whose tap handlers and resources the rows use.
            /// </summary>
            internal MasterDetailProjectRCDetail root;
        }
    }
}
