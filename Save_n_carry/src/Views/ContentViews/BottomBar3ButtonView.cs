/*
 * Code-behind for a Xamarin.Forms content view whose XAML is compiled at build time.
 */
namespace Save_n_carry.Views.ContentViews {
    using Xamarin.Forms;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class BottomBar3ButtonView : global::Xamarin.Forms.ContentView {
        
        public BottomBar3ButtonView() {
            // Builds the child elements declared in this view's XAML; without it the view stays
            // empty.
            this.InitializeComponent();
        }
    }
}
