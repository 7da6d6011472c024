// Part of the stand-in phone (stubs/TrackMe.Host, see README): what the Android head hands to
// Xamarin.Forms, so that the app runs headless on this machine.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LanraNia.Core.UI.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

[assembly: Dependency(typeof(TrackMe.Host.StatusBar))]

namespace TrackMe.Host
{
    /// <summary>
    /// The main thread's loop: posted work and BeginInvokeOnMainThread wait here until Pump runs
    /// them; async void methods count as pending until they end. Timer ticks run here too but
    /// don't keep the loop busy.
    /// </summary>
    public class MainLoop : SynchronizationContext
    {
        private readonly BlockingCollection<(Action Action, bool Tick)> _Queue = new BlockingCollection<(Action, bool)>();
        private int _Operations;

        public Thread Thread { get; } = Thread.CurrentThread;

        public override void Post(SendOrPostCallback d, object state) => _Queue.Add((() => d(state), false));

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public override void OperationStarted() => Interlocked.Increment(ref _Operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref _Operations);

        public void Invoke(Action action, bool tick = false) => _Queue.Add((action, tick));

        /// <summary>
        /// Runs queued work until nothing has been queued or pending for a short while.
        /// </summary>
        public void Pump(int settleMilliseconds = 150, int timeoutMilliseconds = 15000)
        {
            var started = Environment.TickCount64;
            var idleSince = Environment.TickCount64;
            while (Environment.TickCount64 - started < timeoutMilliseconds)
            {
                if (_Queue.TryTake(out var item, 20))
                {
                    item.Action();
                    if (!item.Tick)
                        idleSince = Environment.TickCount64;
                }
                else if (Volatile.Read(ref _Operations) > 0)
                    idleSince = Environment.TickCount64;
                else if (Environment.TickCount64 - idleSince >= settleMilliseconds)
                    return;
            }

        }
    }

    /// <summary>Animations jump to their end: there is no screen to draw them on.</summary>
    public class StandInTicker : Ticker
    {
        public override bool SystemEnabled => false;

        protected override void DisableTimer() { }

        protected override void EnableTimer() { }
    }

    public class PlatformServices : IPlatformServices
    {
        private readonly MainLoop _Loop;

        public PlatformServices(MainLoop loop)
        {
            _Loop = loop;
        }

        public bool IsInvokeRequired => Thread.CurrentThread != _Loop.Thread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public void BeginInvokeOnMainThread(Action action) => _Loop.Invoke(action);

        public Ticker CreateTicker() => new StandInTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        /// <summary>
        /// Sizes are fixed for every element type; targetElementType and useOldSizes are ignored.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        /// <summary>
        /// Every name gives Color.Default, where Android looks up a platform colour.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
                return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
        }

        /// <summary>
        /// Throws, so nothing here has isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// Only prints the link; nothing is opened.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[open {uri}]");

        /// <summary>
        /// Ticks are queued on the main loop and run only while Pump runs, so ticks that fall
        /// between commands pile up and run together at the next command.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _Loop.Invoke(() =>
            {
                if (!callback())
                    timer.Dispose();
            }, true), null, interval, interval);
        }

        /// <summary>
        /// Does nothing: the host keeps running.
        /// </summary>
        public void QuitApplication() { }

        /// <summary>
        /// Every view measures 100 by 20, whatever its content and constraints.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
    }

    public class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>The phone's status bar: it remembers the colour it was given.</summary>
    public class StatusBar : IStatusBarPlatformSpecific
    {
        public static Color Color { get; private set; } = Color.Default;

        public void SetStatusBarColor(Color color)
        {
            Color = color;
        }
    }
}
