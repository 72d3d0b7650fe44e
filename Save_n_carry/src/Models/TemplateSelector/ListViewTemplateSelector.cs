/*
 * Chooses a list row template from the boolean view flags of an SWTForUIClass item. The flags are
 * tested in a fixed priority order and the first flag set to true decides. If no listed flag is
 * true, DefaultView is returned.
 */
using Save_n_carry.Models.Project;
using Xamarin.Forms;

namespace Save_n_carry.Models.TemplateSelector
{
    public class ListViewTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultView { get; set; }
        public DataTemplate SC1813EasyView { get; set; }
        public DataTemplate PermanentView { get; set; }
        public DataTemplate DefaultImpulsView { get; set; }
        public DataTemplate ZusatzImpulsView { get; set; }
        public DataTemplate AktivierungView { get; set; }

        public DataTemplate ZusatzView { get; set; }
        public DataTemplate AstroView { get; set; }
        public DataTemplate ExtraView { get; set; }
        public DataTemplate RCView { get; set; }

        public DataTemplate SPDefaultView { get; set; }
        public DataTemplate SPImpulsView { get; set; }

        public DataTemplate AktivierungView_Year { get; set; }

        /// <summary>
        /// No try block guards the cast. An item of another type throws InvalidCastException, and a
        /// null item throws NullReferenceException, either of which reaches the list control.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            DataTemplate template = DefaultView;
            SWTForUIClass SWTForUI = (SWTForUIClass)item;
            // Order matters when several flags are true. _DefaultView outranks all others, and
            // _AktivierungView is tested before _AktivierungView_Year, so an item with both gets
            // AktivierungView. Moving a branch changes which template such items get.
            if(SWTForUI._DefaultView == true)
            {
                template = DefaultView;
            }else if(SWTForUI._SC1813easyView == true)
            {
                template = SC1813EasyView;
            }else if(SWTForUI._PermanentView == true)
            {
                template = PermanentView;
            }else if(SWTForUI._DefualtImpulsView == true)
            {
                template = DefaultImpulsView;
            }
            else if (SWTForUI._ZusatzImpulsView == true)
            {
                template = ZusatzImpulsView;
            }
            else if (SWTForUI._AktivierungView == true)
            {
                template = AktivierungView;
            }
            else if (SWTForUI._AktivierungView_Year == true)
            {
                template = AktivierungView_Year;
            }
            else if (SWTForUI._ZusatzView == true)
            {
                template = ZusatzView;
            }
            else if (SWTForUI._AstroView == true)
            {
                template = AstroView;
            }
            else if (SWTForUI._ExtraView == true)
            {
                template = ExtraView;
            }
            else if (SWTForUI._RCView == true)
            {
                template = RCView;
            }
            else if (SWTForUI._SPDefaultView == true)
            {
                template = SPDefaultView;
            }
            else if (SWTForUI._SPImpulsView == true)
            {
                template = SPImpulsView;
            }

            return template;
        }
    }
}
