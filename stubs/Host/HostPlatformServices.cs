// The headless host stand-in: the platform services a phone's Xamarin.Forms platform gives (Forms.Init), with no renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SelriTor.Headless
{
    // The main thread is a queue: BeginInvokeOnMainThread and timer ticks wait in it until the host drains it.
    // Timers run on the host's own clock, which only moves when the host advances it.
    class HostPlatformServices : IPlatformServices
    {
        const int MaxStepsPerDrain = 10000;

        readonly object _lock = new object();
        readonly Queue<Action> _queue = new Queue<Action>();
        readonly List<HostTimer> _timers = new List<HostTimer>();
        readonly AutoResetEvent _queued = new AutoResetEvent(false);
        long _timerCount;
        int _mainThreadId = Environment.CurrentManagedThreadId;

        public TimeSpan Now { get; private set; }

        // As on a phone's UI thread, an await begun on the main thread resumes there (through the queue).
        readonly SynchronizationContext _context;

        public HostPlatformServices()
        {
            _context = new MainThreadContext(this);
        }

        class MainThreadContext : SynchronizationContext
        {
            readonly HostPlatformServices _services;

            public MainThreadContext(HostPlatformServices services)
            {
                _services = services;
            }

            public override void Post(SendOrPostCallback d, object state) => _services.BeginInvokeOnMainThread(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }

        public void Reset()
        {
            lock (_lock)
            {
                _queue.Clear();
                _timers.Clear();
                Now = TimeSpan.Zero;
            }
            _mainThreadId = Environment.CurrentManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(_context);
        }

        // Runs the queued work and the timers due now, in order, at most MaxStepsPerDrain steps. Returns how many ran.
        public int RunPending()
        {
            _mainThreadId = Environment.CurrentManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(_context);
            int steps = 0;
            while (steps < MaxStepsPerDrain)
            {
                Action action = null;
                HostTimer timer = null;
                lock (_lock)
                {
                    if (_queue.Count > 0)
                        action = _queue.Dequeue();
                    else
                    {
                        timer = NextTimer(Now);
                        if (timer != null)
                            _timers.Remove(timer);
                    }
                }
                if (action == null && timer == null)
                    break;
                steps++;
                if (action != null)
                {
                    action();
                    continue;
                }
                if (timer.Callback())
                {
                    lock (_lock)
                    {
                        timer.Due = Now + timer.Interval;
                        _timers.Add(timer);
                    }
                }
            }
            return steps;
        }

        // Moves the clock on by the given time, ticking every timer that falls due on the way.
        public int Advance(TimeSpan by)
        {
            TimeSpan end = Now + by;
            int ran = RunPending();
            int steps = ran;
            while (ran < MaxStepsPerDrain)
            {
                HostTimer next;
                lock (_lock)
                    next = NextTimer(end);
                if (next == null)
                    break;
                if (next.Due > Now)
                    Now = next.Due;
                ran = RunPending();
                steps += ran;
            }
            Now = end;
            return steps + RunPending();
        }

        // Drains until the condition holds, waiting for work other threads queue, for at most the timeout (real time).
        public bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (true)
            {
                RunPending();
                if (condition())
                    return true;
                TimeSpan left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                    return false;
                _queued.WaitOne(left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50));
            }
        }

        HostTimer NextTimer(TimeSpan dueBy)
        {
            HostTimer next = null;
            foreach (var timer in _timers)
            {
                if (timer.Due <= dueBy && (next == null || timer.Due < next.Due || (timer.Due == next.Due && timer.Order < next.Order)))
                    next = timer;
            }
            return next;
        }

        public bool IsInvokeRequired => Environment.CurrentManagedThreadId != _mainThreadId;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            lock (_lock)
                _queue.Enqueue(action);
            _queued.Set();
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            if (interval < TimeSpan.FromMilliseconds(1))
                interval = TimeSpan.FromMilliseconds(1);
            lock (_lock)
                _timers.Add(new HostTimer { Interval = interval, Callback = callback, Due = Now + interval, Order = _timerCount++ });
        }

        public Ticker CreateTicker() => new HostTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var text = new StringBuilder();
                foreach (var b in hash)
                    text.Append(b.ToString("x2"));
                return text.ToString();
            }
        }

        // Font sizes of an Android phone, in device-independent units.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        // Nothing is drawn here, so no image is fetched.
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            Task.FromException<Stream>(new NotSupportedException("The headless host shows no images."));

        public IIsolatedStorageFile GetUserStoreForApplication() => new HostStorage();

        public void OpenUriAction(Uri uri)
        {
        }

        public void QuitApplication()
        {
        }

        // Every view measures the same: there is no native control to ask.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 40));

        class HostTimer
        {
            public TimeSpan Interval;
            public Func<bool> Callback;
            public TimeSpan Due;
            public long Order;
        }
    }

    // No frames are drawn: animations jump to their end value.
    class HostTicker : Ticker
    {
        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
        }

        protected override void DisableTimer()
        {
        }
    }

    // An application store that keeps nothing: files never exist, writes go nowhere.
    class HostStorage : IIsolatedStorageFile
    {
        public Task CreateDirectoryAsync(string path) => Task.CompletedTask;

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(false);

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(DateTimeOffset.MinValue);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult(Stream.Null);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult(Stream.Null);
    }

    class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
