/*
 * Code-behind for a Xamarin.Forms content view whose layout is compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WeeksDaysShortCuts : ContentView
	{
		public WeeksDaysShortCuts ()
		{
			// Builds the child elements declared in the view's XAML.
			InitializeComponent ();


		}
	}
}
