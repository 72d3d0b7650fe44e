/*
 * Creates a ContentView whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SWTListView : ContentView
	{
		public SWTListView ()
		{
			// Builds the XAML-defined content, which is not usable before this call.
			InitializeComponent ();
		}
	}
}
