/*
 * Shows a content view whose whole layout comes from its XAML, which the constructor loads; no
 * other behaviour is added in code.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Save_n_carry.Interfaces;
using Save_n_carry.Models;
using ReactiveUI;
using System.Linq.Expressions;
using Xamarin.Forms.Xaml.Diagnostics;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiCopyListAllView : ContentView
    {
        public MultiCopyListAllView()
        {
            InitializeComponent();
        }
    }
}
