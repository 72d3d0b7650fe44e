/*
 * Enums for an external input: its mode (Button or Switch), function, retrigger behaviour, cell
 * view kind and current item.
 */
using AppLanguages;
using Plugin.BluetoothLE;
using Plugin.Clocks;
using Save_n_carry.Extension;
using Save_n_carry.Models.BaseClasses.Interfaces;
using Save_n_carry.Models.BluetoothLE;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Timers;
using Xamarin.Forms;
using static Plugin.Clocks.ClockPosMethods;

namespace Save_n_carry.Models.BaseClasses.Properties
{
    public enum ExternalInputModes
    {
        Button,
        Switch,
    }

    public enum ExternalInputFunctions
    {
       Toggle,
       Timer,
       StairwayTimer,
       Perm_Off,
       Perm_On,
       SP_Activate,


    }


    public enum ExternalInputRetrigger
    {
        Toggle,
        DoRetrigger,
    }

    public enum en_ExtInputViews
    {

        /// <summary>
        /// Starts at 1, so this enum's default value 0 matches no named member.
        /// </summary>
        en_MyTextCellView = 1,
        en_MySwitchCellView,
        en_MyEntryCellView,


    }

    public enum en_ExtInputCurrentEnum
    {
        /// <summary>
        /// en_NOTDEFINED is 0, which is also the enum's default value.
        /// </summary>
        en_NOTDEFINED,
        en_Function,
        en_Mode,

        en_StairwayTimer,
        en_OffWarning,
        en_Timer,

        en_Retrigger,

        en_SP_Activation,


    }
}
