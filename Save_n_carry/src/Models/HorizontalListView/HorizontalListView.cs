/*
 * Event argument types whose values are fixed at construction. One pairs an added View with its
 * model object; the other carries a tapped category and the sub-item within it.
 */
using System;
using Xamarin.Forms;

namespace Save_n_carry.Models.HorizontalListView
{
    public class RepeaterViewItemAddedEventArgs : EventArgs
    {
        private readonly View view;
        private readonly object model;
        public RepeaterViewItemAddedEventArgs(View view, object model)
        {
            this.view = view;
            this.model = model;
        }

        public View View { get { return view; } }
        public object Model { get { return model; } }
    }
    public class SelectionTapItemEventArgs : EventArgs
    {
        private readonly object Selecteditem;
        private readonly object SelectedSubitem;
        public SelectionTapItemEventArgs(object selected, object subitem)
        {
            Selecteditem = selected;
            SelectedSubitem = subitem;
        }

        /// <summary>
        /// The first constructor argument is exposed as SelectedCategory and the second as
        /// SelectedItem.
        /// </summary>
        public object SelectedCategory { get { return Selecteditem; } }
        public object SelectedItem { get { return SelectedSubitem; } }
    }

}
