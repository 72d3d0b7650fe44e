/*
 * Gives the partial SWTListView content view a parameterless constructor, so it can be created
 * without arguments.
 */
using Plugin.NFCDataTransfer.Model;
using Plugin.NFCDataTransfer.ViewModel;
using Save_n_carry.ViewModels;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SWTListView : ContentView
	{
		/// <summary>
		/// The body is empty, so this constructor runs no statements of its own.
		/// </summary>
		public SWTListView ()
		{
			
		}
	}
}
