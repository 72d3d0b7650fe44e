/*
 * Spins the logo in a loop while the bindable RunAnimation value is true and stops it when that
 * value turns false. The change callback is static, so the token source, the task and the target
 * element are shared by every instance, and each constructor repoints the target at its own logo.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemoteConnectingView : ContentView
    {
        /// <summary>
        /// Replaced after each cancel so that a later true value starts with an uncancelled token.
        /// </summary>
        public static CancellationTokenSource cancelRotationSource { get; set; } = new CancellationTokenSource();
        public bool RunAnimation { get; set; }

        public static BindableProperty RunAnimationProperty =
             BindableProperty.Create("RunAnimation", typeof(bool), typeof(RemoteConnectingView), false, BindingMode.OneWay, null, RunAnimationPropertyChanged);



        private static Task RotationTask { get; set; } = null;

        private static void RunAnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool)newValue == true)
            {
                // A loop starts only when none exists or the stored task is not in the Running
                // state.
                if (RotationTask == null)
                {
                    RotationTask = Task.Factory.StartNew(() => RotateElement(visualElement, cancelRotationSource.Token));
                }
                else if (RotationTask.Status != TaskStatus.Running)
                {
                    RotationTask = Task.Factory.StartNew(() => RotateElement(visualElement, cancelRotationSource.Token));
                };
            }
            else
            {
                cancelRotationSource.Cancel();
                cancelRotationSource.Dispose();
                cancelRotationSource = new CancellationTokenSource();
            }
        }

        private static VisualElement visualElement { get; set; }

        public RemoteConnectingView()
        {
            InitializeComponent();
            visualElement = OEM_Logo;
        }


        // A repeated rotation animation
        private static async Task RotateElement(VisualElement element, CancellationToken ct)
        {
            // Checked only here, so a cycle in progress finishes first: up to 800 ms of rotation
            // plus a 1000 ms pause.
            while (!ct.IsCancellationRequested)
            {
                await element.RotateTo(360, 800, Easing.Linear);
                // Resets instantly so the next rotation to 360 turns a full circle again.
                await element.RotateTo(0, 0);
                await Task.Delay(1000);
            }
        }





    }
}
