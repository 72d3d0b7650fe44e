/*
 * Holds one debug log line: a timestamp string, the message text and a display color that defaults
 * to green. Every setter raises PropertyChanged, so bound views refresh when a field changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Save_n_carry.Models.BluetoothLE
{
    public class DebugOutputItem : INotifyPropertyChanged
    {
        private string outputDetail;

        public string OutputDetail
        {
            get { return outputDetail; }
            set { outputDetail = value; OnPropertyChanged(nameof(OutputDetail)); }
        }

        private string outputText;
        public string OutputText
        {
            get { return outputText; }
            set { outputText = value; OnPropertyChanged(nameof(OutputText)); }
        }


        private Color _TextColor = Color.Green;
        public Color TextColor
        {
            get { return _TextColor; }
            set { _TextColor = value; OnPropertyChanged(nameof(TextColor)); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns quietly when nothing is subscribed; each setter passes its own name explicitly
        /// through nameof.
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
