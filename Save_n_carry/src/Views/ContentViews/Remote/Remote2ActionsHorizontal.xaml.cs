/*
 * Hosts a horizontal two-button remote whose button handlers forward to the Remote2ActionsClass
 * held in the bindable ViewDefinitions property.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews.Remote
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Remote2ActionsHorizontal : ContentView
    {
        public Remote2ActionsClass ViewDefinitions
        {
            get { return (Remote2ActionsClass)GetValue(ViewDefinitionsProperty); }
            set
            {
                SetValue(ViewDefinitionsProperty, value);
                OnPropertyChanged(); // <-- this seems to be essential so the arrived object can be assigned to the binding
            }
        }

        /// <summary>
        /// The default is null and the binding is OneWay from the source, so a value must be bound
        /// or set before either button handler runs.
        /// </summary>
        public static readonly BindableProperty ViewDefinitionsProperty = BindableProperty.Create("ViewDefinitions", typeof(Remote2ActionsClass), typeof(Remote2ActionsHorizontal), null, BindingMode.OneWay);

        public Remote2ActionsHorizontal()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Both handlers pass null as the only argument, and the event sender and args are not
        /// forwarded.
        /// </summary>
        private void CustomRepeatButton_StepAndRepeat_SecondAction(object sender, EventArgs e)
        {
            ViewDefinitions.SecondButtonPressed(null);
        }

        private void CustomRepeatButton_StepAndRepeat_FirstAction(object sender, EventArgs e)
        {
            ViewDefinitions.FirstButtonPressed(null);
        }
    }
}
