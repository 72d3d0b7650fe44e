/*
 * A bindable item model: every set of Label, FrameBackgroundColor or LabelColor raises
 * PropertyChanged, even when the value is unchanged, so bound views refresh. ResetHighlight and
 * SetHighlight change both colors together. Each item also carries a UARTClimateCMD, a plain
 * holder of three bytes, a float and an int.
 */
using Save_n_carry.Models;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Save_n_carry.Views.ContentViews
{
    public class ClimateCollectionModel : INotifyPropertyChanged
    {
        private string _Label;

        public string Label
        {
            get => _Label;
            set
            {
                _Label = value;
                OnPropertyChanged(nameof(Label));
            }
        }

        private Color _FrameBackgroundColor = Color.Transparent;

        public Color FrameBackgroundColor
        {
            get => _FrameBackgroundColor;
            set
            {
                _FrameBackgroundColor = value;
                OnPropertyChanged(nameof(FrameBackgroundColor));
            }
        }

        private Color _LabelColor = Color.Black;

        public Color LabelColor
        {
            get => _LabelColor;
            set
            {
                _LabelColor = value;
                OnPropertyChanged(nameof(LabelColor));
            }
        }

        public UARTClimateCMD UARTCmd { get; set; }

        /// <summary>
        /// Only the background takes the caller's color; the label always returns to black.
        /// </summary>
        public void ResetHighlight(Color ResetColor)
        {
            FrameBackgroundColor = ResetColor;
            LabelColor = Color.Black;
        }

        public void SetHighlight(Color Background, Color Label)
        {
            FrameBackgroundColor = Background;
            LabelColor = Label;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setters pass nameof explicitly, so the caller-name default is not used here.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace Save_n_carry.Views.ContentViews
{
    public class UARTClimateCMD
    {
        public byte Target { get; set; }
        public byte Type { get; set; }
        public byte State { get; set; }
        /// <summary>
        /// NaN is unequal even to itself, so a test for this default needs float.IsNaN.
        /// </summary>
        public float SetPoint { get; set; } = float.NaN;
        public int Time { get; set; } = int.MaxValue;
    }
}
