/*
 * Hosts a Xamarin.Forms content view whose single bindable property, ViewDefinitions, carries a
 * BrokenDeviceUpdateModel from the binding context into the XAML layout. The property defaults to
 * null and binds one-way.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.BluetoothLE;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using Save_n_carry.ViewModels;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BrokenDeviceView : ContentView
    {
        /*************************************************************************************/
        /// <summary>
        /// Bindings of the View to content in the ViewModel referenced by this View's BindingContext.
        /// </summary>
        public static readonly BindableProperty ViewDefinitionsProperty =
            BindableProperty.Create(nameof(ViewDefinitions), typeof(BrokenDeviceUpdateModel),
                                                        typeof(BrokenDeviceView), default(BrokenDeviceUpdateModel), BindingMode.OneWay);
        /*************************************************************************************/

        public BrokenDeviceView()
        {
            // Builds the compiled XAML layout; named elements are usable only after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Bindings write through ViewDefinitionsProperty directly, so code placed in this setter
        /// runs only for direct assignments.
        /// </summary>
        public BrokenDeviceUpdateModel ViewDefinitions {
            get { return (BrokenDeviceUpdateModel)GetValue(ViewDefinitionsProperty); }
            set
            {
                SetValue(ViewDefinitionsProperty, value);
                // Raises PropertyChanged under the property's name after the new value is stored.
                OnPropertyChanged("ViewDefinitions");
            }
        }

    }
}
