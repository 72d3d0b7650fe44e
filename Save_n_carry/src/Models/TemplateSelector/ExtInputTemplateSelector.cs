/*
 * Picks the cell template for an ExtInputView item from its ViewItem value, choosing between the
 * text, switch and entry templates.
 */
using Save_n_carry.Models.BaseClasses.Properties;
using System;
using Xamarin.Forms;

namespace Save_n_carry.Models.TemplateSelector
{
    public class ExtInputTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MyTextCellView { get; set; }
        public DataTemplate MySwitchCellView { get; set; }
        public DataTemplate MyEntryCellView { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            DataTemplate template = MyTextCellView;

            // Any exception is swallowed, for example from an item that is not an ExtInputView or
            // is null. ViewItem values outside the three cases keep the MyTextCellView preset, so
            // the text template is the fallback on every failure path.
            try
            {
                ExtInputView LIC = (ExtInputView)item;

                switch (LIC.ViewItem)
                {
                    case en_ExtInputViews.en_MySwitchCellView:
                        template = MySwitchCellView;
                        break;

                    case en_ExtInputViews.en_MyEntryCellView:
                        template = MyEntryCellView;
                        break;

                    case en_ExtInputViews.en_MyTextCellView:
                        template = MyTextCellView;
                        break;
                }
            }
            catch (Exception)
            {
            }

            return template;
        }
    }
}
