/*
 * Raises StepAndRepeat repeatedly while the button is held: each press waits 500 ms, then ticks
 * every 10 ms and fires once the counted ticks reach Intervall; releasing stops the ticking.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Save_n_carry.Models
{
	public class CustomRepeatButton : Button
	{
		bool ButtonIsPressed = false;
		int Intervall = 200;
		int TimerCounter = 0;
		int PressId = 0;
		public event EventHandler StepAndRepeat;

		public delegate void ChangedEventHandler(object sender, EventArgs args);

		public CustomRepeatButton()
		{
			this.Pressed += (s, e) =>
			{
				ButtonIsPressed = true;
				StartTimer();
			};
			this.Released += (s, e) =>
			{
				ButtonIsPressed = false;

			};
		}
		async void StartTimer()
		{
			// A newer press increments PressId, so an earlier press's timer stops on its next
			// tick.
			int id = ++PressId;
			await Task.Delay(500);
			Device.StartTimer(TimeSpan.FromMilliseconds(10), () =>
			{
				bool returnValue = true;
				if (ButtonIsPressed && id == PressId)
				{
					TimerCounter++;
					// With Intervall 200, an event fires every 20 ticks of 10 ms.
					if ((TimerCounter * 10) >= Intervall)
					{
						TimerCounter = 0;
						StepAndRepeat?.Invoke(null, EventArgs.Empty);
					}
				}
				else
					returnValue = false;
				return returnValue;

			});

		}

	}
}
