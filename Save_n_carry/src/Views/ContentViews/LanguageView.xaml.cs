/*
 * Code-behind for a content view whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LanguageView : ContentView
	{
		public LanguageView ()
		{
			// Builds the controls from the XAML; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
