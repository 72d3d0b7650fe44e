// PhoneHost, the phone's stand-in: runs an app on the host's platform services, takes one typed
// command a line and prints the screen after each step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public sealed partial class Phone
    {
        /// <summary>
        /// The app's files live in the folder this variable names (see Plugin.FileSystem).
        /// </summary>
        public const string HomeVariable = "SAVE_N_CARRY_HOME";

        /// <summary>
        /// How long the app runs after each step before the screen is printed: posted work,
        /// timers and short delays that fall in it are done first.
        /// </summary>
        static readonly TimeSpan Grace = TimeSpan.FromMilliseconds(300);

        readonly TextWriter output;
        readonly MainLoop loop;
        Application app;
        bool quitting;

        /// <summary>
        /// Open alerts, action sheets and prompts; the last is on top.
        /// </summary>
        readonly List<object> dialogs = new List<object>();

        /// <summary>
        /// The pages that have appeared, each container before its children.
        /// </summary>
        List<Page> shown = new List<Page>();

        Phone(TextWriter output)
        {
            this.output = output;
            loop = new MainLoop(Crashed);
        }

        /// <summary>
        /// Runs the app createApp makes, on a main thread of its own, until input ends or says
        /// quit. The app's files go to the folder SAVE_N_CARRY_HOME names. Can run again in the
        /// same process: each run sets up Forms anew and clears Application.Current at its end.
        /// </summary>
        public static void Run(Func<Application> createApp, TextReader input, TextWriter output)
        {
            Exception failure = null;
            var main = new Thread(() =>
            {
                try
                {
                    new Phone(output).Live(createApp, input);
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }) { Name = "main" };
            main.Start();
            main.Join();
            if (failure != null)
                ExceptionDispatchInfo.Throw(failure);
        }

        void Live(Func<Application> createApp, TextReader input)
        {
            SynchronizationContext.SetSynchronizationContext(loop);
            string home = Environment.GetEnvironmentVariable(HomeVariable) ?? Path.GetFullPath("phone-home");
            string storage = Directory.CreateDirectory(Path.Combine(home, ".isolated-storage")).FullName;
            Device.PlatformServices = new PlatformServices(loop, output, () => quitting = true, storage);
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(null);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertyStore(storage));
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (_, dialog) => dialogs.Add(dialog));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (_, dialog) => dialogs.Add(dialog));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (_, dialog) => dialogs.Add(dialog));
            try
            {
                app = createApp();
                // A time picker that asks for focus opens the phone's time dialog, as Android's renderer does.
                app.DescendantAdded += (_, added) =>
                {
                    if (added.Element is TimePicker picker)
                    {
                        picker.FocusChangeRequested -= OpenTimeDialog;
                        picker.FocusChangeRequested += OpenTimeDialog;
                    }
                };
                app.SendStart();
                Settle(Grace);
                string line;
                while (!quitting && (line = input.ReadLine()) != null)
                    Step(line.Trim());
                if (!quitting)
                    output.WriteLine("(end of input: quit)");
                app.SendSleep();
                loop.RunFor(Grace, () => false);
                output.WriteLine("(the app is closed)");
            }
            finally
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
                MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
                PopupNavigation.Instance.PopAllAsync(false);
                loop.RunFor(TimeSpan.Zero, () => false);
                Application.Current = null;
            }
        }

        /// <summary>
        /// One command: echoed, run on the main thread, then the app runs on and the screen is
        /// printed. A refused command prints why and changes nothing.
        /// </summary>
        void Step(string line)
        {
            if (line.Length == 0)
                return;
            output.WriteLine("> " + line);
            if (line.StartsWith("#"))
                return;
            TimeSpan span = Grace;
            try
            {
                span = Execute(line);
            }
            catch (Refused refused)
            {
                output.WriteLine("! " + refused.Message);
                return;
            }
            catch (Exception e)
            {
                Crashed(e);
            }
            if (!quitting)
                Settle(span);
        }

        void Settle(TimeSpan span)
        {
            loop.RunFor(span, SyncPages);
            try
            {
                Draw();
            }
            catch (Exception e)
            {
                Crashed(e);
            }
        }

        /// <summary>
        /// On a phone an exception the app does not catch ends it; here it is printed and the
        /// app goes on.
        /// </summary>
        void Crashed(Exception e) => output.WriteLine("! crash: " + e);

        /// <summary>
        /// What the renderers do when pages come and go: the pages on the screen appear, with
        /// the platform enabled and laid out to the screen, and those that left disappear.
        /// Returns true when a page came or went.
        /// </summary>
        bool SyncPages()
        {
            var now = new List<Page>();
            IReadOnlyList<Page> modals = app.NavigationProxy.ModalStack;
            Collect(modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage, now);
            foreach (PopupPage popup in PopupNavigation.Instance.PopupStack)
                Collect(popup, now);
            List<Page> gone = shown.Except(now).ToList();
            List<Page> come = now.Except(shown).ToList();
            shown = now;
            foreach (Page page in gone)
            {
                page.SendDisappearing();
                if (page is FlyoutPage flyout)
                    flyout.BackButtonPressed -= CloseMenu;
            }
            var screen = new Rectangle(Point.Zero, PhoneInfo.Screen);
            var menu = new Rectangle(0, 0, screen.Width - 56, screen.Height);
            foreach (Page page in now)
            {
                if (page is FlyoutPage flyout)
                {
                    ((IFlyoutPageController)flyout).FlyoutBounds = menu;
                    ((IFlyoutPageController)flyout).DetailBounds = screen;
                }
                page.Layout(page.Parent is FlyoutPage parent && parent.Flyout == page ? menu : screen);
            }
            foreach (Page page in come)
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
                if (page is FlyoutPage flyout)
                    flyout.BackButtonPressed += CloseMenu;
            }
            return gone.Count + come.Count > 0;
        }

        /// <summary>
        /// Android's flyout renderer: the back key closes an open menu.
        /// </summary>
        static void CloseMenu(object sender, BackButtonPressedEventArgs e)
        {
            var flyout = (FlyoutPage)sender;
            if (flyout.IsPresented)
            {
                flyout.SetValueFromRenderer(FlyoutPage.IsPresentedProperty, false);
                e.Handled = true;
            }
        }

        static void Collect(Page page, List<Page> pages)
        {
            if (page == null)
                return;
            pages.Add(page);
            if (page is FlyoutPage flyout)
            {
                Collect(flyout.Flyout, pages);
                Collect(flyout.Detail, pages);
            }
            else if (page is IPageContainer<Page> container)
                Collect(container.CurrentPage, pages);
        }
    }
}
