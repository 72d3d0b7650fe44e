/*
 * Describes position settings: a position method meant to come from AvailablePosMethods,
 * whole-number longitude, latitude and GMT values, and a ZIP index with a country string.
 */
using Plugin.BluetoothLE;
using Plugin.Clocks;
using Save_n_carry.Models.BluetoothLE;
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Timers;
using Xamarin.Forms;
using static Plugin.Clocks.ClockPosMethods;

namespace Save_n_carry.Models.BaseClasses.Interfaces
{
    /// <summary>
    /// Additional Attributes/properties inside the xaml file:   ... xmlns:prop="clr-namespace:Save_n_carry.Models.BaseClasses.Interfaces"
    /// </summary>
    public interface IAstroPosition 
    {
        en_PosMethods iPosMethod { get; set; }

        /// <summary>
        /// Coordinates are Int32 rather than floating point, so implementers hold them as whole
        /// numbers.
        /// </summary>
        Int32 iLongitude { get; set; }

        Int32 iLatitude { get; set; }

        Int32 iGMT { get; set; }

        List<en_PosMethods> AvailablePosMethods { get; set; }

        Int32 ZIPIndex { get; set; }

        string Country { get; set; }
    }
}
