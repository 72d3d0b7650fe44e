/*
 * Nests inside SWTListView an item type whose only state is a settable viewed flag.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SWTListView : ContentView {
        public class item {
            /// <summary>
            /// Starts false for each new item until some code sets it.
            /// </summary>
            public bool viewed { get; set; } = false;
        }
    }
}
