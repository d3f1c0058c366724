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
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public sealed class PhoneScreen
    {
        private const StringComparison IgnoreCase = StringComparison.OrdinalIgnoreCase;

        private static readonly PhoneSynchronizationContext _context = new PhoneSynchronizationContext();
        private static readonly List<object> _dialogs = new List<object>();
        private static readonly HttpClient _web = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private static bool _platformReady;
        private static int _pendingLoads;

        private readonly List<(ICommand Command, object Parameter)> _invoked = new List<(ICommand, object)>();
        private readonly Dictionary<WebView, WebViewSource> _loaded = new Dictionary<WebView, WebViewSource>();
        private readonly List<Node> _nodes = new List<Node>();
        private readonly List<WebView> _webViews = new List<WebView>();
        private List<Page> _chain = new List<Page>();
        private List<Page> _shown = new List<Page>();
        private TabbedPage _tabs;
        private Page _page;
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
                Device.Info = new PhoneDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
                DependencyService.Register<Covi.Services.Tracing.IBluetoothService, PhoneBluetooth>();
                System.Diagnostics.DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
                MessagingCenter.Subscribe<Page, AlertArguments>(_dialogs, Page.AlertSignalName, (page, args) => ShowDialog(args));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(_dialogs, Page.ActionSheetSignalName, (page, args) => ShowDialog(args));
                RxApp.MainThreadScheduler = new SynchronizationContextScheduler(_context);
            }

            BindThread();
            lock (_dialogs)
            {
                _dialogs.Clear();
            }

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
            if (_page == null)
            {
                return "(no page)\n";
            }

            var text = new StringBuilder();
            if (_tabs != null)
            {
                text.AppendLine("tabs: " + string.Join(" ", _tabs.Children.Select(c => c == _tabs.CurrentPage ? "[" + TabTitle(c) + "]" : TabTitle(c))));
            }

            text.AppendLine("== " + (string.IsNullOrEmpty(_page.Title) ? _page.GetType().Name : _page.Title) + " ==");
            foreach (var node in _nodes)
            {
                text.AppendLine(node.Line);
            }

            switch (TopDialog())
            {
                case AlertArguments alert:
                    text.AppendLine("[alert] " + (string.IsNullOrEmpty(alert.Title) ? "" : alert.Title + ": ") + alert.Message + (alert.Accept == null ? "" : $" [{alert.Accept}]") + $" [{alert.Cancel}]");
                    break;
                case ActionSheetArguments sheet:
                    text.AppendLine($"[sheet] {sheet.Title}:" + string.Concat(SheetButtons(sheet).Select(b => $" [{b}]")));
                    break;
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

        private static void ShowDialog(object args)
        {
            lock (_dialogs)
            {
                _dialogs.Add(args);
            }

            UiQueue.Touch();
        }

        private static object TopDialog()
        {
            lock (_dialogs)
            {
                return _dialogs.FirstOrDefault();
            }
        }

        private static void CloseDialog(object dialog, string choice)
        {
            lock (_dialogs)
            {
                _dialogs.Remove(dialog);
            }

            if (dialog is AlertArguments alert)
            {
                alert.SetResult(choice != null && choice == alert.Accept);
            }
            else if (dialog is ActionSheetArguments sheet)
            {
                sheet.SetResult(choice ?? sheet.Cancel);
            }
        }

        private static IEnumerable<string> SheetButtons(ActionSheetArguments sheet) =>
            (sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null);

        private static string TabTitle(Page page) =>
            !string.IsNullOrEmpty(page.Title) ? page.Title : (page as NavigationPage)?.RootPage?.Title ?? page.GetType().Name;

        private static T Match<T>(IEnumerable<T> items, Func<T, string> text, string query) where T : class
        {
            var list = items.Where(i => text(i) != null).ToList();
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

        private static string LabelText(Label label)
        {
            var text = label.FormattedText?.ToString() ?? label.Text;
            return label.TextType == TextType.Html && text != null ? WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim() : text;
        }

        private static string ImageName(Element element)
        {
            var source = element.GetType().GetProperty("Source")?.GetValue(element);
            var path = (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.OriginalString;
            if (path != null)
            {
                var name = Path.GetFileNameWithoutExtension(path);
                return name.Substring(name.LastIndexOf('.') + 1);
            }

            return ((IElementController)element).LogicalChildren.Select(ImageName).FirstOrDefault(n => n != null);
        }

        private string Execute(string line)
        {
            var space = line.IndexOf(' ');
            var command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1);
            switch (command)
            {
                case "":
                    return null;
                case "tap":
                    return Tap(rest.Trim());
                case "type":
                    return Type(rest);
                case "toggle":
                    return Toggle(rest.Trim());
                case "back":
                    return Back();
                case "tab":
                    return Tab(rest.Trim());
                case "web":
                    return Web(rest);
                case "quit":
                    Environment.Exit(0);
                    return null;
                default:
                    return $"unknown command \"{command}\" (tap, type, toggle, back, tab, web, quit)";
            }
        }

        private string Tap(string text)
        {
            if (text.Length == 0)
            {
                return "tap what?";
            }

            var dialog = TopDialog();
            if (dialog != null)
            {
                var buttons = dialog is AlertArguments alert ? new[] { alert.Accept, alert.Cancel } : SheetButtons((ActionSheetArguments)dialog);
                var choice = Match(buttons, b => b, text);
                if (choice == null)
                {
                    return $"no button \"{text}\" in the alert";
                }

                CloseDialog(dialog, choice);
                return null;
            }

            var node = Match(_nodes.Where(n => n.Element is Button || n.Element is ToolbarItem || n.Element is RadioButton || n.RowTap != null || TapOwner(n.Element) != null), n => n.Text, text);
            if (node == null)
            {
                // A radio without text of its own is named by the label before it.
                var label = Match(_nodes.Where(n => n.Element is Label), n => n.Text, text);
                var radio = label == null ? null : _nodes.Skip(_nodes.IndexOf(label)).Select(n => n.Element).OfType<RadioButton>().FirstOrDefault();
                if (radio == null)
                {
                    return $"no element \"{text}\"";
                }

                radio.IsChecked = true;
                return null;
            }

            var owner = TapOwner(node.Element);
            switch (node.Element)
            {
                case Button button:
                    if (!button.IsEnabled)
                    {
                        return $"button \"{button.Text}\" is disabled";
                    }

                    Track(button.Command, button.CommandParameter);
                    button.SendClicked();
                    break;
                case ToolbarItem item:
                    Track(item.Command, item.CommandParameter);
                    ((IMenuItemController)item).Activate();
                    break;
                case RadioButton radio when owner == null:
                    radio.IsChecked = true;
                    break;
                default:
                    if (owner == null)
                    {
                        node.RowTap();
                        break;
                    }

                    foreach (var gesture in owner.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    {
                        Track(gesture.Command, gesture.CommandParameter);
                        gesture.SendTapped(owner);
                    }

                    break;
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
            var target = inputs.Where(i => !string.IsNullOrEmpty(i.Placeholder)).OrderByDescending(i => i.Placeholder.Length)
                .FirstOrDefault(i => rest.StartsWith(i.Placeholder, IgnoreCase) && (rest.Length == i.Placeholder.Length || rest[i.Placeholder.Length] == ' '));
            string value;
            if (target != null)
            {
                value = rest.Length == target.Placeholder.Length ? "" : rest.Substring(target.Placeholder.Length + 1);
            }
            else if (_nodes.Where(n => n.Element is Label).OrderByDescending(n => n.Text?.Length ?? 0)
                .FirstOrDefault(n => !string.IsNullOrEmpty(n.Text) && rest.StartsWith(n.Text + " ", IgnoreCase)) is Node label
                && _nodes.Skip(_nodes.IndexOf(label)).Select(n => n.Element).OfType<InputView>().FirstOrDefault() is InputView named)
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
            var start = 0;
            if (text.Length > 0)
            {
                var label = Match(_nodes.Where(n => n.Element is Label), n => n.Text, text);
                if (label == null)
                {
                    return $"no label \"{text}\"";
                }

                start = _nodes.IndexOf(label);
            }

            switch (_nodes.Skip(start).Select(n => n.Element).FirstOrDefault(e => e is Switch || e is CheckBox))
            {
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return null;
                case CheckBox check:
                    check.IsChecked = !check.IsChecked;
                    return null;
                default:
                    return "no switch";
            }
        }

        private string Back()
        {
            var dialog = TopDialog();
            if (dialog != null)
            {
                CloseDialog(dialog, null);
                return null;
            }

            var main = Application.Current?.MainPage;
            var modal = main?.Navigation.ModalStack.LastOrDefault();
            if (modal != null && !modal.SendBackButtonPressed())
            {
                main.Navigation.PopModalAsync();
            }
            else if (modal == null)
            {
                main?.SendBackButtonPressed();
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
            var web = _webViews.FirstOrDefault(w => w.GetType().GetProperty("React")?.PropertyType == typeof(Action<string>) && w.GetType().GetProperty("React").CanWrite);
            var react = (Action<string>)web?.GetType().GetProperty("React").GetValue(web);
            if (react == null)
            {
                return "no web view listening";
            }

            react(message);
            return null;
        }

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

                var waiting = TopDialog() == null && (_busy || UiQueue.TimerDueWithin(1000) || _invoked.Any(c => !c.Command.CanExecute(c.Parameter)));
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
            var gone = _shown.Where(p => !_chain.Contains(p)).Reverse().ToList();
            var come = _chain.Where(p => !_shown.Contains(p)).ToList();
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
            foreach (var web in _webViews)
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
                    ((IWebViewController)web).ReloadRequested += (sender, args) => _loaded[web] = null;
                }

                _loaded[web] = web.Source;
                started = true;
                UiQueue.Post(() => Load(web, url));
            }

            return started;
        }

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
            _webViews.Clear();
            _chain = new List<Page>();
            _tabs = null;
            _page = null;
            _star = null;
            _busy = false;
            var main = Application.Current?.MainPage;
            for (var page = main?.Navigation.ModalStack.LastOrDefault() ?? main; page != null;)
            {
                _chain.Add(page);
                _page = page;
                if (page is TabbedPage tabs)
                {
                    _tabs ??= tabs;
                }

                page = (page as NavigationPage)?.CurrentPage ?? (page as TabbedPage)?.CurrentPage ?? (page as FlyoutPage)?.Detail;
            }

            if (_page == null)
            {
                return;
            }

            foreach (var item in _page.ToolbarItems)
            {
                Add(item, $"[toolbar {item.Text}]", item.Text, null);
            }

            if (_page.IsBusy)
            {
                Add(_page, "[busy]", null, null);
                _busy = true;
            }

            Walk(_page, null);
        }

        private void Walk(Element element, Action rowTap)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }

            var owner = element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() ? view : null;
            _star = owner ?? _star;
            switch (element)
            {
                case Label label:
                    var text = LabelText(label);
                    if (!string.IsNullOrEmpty(text))
                    {
                        Add(label, text, text, rowTap);
                    }

                    break;
                case InputView input:
                    var value = input is Entry { IsPassword: true } ? new string('•', input.Text?.Length ?? 0) : input.Text;
                    Add(input, $"[entry \"{input.Placeholder}\"] {value}", null, rowTap);
                    break;
                case Button button:
                    Add(button, $"[button {button.Text}]" + (button.IsEnabled ? "" : " (disabled)"), button.Text, rowTap);
                    break;
                case Switch toggle:
                    Add(toggle, toggle.IsToggled ? "[switch on]" : "[switch off]", null, rowTap);
                    break;
                case CheckBox check:
                    Add(check, check.IsChecked ? "[check x]" : "[check  ]", null, rowTap);
                    break;
                case RadioButton radio:
                    var content = radio.ContentAsString() ?? "";
                    Add(radio, (radio.IsChecked ? "(•) " : "( ) ") + content, content, rowTap);
                    return;
                case ActivityIndicator indicator when indicator.IsRunning:
                    Add(indicator, "[busy]", null, rowTap);
                    _busy = true;
                    break;
                case DatePicker date:
                    Add(date, $"[date {date.Date:yyyy-MM-dd}]", null, rowTap);
                    break;
                case WebView web:
                    Add(web, $"[web {(web.Source as UrlWebViewSource)?.Url}]", null, rowTap);
                    _webViews.Add(web);
                    break;
                case ListView list:
                    for (var i = 0; i < list.TemplatedItems.Count; i++)
                    {
                        var (index, cell) = (i, list.TemplatedItems[i]);
                        Action tap = () => list.NotifyRowTapped(index, cell);
                        if (cell is ViewCell viewCell)
                        {
                            Walk(viewCell.View, tap);
                        }
                        else if (cell is TextCell textCell)
                        {
                            Add(textCell, textCell.Text, textCell.Text, tap);
                        }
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
                Walk(child, rowTap);
            }

            if (owner != null && _star == owner)
            {
                var name = ImageName(owner) ?? owner.GetType().Name;
                Add(owner, $"[image {name}]", name, rowTap);
            }
        }

        private void Add(Element element, string line, string text, Action rowTap)
        {
            if (_star != null)
            {
                line = "*" + line;
                _star = null;
            }

            _nodes.Add(new Node { Element = element, Line = line, Text = text, RowTap = rowTap });
        }

        private sealed class Node
        {
            public Element Element { get; set; }

            public string Line { get; set; }

            public string Text { get; set; }

            public Action RowTap { get; set; }
        }
    }
}
