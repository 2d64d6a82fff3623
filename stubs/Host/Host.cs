// The headless host stand-in: starts Xamarin.Forms as a phone's platform would, shows the app's pages to no screen,
// answers its alerts and runs its main-thread work when drained.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SelriTor.Headless
{
    // What an alert or action sheet showed, and the button the host answered with.
    public class Alert
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public List<string> Buttons { get; set; }
        public string Answer { get; set; }
    }

    public static class Host
    {
        static readonly object Subscriber = new object();
        static HostPlatformServices _services;
        static Application _app;
        static List<Page> _shown = new List<Page>();
        static bool _updateQueued;

        // Every alert and action sheet shown since Init, in order.
        public static List<Alert> Alerts { get; } = new List<Alert>();

        // The buttons the user taps next, one per alert or action sheet. With none queued, an alert is answered with its
        // accept button (or its only button), an action sheet with its first button (or cancel).
        public static Queue<string> Answers { get; } = new Queue<string>();

        // The card form (the Android head's IPayment), registered with DependencyService.
        public static HostPayment Payment { get; } = new HostPayment();

        // A push message arrives, as the phone's platform hands a received one to the push plugin.
        public static void ReceivePush(IDictionary<string, object> data)
        {
            ((PushNotificationReceiver)CrossFirebasePushNotification.Current).Receive(data);
        }

        // Sets the platform up before any Forms object is made (call it before new App()). Calling it again keeps the
        // platform and starts over: empty main-thread queue, no timers, clock at zero, no alerts or answers.
        public static void Init()
        {
            if (_services == null)
            {
                _services = new HostPlatformServices();
                Device.PlatformServices = _services;
                DependencyService.RegisterSingleton<ISystemResourcesProvider>(new HostSystemResources());
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.RegisterSingleton<SelriTor.Dependency.IPayment>(Payment);
                MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, OnAlert);
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(Subscriber, Page.ActionSheetSignalName, OnActionSheet);
            }
            _services.Reset();
            Detach();
            lock (Alerts)
            {
                Alerts.Clear();
                Answers.Clear();
            }
            lock (Payment.Opened)
                Payment.Opened.Clear();
        }

        // Shows the current application's pages and runs the main-thread work and the timers due now.
        public static int RunPending()
        {
            Attach();
            return _services.RunPending();
        }

        // Moves the clock on, running the work and ticking the timers that fall due on the way.
        public static int Advance(TimeSpan by)
        {
            Attach();
            return _services.Advance(by);
        }

        // Runs main-thread work as it comes (from other threads too) until the condition holds or the timeout passes.
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            Attach();
            return _services.RunUntil(condition, timeout);
        }

        // The page the user sees: the top modal page or the main page, through flyout detail and navigation stacks.
        public static Page CurrentPage
        {
            get
            {
                var app = Application.Current;
                return app == null ? null : Visible(Root(app));
            }
        }

        // The shown page as text: its type and title, then the texts on it, one a line.
        public static string Describe() => Describe(CurrentPage);

        public static string Describe(Page page)
        {
            if (page == null)
                return "(no page)";
            var text = new StringBuilder();
            text.Append(page.GetType().Name);
            if (!string.IsNullOrEmpty(page.Title))
                text.Append(": ").Append(page.Title);
            text.AppendLine();
            AddTexts(page, text);
            return text.ToString();
        }

        static void AddTexts(Element element, StringBuilder text)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    AddLine(text, "Label", label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text, null);
                    break;
                case Button button:
                    AddLine(text, "Button", button.Text, null);
                    break;
                case Entry entry:
                    AddLine(text, "Entry", entry.Text, entry.Placeholder);
                    break;
                case Editor editor:
                    AddLine(text, "Editor", editor.Text, editor.Placeholder);
                    break;
                case SearchBar search:
                    AddLine(text, "SearchBar", search.Text, search.Placeholder);
                    break;
                case Picker picker:
                    AddLine(text, "Picker", picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : null, picker.Title);
                    break;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                AddTexts(child, text);
        }

        static void AddLine(StringBuilder text, string kind, string value, string placeholder)
        {
            if (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(placeholder))
                return;
            text.Append("  ").Append(kind).Append(": ").Append(value);
            if (string.IsNullOrEmpty(value))
                text.Append('[').Append(placeholder).Append(']');
            text.AppendLine();
        }

        static void OnAlert(Page page, AlertArguments arguments)
        {
            var buttons = new List<string>();
            if (arguments.Accept != null)
                buttons.Add(arguments.Accept);
            if (arguments.Cancel != null)
                buttons.Add(arguments.Cancel);
            string answer = Record(arguments.Title, arguments.Message, buttons, arguments.Accept ?? arguments.Cancel);
            _services.BeginInvokeOnMainThread(() => arguments.SetResult(answer != null && answer == arguments.Accept));
        }

        static void OnActionSheet(Page page, ActionSheetArguments arguments)
        {
            var buttons = new List<string>();
            if (arguments.Destruction != null)
                buttons.Add(arguments.Destruction);
            if (arguments.Buttons != null)
                buttons.AddRange(arguments.Buttons);
            if (arguments.Cancel != null)
                buttons.Add(arguments.Cancel);
            string answer = Record(arguments.Title, null, buttons, arguments.Buttons?.FirstOrDefault() ?? arguments.Cancel);
            _services.BeginInvokeOnMainThread(() => arguments.SetResult(answer));
        }

        static string Record(string title, string message, List<string> buttons, string defaultAnswer)
        {
            lock (Alerts)
            {
                string answer = Answers.Count > 0 ? Answers.Dequeue() : defaultAnswer;
                Alerts.Add(new Alert { Title = title, Message = message, Buttons = buttons, Answer = answer });
                return answer;
            }
        }

        // Follows Application.Current: its pages are shown from now on.
        static void Attach()
        {
            var app = Application.Current;
            if (app == _app)
                return;
            Detach();
            _app = app;
            if (app == null)
                return;
            app.PropertyChanged += OnAppPropertyChanged;
            app.DescendantAdded += OnPagesChanged;
            app.DescendantRemoved += OnPagesChanged;
            app.ModalPushed += OnPagesChanged;
            app.ModalPopped += OnPagesChanged;
            QueueUpdate();
        }

        static void Detach()
        {
            if (_app != null)
            {
                _app.PropertyChanged -= OnAppPropertyChanged;
                _app.DescendantAdded -= OnPagesChanged;
                _app.DescendantRemoved -= OnPagesChanged;
                _app.ModalPushed -= OnPagesChanged;
                _app.ModalPopped -= OnPagesChanged;
            }
            _app = null;
            _shown = new List<Page>();
            _updateQueued = false;
        }

        static void OnAppPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
                QueueUpdate();
        }

        static void OnPagesChanged(object sender, EventArgs e) => QueueUpdate();

        // Like a renderer, the host shows the change on the main thread, once the navigation is done.
        static void QueueUpdate()
        {
            if (_updateQueued)
                return;
            _updateQueued = true;
            _services.BeginInvokeOnMainThread(Update);
        }

        // Marks every page of the app as having a platform (which lets parked alerts through), then raises Appearing
        // on the pages that came into view and Disappearing on those that left it.
        static void Update()
        {
            _updateQueued = false;
            if (_app == null)
                return;
            Enable(_app.MainPage);
            if (_app.MainPage != null)
            {
                foreach (var modal in _app.MainPage.Navigation.ModalStack)
                    Enable(modal);
            }
            var shown = new List<Page>();
            OnScreen(Root(_app), shown);
            for (int i = _shown.Count - 1; i >= 0; i--)
            {
                if (!shown.Contains(_shown[i]))
                    _shown[i].SendDisappearing();
            }
            var before = _shown;
            _shown = shown;
            foreach (var page in shown)
            {
                if (!before.Contains(page))
                    page.SendAppearing();
            }
        }

        static void Enable(Element element)
        {
            if (element == null)
                return;
            if (element is VisualElement visual && !visual.IsPlatformEnabled)
                visual.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Enable(child);
        }

        static Page Root(Application app)
        {
            var main = app.MainPage;
            if (main == null)
                return null;
            var modals = main.Navigation.ModalStack;
            return modals.Count > 0 ? modals[modals.Count - 1] : main;
        }

        // The pages on screen, outermost first: a flyout page shows its flyout and its detail.
        static void OnScreen(Page page, List<Page> shown)
        {
            if (page == null)
                return;
            shown.Add(page);
            if (page is FlyoutPage flyout)
            {
                OnScreen(flyout.Flyout, shown);
                OnScreen(flyout.Detail, shown);
            }
            else if (page is IPageContainer<Page> container)
                OnScreen(container.CurrentPage, shown);
        }

        static Page Visible(Page page)
        {
            if (page is FlyoutPage flyout && flyout.Detail != null)
                return Visible(flyout.Detail);
            if (page is IPageContainer<Page> container && container.CurrentPage != null)
                return Visible(container.CurrentPage);
            return page;
        }
    }
}
