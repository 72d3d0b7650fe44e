/*
 * Test page that binds its XAML to its own two GradientSliderProps properties, Slider1 and
 * Slider2, by making itself the BindingContext.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Models.CustomElements;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPage : ContentPage
    {
        public GradientSliderProps Slider1 { get; set; }= new GradientSliderProps (0x0, 0x1, 6650, 1.33f, 0x0, 1000, 1.0, -1.0, " Lux", 0);
        public GradientSliderProps Slider2 { get; set; }= new GradientSliderProps (0x0, 0x1, 13, 1.47f, 0x0, 10, 1.0, -1.0, " Lux", 0);

        public TestPage()
        {
            this.InitializeComponent();
            // Setting the page as its own context makes XAML bindings such as Slider1 resolve
            // against these properties.
            this.BindingContext = this;
        }
    }
}
