/*
 * Code-behind for a XAML content view; its constructor only loads the compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DisplaybeleuchtungView : ContentView
	{
		public DisplaybeleuchtungView ()
		{
			InitializeComponent ();
		}
	}
}
