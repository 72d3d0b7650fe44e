/*
 * Shows an NFC read prompt as a popup, bound to an NFCPopUpViewModel built from the password list
 * and a close-after-read flag. When the view model raises its cancel event, the page cancels its
 * token source, pops the top popup and raises CancelClick. Callers push it with OpenPage and close
 * it either at once or with the timed ClosePage overload, which waits for the page to reach the
 * popup stack, delays, disposes the view model and then pops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Save_n_carry.Models.PopupAnimations;
using Save_n_carry.Models.NFC;
using Save_n_carry.ViewModels.NFC;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.NFCViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NFcPopUpPage : PopupPage
    {
        public event EventHandler CancelClick;

        private CancellationTokenSource cts = new CancellationTokenSource();
        private NFCPopUpViewModel ViewModel { get; set; }


        public NFcPopUpPage(List<EEPROM_Password_Class> easyPasswordList, bool CloseAfterRead = true)
        {
            InitializeComponent();

            // Taps on the background do not dismiss the popup, so only cancel or the close methods
            // remove it.
            CloseWhenBackgroundIsClicked = false;

            base.Animation = MyPopupAnimations.GetMyScaleAnimation();

            ViewModel = new NFCPopUpViewModel(null, easyPasswordList, CloseAfterRead);
            ViewModel.CancelClickEvent += async (s, e) =>
            {
                // This cancels the page's own source; the timed ClosePage overload watches the
                // source passed to it instead.
                cts.Cancel();
                await ClosePage();

                // The sender is the boxed value true, not the page.
                CancelClick?.Invoke(true, EventArgs.Empty);
            };


            BindingContext = ViewModel;
        }


        public void SetClosePageAfterRead(bool value)
        {
            ViewModel.CloseAfterRead = value;
        }

        public void SetWrongClockWarning()
        {
            ViewModel.SetWrongClockWarning();
        }
        public void SetPinCodeActiveWarning()
        {
            ViewModel.SetPinCodeActiveWarning();
        }



        public async Task OpenPage(bool Animate = true)
        {
            await App.Current.MainPage.Navigation.PushPopupAsync(this, Animate);
        }

        public async Task ClosePage()
        {
            // Pops whichever popup is topmost, with animation.
            await App.Current.MainPage.Navigation.PopPopupAsync(true);
        }


        public async Task ClosePage(CancellationTokenSource cts, int CloseAfter = 0, bool Animate = false)
        {
            // Each loop pass waits at least 10 ms, so CloseAfter 2 gives 200 passes, about 2
            // seconds; with 0 the do-while still runs once.
            int CloseAfterSeconds = CloseAfter * 100;

            //warte bis die Seite tatsächlich geöffnet ist.
            var stack = PopupNavigation.Instance.PopupStack;
            if (!stack.Contains(this))
            {
                // Polls up to 10 times at 50 ms, about half a second, then continues even if the
                // page never appeared.
                int AbortCounter = 0;
                do
                {
                    await Task.Delay(50);

                    AbortCounter++;

                    // nach einer halben Sekunde : Abbruch
                } while (!stack.Contains(this) && AbortCounter < 10);
            }


            try
            {


                do
                {
                    if (cts.IsCancellationRequested)
                        break;
                    
                    await Task.Delay(10);
                    CloseAfterSeconds--;
                    

                } while (CloseAfterSeconds > 0 && !cts.IsCancellationRequested);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even after cancellation, so the view model is always disposed before the
                // pop, and the animation flag is cleared afterwards.
                ViewModel.Dispose();

                await App.Current.MainPage.Navigation.PopPopupAsync(Animate);

                ViewModel.IsAnimationRunning = false;
            }

        }
    }
}
