/*
 * Code-behind for a content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Models.Behaviors;

namespace Save_n_carry.Views.MasterDetailPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PinEntryPage : ContentView
	{
		public PinEntryPage ()
		{
			// Builds the controls from the XAML; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
