using Plugin.OS_Version;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Save_n_carry.Models.Project;
using System;
using System.Threading.Tasks;
using Plugin.LocationSettingsPlugin;
using Plugin.LocationSettingsPlugin.Abstractions;



namespace Save_n_carry.Models
{
	public static class PermissionClass
	{
		/// <summary>
		/// Returns true only when location permission is granted and, on the paths that check it,
		/// the location service is on; any exception yields false.
		/// </summary>
		public static async Task<bool> RequestBluetoothPermission()
		{
			try
			{
				if (await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location) != PermissionStatus.Granted)
				{
					await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Location);
					var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Location });
					//Best practice to always check that the key exists
					if (results.ContainsKey(Permission.Location))
					{
						// Returns as soon as the request answers for Location, true only if it was
						// granted; the location service is checked only on Android.
						return results[Permission.Location] == PermissionStatus.Granted && (CrossOS_Version.Current.OS != OSEnumClass.OSEnum.Android || CrossLocationSettingsPlugin.Current.CheckLocationService(OEMModel.myContext));
					}
				}

				// Reached when permission was already granted or the request result had no
				// Location key.
				if (await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location) == PermissionStatus.Granted)
				{
					return CrossLocationSettingsPlugin.Current.CheckLocationService(OEMModel.myContext);
				}

				return false;
			}
			catch (Exception ex)
			{
				return false;
			}

		}
		/// <summary>
		/// Returns true when the request result contains a Storage entry with Granted status.
		/// </summary>
		public static async Task<bool> RequestStorageLocation()
		{
			try
			{
				if (await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage) != PermissionStatus.Granted)
				{
					await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage);
					var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Storage });
					//Best practice to always check that the key exists
					if (results.ContainsKey(Permission.Storage))
					{
						return results[Permission.Storage] == PermissionStatus.Granted;
					}
				}
				else
				{
					return true;
				}
				if (await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage) == PermissionStatus.Granted)
				{
					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
				return false;
			}

		}


	}
}
