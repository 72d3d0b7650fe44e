/*
 * Supplies the parameterless constructor of a XAML-compiled content page, whose only work is
 * building the elements declared in the page's markup.
 */
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;
using BLE_Commands;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Xamarin.Forms.Xaml;
using Plugin.NFCDataTransfer;
using Rg.Plugins.Popup.Services;
using System.Windows;
using Plugin.GPSChecker;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailProjectRCDetail : ContentPage, INotifyPropertyChanged
    {
        public MasterDetailProjectRCDetail()
        {
            // Named XAML elements stay null until this generated call runs, so any code using them
            // must come after it.
            InitializeComponent();
        }
    }
}
