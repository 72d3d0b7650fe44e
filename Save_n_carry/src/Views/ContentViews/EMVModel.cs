/*
 * View model for a start/stop panel, meant to be bound from XAML. Both commands read their command
 * parameter as an EMVEnum, store it in EMVAction and then raise ActionChanged, so a subscriber
 * learns which action was requested. Visibility, row height, state label, result text and the two
 * enable flags are set by outside code. Each of these setters raises PropertyChanged with its own
 * name, even when the value has not changed.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Save_n_carry.Views.ContentViews
{
    public class EMVModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Handlers receive the action taken from the command parameter, not from which button was
        /// pressed.
        /// </summary>
        public delegate void EMVDelegate(Save_n_carry.Models.CommandParameter.EMVEnum EVMAction);
        public event EMVDelegate ActionChanged;


        private bool isEMVVisible;



        public bool IsEMVVisible
        {
            get { return isEMVVisible; }
            set
            {
                isEMVVisible = value;
                OnPropertyChanged("IsEMVVisible");
            }
        }
        /// <summary>
        /// Starts at zero absolute height, so the row stays collapsed until ChangeGridHeight(true)
        /// is called.
        /// </summary>
        GridLength gridHeight = new GridLength(0, GridUnitType.Absolute);

       


        public GridLength GridHeight
        {
            get { return gridHeight; }
            set
            {
                gridHeight = value; OnPropertyChanged("GridHeight");
            }

        }


        string eMVStateLabel;

        public string EMVStateLabel
        {
            get { return eMVStateLabel; }
            set {
                eMVStateLabel = value;
                OnPropertyChanged("EMVStateLabel");
                }
        }

        private string eMVResult;
        private Save_n_carry.Models.CommandParameter.EMVEnum eMVAction;
        private bool startEnabeld;
        private bool stopEnabeld;

        public string EMVResult
        {
            get { return eMVResult; }
            set {
                eMVResult = value;
                OnPropertyChanged("EMVResult");
            }
        }

        public Save_n_carry.Models.CommandParameter.EMVEnum EMVAction
        {
            get { return eMVAction; }
            set { eMVAction = value; OnPropertyChanged("EMVAction"); }
        }




        public bool StartEnabeld
        {
            get => startEnabeld; 
            set {
                startEnabeld = value;
                OnPropertyChanged("StartEnabeld");
            }
        }


        public bool StopEnabeld
        {
            get => stopEnabeld;
            set {
                stopEnabeld = value;
                OnPropertyChanged("StopEnabeld");
            }
        }

        public ICommand StartClick { get; set; }
        public ICommand StopClick { get; set; }

        public EMVModel()
        {
            StartClick = new Command(StartClicked);
            StopClick = new Command(StopClicked);
            // Only start is enabled at first, because StopEnabeld keeps its default of false.
            StartEnabeld = true;
        }

        /// <summary>
        /// True gives 1* so the row takes its share of the free space; false collapses it to 0
        /// pixels. IsEMVVisible is left unchanged.
        /// </summary>
        public void ChangeGridHeight(bool isVisibleChanged)
        {
            if (isVisibleChanged)
                GridHeight = new GridLength(1, GridUnitType.Star);
            else
                GridHeight = new GridLength(0, GridUnitType.Absolute);
        }




        private void StopClicked(object obj)
        {
            // A missing parameter is ignored, but a parameter of another type, such as a plain
            // string from XAML, fails the cast below.
            if (obj == null)
                return;
            EMVAction = (Save_n_carry.Models.CommandParameter.EMVEnum)obj;
            // EMVAction is assigned first, so subscribers that read the property inside the event
            // see the new value.
            ActionChanged?.Invoke(EMVAction);
        }

        /// <summary>
        /// Same body as StopClicked, so only the bound parameter decides which action is reported.
        /// </summary>
        private void StartClicked(object obj)
        {
            if (obj == null)
                return;
            EMVAction = (Save_n_carry.Models.CommandParameter.EMVEnum)obj;
            ActionChanged?.Invoke(EMVAction);
        }




        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the caller's name when none is given, although every call here
        /// passes one explicitly.
        /// </summary>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

}
