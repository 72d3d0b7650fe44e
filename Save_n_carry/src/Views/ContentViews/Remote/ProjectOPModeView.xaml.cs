/*
 * Xamarin.Forms view that receives a climate project operating-mode object through a bindable
 * property and writes its checkbox and switch states back into that object.
 */
using Save_n_carry.Models.ClimateHelper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews.Remote
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectOPModeView : ContentView
    {
        /// <summary>
        /// Defaults to null, so both handlers below need a bound value before either control raises
        /// an event.
        /// </summary>
        public static readonly BindableProperty ViewDefinitionsProperty = BindableProperty.Create("ViewDefinitions", typeof(ClimateProjectOPModeClass), typeof(ProjectOPModeView), null, BindingMode.OneWay);
        public ClimateProjectOPModeClass ViewDefinitions
        {
            get { return (ClimateProjectOPModeClass)GetValue(ViewDefinitionsProperty); }
            set
            {

                SetValue(ViewDefinitionsProperty, value);
                OnPropertyChanged(nameof(ViewDefinitions));
            }
        }

        public ProjectOPModeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The binding is one-way, so the checkbox state reaches IsRandomActive only through this
        /// handler.
        /// </summary>
        private void CustomCheckbox_CheckedChanged(object sender, bool e)
        {
            ViewDefinitions.IsRandomActive = e;
        }

        /// <summary>
        /// Same pattern for the switch, which updates IsSWTActive.
        /// </summary>
        private void Switch_Toggled(object sender, ToggledEventArgs e)
        {
            ViewDefinitions.IsSWTActive = e.Value;
        }
    }
}
