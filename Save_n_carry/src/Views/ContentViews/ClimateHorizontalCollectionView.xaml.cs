/*
 * A horizontal collection view control that exposes a bindable ObservabelCollectionModel; when the
 * user selects an item, the control passes the first selected item to that model and scrolls the
 * item to the center.
 */
using Save_n_carry.ViewModels;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClimateHorizontalCollectionView : ContentView
    {
        public ClimateHorizontalCollectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered one-way with a null default, so CollectionBinding must be bound before any
        /// selection reaches the handler.
        /// </summary>
        public static readonly BindableProperty CollectionBindingProperty =
       BindableProperty.Create(nameof(CollectionBinding), typeof(ObservabelCollectionModel), typeof(ClimateHorizontalCollectionView), null, BindingMode.OneWay, null,null, null, null, null);
        public ObservabelCollectionModel CollectionBinding
        {
            get => (ObservabelCollectionModel)GetValue(CollectionBindingProperty);
            set
            {
                SetValue(CollectionBindingProperty, value);
                OnPropertyChanged(nameof(CollectionBinding));
            }
        }

        private void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This compares references, so it returns only when both selection lists are the same
            // object.
            if (e.CurrentSelection == e.PreviousSelection)
            {
                return;
            }
            // A cleared or empty selection stops here, before First() is called.
            if (e.CurrentSelection == null || e.CurrentSelection.Count == 0)
            {
                return;
            }
            // Only the first selected item is passed on, even when several are selected.
            object passElement = e.CurrentSelection.First();
            CollectionBinding.PassCollectionChangedToCollectionModel(passElement);
            MyCollectionView.ScrollTo(e.CurrentSelection.First(), position: ScrollToPosition.Center, animate: true);
            sender = null;
        }
    }
}
