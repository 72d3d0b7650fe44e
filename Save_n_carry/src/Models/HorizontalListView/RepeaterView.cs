// Written for the build (the first commit lacks it): the day grid of CalendarPopUpView.
using System.Collections;
using Xamarin.Forms;

namespace Save_n_carry.Models.HorizontalListView
{
    /// <summary>
    /// Creates one view per item of ItemsSource from ItemTemplate, with the item as its
    /// BindingContext, and lays them out row by row in NoOfColumns columns.
    /// </summary>
    public class RepeaterView : Grid
    {
        /// <summary>
        /// Any change to the source, the template or the column count rebuilds every child from
        /// scratch. Nothing here listens to changes inside the collection itself, so adding an item
        /// to the same list shows nothing until the property is set again.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((RepeaterView)bindable).CreateItems());

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((RepeaterView)bindable).CreateItems());

        /// <summary>
        /// NoOfColumns must be at least 1, because CreateItems divides the index by it.
        /// </summary>
        public static readonly BindableProperty NoOfColumnsProperty =
            BindableProperty.Create(nameof(NoOfColumns), typeof(int), typeof(RepeaterView), 1,
                propertyChanged: (bindable, oldValue, newValue) => ((RepeaterView)bindable).CreateItems());

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public int NoOfColumns
        {
            get { return (int)GetValue(NoOfColumnsProperty); }
            set { SetValue(NoOfColumnsProperty, value); }
        }

        private void CreateItems()
        {
            // Clearing comes before the null check, so a null source or template leaves the grid
            // empty instead of keeping old views.
            Children.Clear();

            if (ItemsSource == null || ItemTemplate == null)
                return;

            int index = 0;
            foreach (var item in ItemsSource)
            {
                // The template's root must be a View, or this cast throws.
                var view = (View)ItemTemplate.CreateContent();
                view.BindingContext = item;
                // With NoOfColumns 7, item 9 goes to column 9 % 7 = 2 and row 9 / 7 = 1, the
                // second row.
                Children.Add(view, index % NoOfColumns, index / NoOfColumns);
                index++;
            }
        }
    }
}
