/*
 * Base class for models that notify bindings of changes: derived setters call OnPropertyChanged
 * with no argument and the compiler supplies the calling member's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Save_n_carry.Models.BaseClasses
{
    public class BaseNotifyPropertyChanged : INotifyPropertyChanged
    {
        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
