/*
 * A Xamarin.Forms content view whose layout comes from its XAML markup, which the attribute
 * compiles at build time.
 */
namespace Save_n_carry.Views.ContentViews {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CycleView3 : global::Xamarin.Forms.ContentView {
        
        public CycleView3() {
            // Builds the elements declared in the XAML; without this call the view would show no
            // content.
            this.InitializeComponent();
        }
    }
}
