// Stand-in for the phone: its renderer, which shows the current page as text and carries out typed lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reactive.Concurrency;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Covi.Features.Controls.HybridWebView;
using FFImageLoading.Forms;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public sealed class PhoneScreen
    {
        private const StringComparison IgnoreCase = StringComparison.OrdinalIgnoreCase;

        private static readonly PhoneSynchronizationContext _context = new PhoneSynchronizationContext();
        private static readonly List<AlertArguments> _alerts = new List<AlertArguments>();
        private static readonly HttpClient _web = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private static bool _platformReady;
        private static int _pendingLoads;

        private readonly List<(ICommand Command, object Parameter)> _invoked = new List<(ICommand, object)>();
        private readonly Dictionary<WebView, WebViewSource> _loaded = new Dictionary<WebView, WebViewSource>();
        private readonly List<Node> _nodes = new List<Node>();
        private List<Page> _chain = new List<Page>();
        private List<Page> _shown = new List<Page>();
        private TabbedPage _tabs;
        private View _star;
        private bool _busy;

        private PhoneScreen()
        {
        }

        public static PhoneScreen Start(Func<Application> createApp)
        {
            if (!_platformReady)
            {
                _platformReady = true;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Xamarin.Forms.Xaml.Extensions).TypeHandle);
                Device.PlatformServices = new PhonePlatform();
                DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
                DependencyService.Register<Covi.Services.Tracing.IBluetoothService, PhoneBluetooth>();
                System.Diagnostics.DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
                // Alerts that a real phone shows as dialogs are only queued here; Render prints
                // the first one, and Tap or Back answers it.
                MessagingCenter.Subscribe<Page, AlertArguments>(_alerts, Page.AlertSignalName, (page, alert) => _alerts.Add(alert));
                RxApp.MainThreadScheduler = new SynchronizationContextScheduler(_context);
            }

            BindThread();
            _alerts.Clear();
            var screen = new PhoneScreen();
            var app = createApp();
            Application.Current = app;
            app.SendStart();
            if (!screen.WaitIdle())
            {
                Console.WriteLine("(still busy)");
            }

            return screen;
        }

        public string Render()
        {
            Scan();
            var page = _chain.LastOrDefault();
            if (page == null)
            {
                return "(no page)\n";
            }

            var text = new StringBuilder();
            if (_tabs != null)
            {
                text.AppendLine("tabs: " + string.Join(" ", _tabs.Children.Select(c => c == _tabs.CurrentPage ? "[" + TabTitle(c) + "]" : TabTitle(c))));
            }

            text.AppendLine("== " + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title) + " ==");
            foreach (var node in _nodes)
            {
                text.AppendLine(node.Line);
            }

            if (_alerts.FirstOrDefault() is AlertArguments alert)
            {
                text.AppendLine("[alert] " + (string.IsNullOrEmpty(alert.Title) ? "" : alert.Title + ": ") + alert.Message + (alert.Accept == null ? "" : $" [{alert.Accept}]") + $" [{alert.Cancel}]");
            }

            return text.ToString();
        }

        public string Run(string line)
        {
            BindThread();
            _invoked.Clear();
            string error;
            try
            {
                Scan();
                error = Execute(line.TrimStart().TrimEnd('\r', '\n'));
            }
            catch (Exception e)
            {
                error = "[crash] " + e;
            }

            var idle = WaitIdle();
            return (idle ? "" : "(still busy)\n") + (error == null ? "" : error + "\n") + Render();
        }

        private static void BindThread()
        {
            UiQueue.Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(_context);
        }

        private static void CloseAlert(string choice)
        {
            var alert = _alerts[0];
            _alerts.RemoveAt(0);
            alert.SetResult(choice != null && choice == alert.Accept);
        }

        private static string TabTitle(Page page) =>
            !string.IsNullOrEmpty(page.Title) ? page.Title : (page as NavigationPage)?.RootPage?.Title ?? page.GetType().Name;

        private static T Match<T>(IEnumerable<T> items, Func<T, string> text, string query) where T : class
        {
            var list = items.Where(i => text(i) != null).ToList();
            // An exact match, trimmed and ignoring case, wins over the first item that only
            // contains the query.
            return list.FirstOrDefault(i => text(i).Trim().Equals(query, IgnoreCase)) ?? list.FirstOrDefault(i => text(i).Contains(query, IgnoreCase));
        }

        private static View TapOwner(Element element)
        {
            for (var e = element; e != null && !(e is Page); e = e.Parent)
            {
                if (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                {
                    return view;
                }
            }

            return null;
        }

        private static string ImageName(Element element)
        {
            var source = (element as CachedImage)?.Source;
            var path = (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.OriginalString;
            if (path != null)
            {
                var name = Path.GetFileNameWithoutExtension(path);
                // Keeps the part after the last dot of the name without its extension, so
                // icons.home.png gives home.
                return name.Substring(name.LastIndexOf('.') + 1);
            }

            return ((IElementController)element).LogicalChildren.Select(ImageName).FirstOrDefault(n => n != null);
        }

        private string Execute(string line)
        {
            var space = line.IndexOf(' ');
            var rest = space < 0 ? "" : line.Substring(space + 1);
            var command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            return command switch
            {
                "" => null,
                "tap" => Tap(rest.Trim()),
                "type" => Type(rest),
                "toggle" => Toggle(rest.Trim()),
                "back" => Back(),
                "tab" => Tab(rest.Trim()),
                "web" => Web(rest),
                _ => $"unknown command \"{command}\" (tap, type, toggle, back, tab, web, quit)",
            };
        }

        private Node LabelNode(string text) => Match(_nodes.Where(n => n.Element is Label), n => n.Text, text);

        private T After<T>(Node node) => _nodes.Skip(_nodes.IndexOf(node)).Select(n => n.Element).OfType<T>().FirstOrDefault();

        private string Tap(string text)
        {
            if (_alerts.FirstOrDefault() is AlertArguments alert)
            {
                var choice = Match(new[] { alert.Accept, alert.Cancel }, b => b, text);
                if (choice == null)
                {
                    return $"no button \"{text}\" in the alert";
                }

                CloseAlert(choice);
                return null;
            }

            var node = Match(_nodes.Where(n => n.Element is Button || TapOwner(n.Element) != null), n => n.Text, text);
            if (node == null)
            {
                // A radio without text of its own is named by the label before it.
                var label = LabelNode(text);
                var radio = label == null ? null : After<RadioButton>(label);
                if (radio == null)
                {
                    return $"no element \"{text}\"";
                }

                radio.IsChecked = true;
            }
            else if (node.Element is Button button)
            {
                if (!button.IsEnabled)
                {
                    return $"button \"{button.Text}\" is disabled";
                }

                Track(button.Command, button.CommandParameter);
                button.SendClicked();
            }
            else
            {
                var owner = TapOwner(node.Element);
                foreach (var gesture in owner.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                {
                    Track(gesture.Command, gesture.CommandParameter);
                    gesture.SendTapped(owner);
                }
            }

            return null;
        }

        private void Track(ICommand command, object parameter)
        {
            if (command != null && command.CanExecute(parameter))
            {
                _invoked.Add((command, parameter));
            }
        }

        private string Type(string rest)
        {
            var inputs = _nodes.Select(n => n.Element).OfType<InputView>().ToList();
            // The longest placeholder that starts the line and is followed by a space or the end
            // wins: with placeholders Name and Name 2, "type Name 2 x" puts x into Name 2.
            var target = inputs.Where(i => !string.IsNullOrEmpty(i.Placeholder)).OrderByDescending(i => i.Placeholder.Length)
                .FirstOrDefault(i => rest.StartsWith(i.Placeholder, IgnoreCase) && (rest.Length == i.Placeholder.Length || rest[i.Placeholder.Length] == ' '));
            string value;
            if (target != null)
            {
                value = rest.Length == target.Placeholder.Length ? "" : rest.Substring(target.Placeholder.Length + 1);
            }
            else if (_nodes.Where(n => n.Element is Label).OrderByDescending(n => n.Text.Length).FirstOrDefault(n => rest.StartsWith(n.Text + " ", IgnoreCase)) is Node label
                && After<InputView>(label) is InputView named)
            {
                // An entry without a placeholder is named by the label before it.
                target = named;
                value = rest.Substring(label.Text.Length + 1);
            }
            else
            {
                var space = rest.IndexOf(' ');
                var key = space < 0 ? rest : rest.Substring(0, space);
                value = space < 0 ? "" : rest.Substring(space + 1);
                target = inputs.FirstOrDefault(i => i.Placeholder?.StartsWith(key, IgnoreCase) == true) ?? inputs.FirstOrDefault(i => i.Placeholder?.Contains(key, IgnoreCase) == true);
                if (target == null)
                {
                    return $"no entry \"{key}\"";
                }
            }

            target.Text = value;
            return null;
        }

        private string Toggle(string text)
        {
            var label = text.Length == 0 ? _nodes.FirstOrDefault() : LabelNode(text);
            if (label == null)
            {
                return $"no label \"{text}\"";
            }

            var toggle = After<Switch>(label);
            if (toggle == null)
            {
                return "no switch";
            }

            toggle.IsToggled = !toggle.IsToggled;
            return null;
        }

        private string Back()
        {
            var main = Application.Current?.MainPage;
            var modal = main?.Navigation.ModalStack.LastOrDefault();
            if (_alerts.Count > 0)
            {
                CloseAlert(null);
            }
            else if (modal == null)
            {
                main?.SendBackButtonPressed();
            }
            else if (!modal.SendBackButtonPressed())
            {
                main.Navigation.PopModalAsync();
            }

            return null;
        }

        private string Tab(string title)
        {
            var page = _tabs == null ? null : Match(_tabs.Children, TabTitle, title);
            if (page == null)
            {
                return $"no tab \"{title}\"";
            }

            _tabs.CurrentPage = page;
            return null;
        }

        private string Web(string message)
        {
            var react = _nodes.Select(n => n.Element).OfType<HybridWebView>().Select(w => w.React).FirstOrDefault(r => r != null);
            if (react == null)
            {
                return "no web view listening";
            }

            react(message);
            return null;
        }

        /// <summary>
        /// A phone never waits like this. A typed line returns only when no queued item or newly
        /// shown page or web view is left, no HTTP request or page load is open, and at least 150
        /// on UiQueue.Now's clock have passed since its last activity. Unless an alert is open, no
        /// busy indicator may be running and no command tapped during the line may have become
        /// unable to execute. After more than 20000 on that clock, it gives up and returns false.
        /// </summary>
        private bool WaitIdle()
        {
            var start = UiQueue.Now;
            UiQueue.Touch();
            while (true)
            {
                if (UiQueue.RunOne())
                {
                    continue;
                }

                Scan();
                if (ShowPages() | LoadWebViews())
                {
                    continue;
                }

                var waiting = _alerts.Count == 0 && (_busy || _invoked.Any(c => !c.Command.CanExecute(c.Parameter)));
                if (!waiting && HttpWatch.InFlight == 0 && Volatile.Read(ref _pendingLoads) == 0 && UiQueue.Now - UiQueue.LastActivity >= 150)
                {
                    return true;
                }

                if (UiQueue.Now - start > 20000)
                {
                    return false;
                }

                UiQueue.Wait(50);
            }
        }

        private bool ShowPages()
        {
            var gone = _shown.Except(_chain).Reverse().ToList();
            var come = _chain.Except(_shown).ToList();
            _shown = _chain;
            foreach (var page in gone)
            {
                UiQueue.Post(page.SendDisappearing);
            }

            foreach (var page in come)
            {
                UiQueue.Post(() =>
                {
                    page.IsPlatformEnabled = true;
                    page.SendAppearing();
                });
            }

            return gone.Count + come.Count > 0;
        }

        private bool LoadWebViews()
        {
            var started = false;
            foreach (var web in _nodes.Select(n => n.Element).OfType<WebView>())
            {
                var url = (web.Source as UrlWebViewSource)?.Url;
                if (url == null || (_loaded.TryGetValue(web, out var loaded) && loaded == web.Source))
                {
                    continue;
                }

                if (!_loaded.ContainsKey(web))
                {
                    ((IWebViewController)web).EvaluateJavaScriptRequested += script =>
                    {
                        Console.WriteLine("[web-in] " + script);
                        return Task.FromResult("true");
                    };
                }

                _loaded[web] = web.Source;
                started = true;
                UiQueue.Post(() => Load(web, url));
            }

            return started;
        }

        /// <summary>
        /// Unlike a real web view, nothing is rendered. The URL is fetched once, within the
        /// client's 5 s timeout, and only success or failure of the status code is reported through
        /// Navigated. A handler that cancels Navigating stops the fetch.
        /// </summary>
        private static void Load(WebView web, string url)
        {
            var source = web.Source;
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
            ((IWebViewController)web).SendNavigating(navigating);
            if (navigating.Cancel)
            {
                return;
            }

            Interlocked.Increment(ref _pendingLoads);
            Task.Run(async () =>
            {
                var result = WebNavigationResult.Failure;
                try
                {
                    using var response = await _web.GetAsync(url);
                    result = response.IsSuccessStatusCode ? WebNavigationResult.Success : WebNavigationResult.Failure;
                }
                catch (Exception)
                {
                }

                UiQueue.Post(() =>
                {
                    Interlocked.Decrement(ref _pendingLoads);
                    ((IWebViewController)web).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, result));
                });
            });
        }

        private void Scan()
        {
            _nodes.Clear();
            _chain = new List<Page>();
            _tabs = null;
            _star = null;
            _busy = false;
            var main = Application.Current?.MainPage;
            // Follows the top modal page, or the main page, down through each NavigationPage's or
            // TabbedPage's current page. Only the last page is drawn, and the first TabbedPage
            // supplies the tabs line.
            for (var page = main?.Navigation.ModalStack.LastOrDefault() ?? main; page != null; page = (page as NavigationPage)?.CurrentPage ?? (page as TabbedPage)?.CurrentPage)
            {
                _chain.Add(page);
                _tabs ??= page as TabbedPage;
            }

            if (_chain.Count > 0)
            {
                Walk(_chain.Last());
            }
        }

        private void Walk(Element element)
        {
            if (element is VisualElement { IsVisible: false })
            {
                return;
            }

            // A view with a tap gesture puts * on the first line drawn inside it. If nothing
            // inside draws a line, the view itself is listed as an image, named after its first
            // image file or, failing that, its type.
            var owner = element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() ? view : null;
            _star = owner ?? _star;
            switch (element)
            {
                case Label label:
                    var text = label.TextType == TextType.Html && label.Text != null ? WebUtility.HtmlDecode(Regex.Replace(label.Text, "<[^>]*>", "")).Trim() : label.Text;
                    if (!string.IsNullOrEmpty(text))
                    {
                        Add(label, text, text);
                    }

                    break;
                case InputView input:
                    var value = input is Entry { IsPassword: true } ? new string('•', input.Text?.Length ?? 0) : input.Text;
                    Add(input, $"[entry \"{input.Placeholder}\"] {value}");
                    break;
                case Button button:
                    Add(button, $"[button {button.Text}]" + (button.IsEnabled ? "" : " (disabled)"), button.Text);
                    break;
                case Switch toggle:
                    Add(toggle, toggle.IsToggled ? "[switch on]" : "[switch off]");
                    break;
                case RadioButton radio:
                    Add(radio, radio.IsChecked ? "(•)" : "( )");
                    return;
                case ActivityIndicator indicator when indicator.IsRunning:
                    Add(indicator, "[busy]");
                    _busy = true;
                    break;
                case DatePicker date:
                    Add(date, $"[date {date.Date:yyyy-MM-dd}]");
                    break;
                case WebView web:
                    Add(web, $"[web {(web.Source as UrlWebViewSource)?.Url}]");
                    break;
                case ListView list:
                    foreach (var cell in list.TemplatedItems.OfType<ViewCell>())
                    {
                        Walk(cell.View);
                    }

                    return;
            }

            var children = ((IElementController)element).LogicalChildren.OfType<VisualElement>();
            if (element is Grid)
            {
                children = children.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn);
            }

            foreach (var child in children.ToList())
            {
                Walk(child);
            }

            if (owner != null && _star == owner)
            {
                var name = ImageName(owner) ?? owner.GetType().Name;
                Add(owner, $"[image {name}]", name);
            }
        }

        private void Add(Element element, string line, string text = null)
        {
            if (_star != null)
            {
                line = "*" + line;
                _star = null;
            }

            _nodes.Add(new Node(element, line, text));
        }

        private sealed record Node(Element Element, string Line, string Text);
    }
}
