// PhoneHost, the phone's stand-in: the Xamarin.Forms platform services that Android gives the app
// (main thread, timers, named sizes, system resources, user storage), off-device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    /// <summary>
    /// The UI thread: runs posted work in order, and the timers, on the thread that created it.
    /// </summary>
    sealed class MainLoop : SynchronizationContext
    {
        sealed class Timer
        {
            public DateTime Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
        }

        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<Timer> timers = new List<Timer>();
        readonly Thread thread = Thread.CurrentThread;
        readonly Action<Exception> crashed;

        public MainLoop(Action<Exception> crashed)
        {
            this.crashed = crashed;
        }

        public bool IsMainThread => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread)
            {
                d(state);
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Enqueue(() =>
                {
                    try { d(state); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Throw(error);
        }

        public override SynchronizationContext CreateCopy() => this;

        public void Enqueue(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>
        /// Like Android's handler: the callback runs on this thread after each interval for as long
        /// as it returns true.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (gate)
            {
                timers.Add(new Timer { Due = DateTime.UtcNow + interval, Interval = interval, Callback = callback });
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>
        /// Runs posted work and due timers until span has passed and nothing is queued.
        /// idle runs whenever the queue is empty; it returns true when it did something.
        /// </summary>
        public void RunFor(TimeSpan span, Func<bool> idle)
        {
            DateTime until = DateTime.UtcNow + span;
            while (true)
            {
                Action next = null;
                Timer timer = null;
                DateTime now;
                lock (gate)
                {
                    now = DateTime.UtcNow;
                    if (queue.Count > 0)
                        next = queue.Dequeue();
                    else if ((timer = timers.Where(t => t.Due <= now).MinBy(t => t.Due)) != null)
                        timers.Remove(timer);
                }
                if (next == null && timer != null)
                    next = () =>
                    {
                        if (timer.Callback())
                            lock (gate)
                            {
                                timer.Due = DateTime.UtcNow + timer.Interval;
                                timers.Add(timer);
                            }
                    };
                if (next != null || Guard(idle))
                {
                    if (next != null)
                        Guard(() => { next(); return true; });
                    continue;
                }
                if (now >= until)
                    return;
                lock (gate)
                {
                    if (queue.Count > 0)
                        continue;
                    DateTime wake = timers.Select(t => t.Due).Append(until).Min();
                    if (wake > now)
                        Monitor.Wait(gate, wake - now);
                }
            }
        }

        bool Guard(Func<bool> work)
        {
            try
            {
                return work();
            }
            catch (Exception e)
            {
                crashed(e);
                return false;
            }
        }
    }

    sealed class PlatformServices : IPlatformServices
    {
        readonly MainLoop loop;
        readonly TextWriter output;
        readonly Action quit;
        readonly string storage;

        public PlatformServices(MainLoop loop, TextWriter output, Action quit, string storage)
        {
            this.loop = loop;
            this.output = output;
            this.quit = quit;
            this.storage = storage;
        }

        public bool IsInvokeRequired => !loop.IsMainThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light here, unlike Android, where Forms reports Dark when the system night mode
        /// is on.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => loop.Enqueue(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => loop.StartTimer(interval, callback);

        public Ticker CreateTicker() => new FrameTicker(loop);

        /// <summary>
        /// Forms' XAML assembly is counted even before it is loaded: it registers the loader that
        /// merged resource dictionaries (ResourceDictionary Source=...) need.
        /// </summary>
        public Assembly[] GetAssemblies() =>
            AppDomain.CurrentDomain.GetAssemblies().Union(new[] { typeof(Xamarin.Forms.Xaml.Extensions).Assembly }).ToArray();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        /// <summary>
        /// Android's text sizes in sp.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new UserStore(storage);

        /// <summary>
        /// Only writes a line here, unlike Android, where Forms starts an activity to open the URI.
        /// </summary>
        public void OpenUriAction(Uri uri) => output.WriteLine($"(the phone opens {uri})");

        public void QuitApplication() => quit();

        /// <summary>
        /// A plain estimate: text at about half the font size per character, wrapped to the
        /// width; controls other than labels get the 48 dp touch height.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text = view is Label label ? label.FormattedText?.ToString() ?? label.Text
                : view is Button button ? button.Text
                : view is InputView input ? input.Text : null;
            double font = view is Label l ? l.FontSize : view is Button b ? b.FontSize : 14;
            // Android measures the native view. Here a 10-character label at font 14 is 10 × 14 ×
            // 0.55 = 77 wide and 14 × 1.4 = 19.6 high.
            double width = (text?.Length ?? 0) * font * 0.55;
            double lines = 1;
            if (width > widthConstraint && widthConstraint > 0)
            {
                lines = Math.Ceiling(width / widthConstraint);
                width = widthConstraint;
            }
            double height = lines * font * 1.4;
            if (!(view is Label))
            {
                width += 16;
                height = Math.Max(height + 16, 48);
            }
            return new SizeRequest(new Size(width, height));
        }
    }

    /// <summary>
    /// Animation frames every 16 ms on the main loop while Forms has animations running.
    /// </summary>
    sealed class FrameTicker : Ticker
    {
        readonly MainLoop loop;
        int generation;

        public FrameTicker(MainLoop loop)
        {
            this.loop = loop;
        }

        protected override void EnableTimer()
        {
            int mine = ++generation;
            loop.StartTimer(TimeSpan.FromMilliseconds(16), () =>
            {
                if (mine == generation)
                    SendSignals();
                return mine == generation;
            });
        }

        protected override void DisableTimer() => generation++;
    }

    /// <summary>
    /// A phone screen of 360 x 640 dp at 3 pixels per dp, held upright as the app's activity is.
    /// </summary>
    sealed class PhoneInfo : DeviceInfo
    {
        public static readonly Size Screen = new Size(360, 640);

        public PhoneInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(Screen.Width * ScalingFactor, Screen.Height * ScalingFactor);

        public override Size ScaledScreenSize => Screen;

        public override double ScalingFactor => 3;
    }

    /// <summary>
    /// Android's system resources hold the Device.Styles; the host has none of them.
    /// </summary>
    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Application.Properties, kept in the user store like Android does.
    /// </summary>
    sealed class PropertyStore : IDeserializer
    {
        readonly string file;

        public PropertyStore(string storage)
        {
            file = Path.Combine(storage, "PropertyStore.forms");
        }

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(file))
                return Task.FromResult<IDictionary<string, object>>(null);
            using (FileStream stream = File.OpenRead(file))
                return Task.FromResult((IDictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            using (FileStream stream = File.Create(file))
                new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The application's isolated storage: a folder of the phone's home.
    /// </summary>
    sealed class UserStore : IIsolatedStorageFile
    {
        readonly string root;

        public UserStore(string root)
        {
            this.root = root;
        }

        string Full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }
}
