/*
 * Enum with two types, en_Temperaturregler and en_Feuchteregler, given implicit int values 0 and 1
 * by declaration order.
 */
using AppLanguages;
using Plugin.BluetoothLE;
using Plugin.Clocks;
using Save_n_carry.Models.BaseClasses.Interfaces;
using Save_n_carry.Models.BluetoothLE;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Timers;
using Xamarin.Forms;
using static Plugin.Clocks.ClockPosMethods;

namespace Save_n_carry.Models.BaseClasses.Properties
{
    public enum ClimateControlReglerTypes
    {
        en_Temperaturregler,
        en_Feuchteregler,
    }
}
