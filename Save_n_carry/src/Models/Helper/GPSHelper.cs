/*
 * Reads the device position and reduces it to whole-degree coordinates plus the local UTC offset
 * in decimal hours. GetGPSData calls GetGPSLocation, which checks location permission and requests
 * it if needed before calling GetCurrentLocationAsync. That method returns a cached fix when one
 * exists and otherwise may ask the geolocator. Exceptions are caught along the way, so callers
 * receive a null or default Position instead.
 */
using AppLanguages;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Save_n_carry.Models.Helper
{
    /// <summary>
    /// The default instance has IsVaild false and zero values; GetGPSData returns it when no
    /// position is available.
    /// </summary>
    public class GPSData
    {
        public bool IsVaild { get; set; }
        /// <summary>
        /// Whole degrees, truncated toward zero by an int cast, so 48.9 becomes 48 and -0.7 becomes
        /// 0.
        /// </summary>
        public int Longitude { get; set; }
        public int Latitude { get; set; }
        public double GMT { get; set; }
    }
    public static class GPSHelper
    {
        public static async Task<GPSData> GetGPSData()
        {
            Position pos = await GetGPSLocation();
            if (pos == null) return new GPSData();
            // The offset comes from the device's local time zone at the fix's timestamp, not from
            // the coordinates.
            TimeSpan diff = TimeZoneInfo.Local.GetUtcOffset(pos.Timestamp.UtcDateTime);
            TimeZoneInfo localZone = TimeZoneInfo.Local;
            var systemTimeZones = TimeZoneInfo.GetSystemTimeZones();

            // When that timestamp falls in daylight saving time, one hour is taken off the offset
            // from GetUtcOffset.
            if (localZone.IsDaylightSavingTime(pos.Timestamp.UtcDateTime))
            {
                diff = diff.Subtract(TimeSpan.FromHours(1));
            }
            diff = diff.Add(new TimeSpan(diff.Hours, diff.Minutes, diff.Seconds)); //for hh:mm
            // Hours and minutes share the offset's sign, so a diff of -3:30 at this point gives -3
            // + -0.5 = -3.5.
            double hours = Convert.ToDouble(diff.Hours) * 1; //10.5
            double minutes = (Convert.ToDouble(diff.Minutes) / 60) * 1; //0.5
            return new GPSData
            {
                IsVaild = true,
                Longitude = (int)pos.Longitude,
                Latitude = (int)pos.Latitude,
                GMT = hours + minutes
            };
        }


        public static async Task<Position> GetGPSLocation()
        {
            Position newPosition = new Position();

            try
            {
                // Permission is requested only when not already granted, and the request's result
                // replaces the status only if it has a Location entry.
                var statusLocation = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);

                //check if we have permission or have to request it
                //
                if (statusLocation != PermissionStatus.Granted)
                {
                    await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Location);

                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);

                    if (results.ContainsKey(Permission.Location))
                        statusLocation = results[Permission.Location];
                }

                if (statusLocation == PermissionStatus.Granted)
                {
                    newPosition = await GetCurrentLocationAsync();

                    if (newPosition == null)
                        ExceptionMessages.ThrowExceptionMessage(AppResources.Notifications.Localization.GPSException_Headline, AppResources.Notifications.Localization.GPSExceptionMessage);
                }
                else if (statusLocation != PermissionStatus.Unknown)
                {
                    // Reached for every status other than Granted and Unknown: the user is told,
                    // and the null result makes GetGPSData return an invalid GPSData.
                    await Application.Current.MainPage.DisplayAlert(AppResources.Localization.Permision_LocationDenied_Headline, AppResources.Localization.Permision_LocationDenied, "OK");
                    newPosition = null;
                }
            }
            catch (Exception)
            {
            }

            // If the status stays Unknown, or an exception is caught before a lookup completes,
            // the default Position created at the start is returned instead of null.
            return newPosition;
        }

        public static async Task<Position> GetCurrentLocationAsync()
        {
            Position _position = null;

            try
            {
                var locator = CrossGeolocator.Current;
                locator.DesiredAccuracy = 100; //100 meters

                _position = await locator.GetLastKnownLocationAsync();

                if (_position != null)
                {
                    return _position; //Fast, but maybe to old location
                }

                if (!locator.IsGeolocationAvailable || !locator.IsGeolocationEnabled)
                {
                    return _position; //GPS Settings deactivated
                }

                // A fresh fix gets at most two seconds, and the third argument also requests
                // heading data; a timeout or any other exception is caught and leaves _position
                // null.
                _position = await locator.GetPositionAsync(TimeSpan.FromSeconds(2), null, true);
            }
            catch (Exception)
            {
            }

            return _position; //Fast and exact
        }
    }
}
