// Written for this repo (the class was missing): the headline row of a project page ("Time programm"),
// bound as ProjectHeadline.GridHeight / ProjectHeadline.TimeProgrammHeadline.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Save_n_carry.Models.Project
{
    public class ProjectHeadlineHelper : INotifyPropertyChanged
    {
        bool _IsVisible;
        /// <summary>
        /// A hidden headline gets a row of height 0.
        /// </summary>
        public bool IsVisible
        {
            get { return _IsVisible; }
            set
            {
                _IsVisible = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(GridHeight));
            }
        }

        public GridLength GridHeight
        {
            get { return IsVisible ? GridLength.Auto : new GridLength(0); }
        }

        public string TimeProgrammHeadline { get; } = AppLanguages.AppResources.Localization.Schaltprogramm;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
