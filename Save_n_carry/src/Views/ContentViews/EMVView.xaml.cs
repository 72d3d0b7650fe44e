/*
 * A Xamarin.Forms content view, with its XAML compiled at build time, that takes an EMVModel
 * through a one-way bindable property so a containing page can pass the model in.
 */
namespace Save_n_carry.Views.ContentViews {
    using System.Diagnostics;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using Save_n_carry;
    using Save_n_carry.Views;
    using Save_n_carry.Models;
    using Save_n_carry.Models.CommandParameter;
    using Switch = Xamarin.Forms.Switch;


    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class EMVView : global::Xamarin.Forms.ContentView {

        public EMVModel CustomBinding
        {
            get
            {
                return (EMVModel)GetValue(CustomBindingProperty);
            }
            set
            {
                SetValue(CustomBindingProperty, value);
                // Raises change notice for the CLR property after the stored value changes, so
                // XAML bound to CustomBinding refreshes.
                OnPropertyChanged(nameof(CustomBinding));
            }
        }

        /// <summary>
        /// Starts as null until a binding or setter supplies a model.
        /// </summary>
        public static readonly BindableProperty CustomBindingProperty =
         BindableProperty.Create("CustomBinding", typeof(EMVModel), typeof(EMVView), default(EMVModel), BindingMode.OneWay);
        public EMVView() {
            InitializeComponent();
        }
    }
}
