/*
 * Shows a title and description as an Ok alert on the current main page, run on the main thread.
 */
using System;
using Xamarin.Forms;

namespace Save_n_carry.Models
{
	public class ExceptionMessages
	{
		public static void ThrowExceptionMessage(string Titel, string Beschreibung )
		{
			Device.BeginInvokeOnMainThread(async () =>
			{
				await Application.Current.MainPage.DisplayAlert(Titel, Beschreibung, "Ok");
			});
		}
	}
}
