/*
 * Opens an authentication URL in an external desktop browser or in an embedded WebView2 window,
 * and later closes what it opened. The external path reads the system's handler for "htm" files
 * and picks a launcher by matching substrings of that path. It then stores the started Process and
 * a process name, which CloseDefaultBrowser relies on later. If the started process has already
 * exited, closing falls back to searching running processes with that name for a window whose
 * title contains the given text. The WebView2 path builds its window on the WPF dispatcher, and
 * the window closing and its browser process exiting both surface as BrowserClosedEvent.
 */
using System.Diagnostics;
using System.Windows;
using Microsoft.Web.WebView2.Core;
using Evdanor.ApiAuthentication.Interfaces;
using Evdanor.ApiAuthentication.Views.Controls;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Enums.Api;

namespace Evdanor.ApiAuthentication.Helper
{
    public class BrowserHelper : IBrowserHelper
    {
        private readonly ILogger _log;
        private readonly IDefaultApplicationHelper _defaultApplicationHelper;
        private readonly IRegistryHelper _registryHelper;

        /// <summary>
        /// Set by the launch methods and read by CloseDefaultBrowser. Branches that start a process
        /// without storing the result leave any earlier value in place.
        /// </summary>
        private Process _defaultBrowserProcess;
        /// <summary>
        /// Process name used by the title-based fallback search in
        /// CloseBrowserWindowOfExitedProcess. It is null when the handler is unknown or the URL
        /// went to the shell.
        /// </summary>
        private string _defaultBrowserProcessName;
        /// <summary>
        /// Created by StartWebView2Browser and used by CloseWebView2Browser, so a close must follow
        /// a start or it dereferences null.
        /// </summary>
        private WebView2BrowserControl _webView2BrowserControl;

        /// <summary>
        /// Base folder only; the public property adds the profile subfolder.
        /// </summary>
        private string _webView2UserDataFolderPath;

        public string Profile { get; set; }

        /// <summary>
        /// Each profile gets its own subfolder, e.g. base "C:\Data" with Profile "Work" gives
        /// "C:\Data\Work". With an empty Profile the base is returned as is.
        /// </summary>
        public string WebView2UserDataFolderPath
        {
            get
            {
                if (!string.IsNullOrEmpty(Profile)) return Path.Combine(_webView2UserDataFolderPath, Profile);
                return _webView2UserDataFolderPath;
            }
            set => _webView2UserDataFolderPath = value;
        }

        /// <summary>
        ///     Only effective if the WebView2 browser is used.
        /// </summary>
        public bool EnableWebView2CertificateSelection { get; set; }

        /// <summary>
        ///     Only effective if the WebView2 browser is used and
        ///     <see cref="EnableWebView2CertificateSelection" /> is set true.
        /// </summary>
        public int SelectedWebView2CertificateIndex { get; set; }

        public event EventHandler BrowserClosedEvent;

        /// <summary>
        /// The overloads differ only in which helpers the caller supplies; any helper not passed is
        /// created from the logger. A null argument throws a plain Exception, not
        /// ArgumentNullException.
        /// </summary>
        public BrowserHelper(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _defaultApplicationHelper = new DefaultApplicationHelper(_log);
            _registryHelper = new RegistryHelper(_log);
        }

        public BrowserHelper(ILogger logger, IDefaultApplicationHelper defaultApplicationHelper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _defaultApplicationHelper = defaultApplicationHelper ?? throw new Exception("IDefaultApplicationHelper not initialized!");
            _registryHelper = new RegistryHelper(_log);
        }

        public BrowserHelper(ILogger logger, IDefaultApplicationHelper defaultApplicationHelper, IRegistryHelper registryHelper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _defaultApplicationHelper = defaultApplicationHelper ?? throw new Exception("IDefaultApplicationHelper not initialized!");
            _registryHelper = registryHelper ?? throw new Exception("IRegistryHelper not initialized!");
        }

        /// <summary>
        /// Both outs stay Unknown/null when no "htm" handler is found or no substring matches.
        /// Matching is case-insensitive through ToLower. "msedge" is tested before "edge" because
        /// every msedge path also contains "edge": e.g. "...\msedge.exe" yields MsEdge and process
        /// name "msedge".
        /// </summary>
        public void GetDefaultBrowser(out string defaultBrowserProcessName, out BrowserName browserName)
        {
            defaultBrowserProcessName = null;
            browserName = BrowserName.Unknown;
            var defaultApplication = _defaultApplicationHelper.GetDefaultApplication("htm");
            if (defaultApplication == null) return;
            if (defaultApplication.ToLower().Contains("chrome")) browserName = BrowserName.Chrome;
            else if (defaultApplication.ToLower().Contains("msedge")) browserName = BrowserName.MsEdge;
            else if (defaultApplication.ToLower().Contains("edge")) browserName = BrowserName.Edge;
            else if (defaultApplication.ToLower().Contains("firefox")) browserName = BrowserName.Firefox;
            else if (defaultApplication.ToLower().Contains("iexplore")) browserName = BrowserName.IExplore;
            else if (defaultApplication.ToLower().Contains("opera")) browserName = BrowserName.Opera;
            else if (defaultApplication.ToLower().Contains("brave")) browserName = BrowserName.Brave;

            defaultBrowserProcessName = GetBrowserProcessName(browserName);
        }

        /// <summary>
        /// Returns the name Process.GetProcessesByName expects, without ".exe". Unknown and any
        /// unlisted value yield null.
        /// </summary>
        private string GetBrowserProcessName(BrowserName browserName)
        {
            string defaultBrowserProcessName = null;
            switch (browserName)
            {
                case BrowserName.Brave:
                    defaultBrowserProcessName = "brave";
                    break;

                case BrowserName.Chrome:
                    defaultBrowserProcessName = "chrome";
                    break;

                case BrowserName.Edge:
                    defaultBrowserProcessName = "microsoftedge";
                    break;

                case BrowserName.Firefox:
                    defaultBrowserProcessName = "firefox";
                    break;

                case BrowserName.IExplore:
                    defaultBrowserProcessName = "iexplore";
                    break;

                case BrowserName.MsEdge:
                    defaultBrowserProcessName = "msedge";
                    break;

                case BrowserName.Opera:
                    defaultBrowserProcessName = "opera";
                    break;
            }

            return defaultBrowserProcessName;
        }

        /// <summary>
        /// Starts a chosen browser regardless of the system default. Chrome's executable comes from
        /// the registry, and if that lookup fails nothing starts and both fields keep their
        /// previous values.
        /// </summary>
        public void StartCustomBrowser(BrowserName browserName, string url)
        {
            _log.Info($"StartCustomBrowser( browserName: '{browserName}', url: '{url}' )");

            switch (browserName)
            {
                case BrowserName.Unknown:
                    _log.Warn("unknown Browser selected");
                    break;

                case BrowserName.Chrome:
                    var chromeExe = GetChromeExe();
                    if (string.IsNullOrEmpty(chromeExe)) break;

                    // The stored name "chrome" lets the close fallback find other Chrome processes
                    // by title.
                    _defaultBrowserProcess = StartChromeBrowser(chromeExe, url);
                    _defaultBrowserProcessName = "chrome";
                    break;

                case BrowserName.MsEdge:
                // Both Edge values launch the same fixed install path and record "msedge" as the
                // process name.
                case BrowserName.Edge:
                    _defaultBrowserProcess = StartEdgeBrowser(@"C:\Program Files (x86)\Microsoft\Edge\Application\msedge.exe", url);
                    _defaultBrowserProcessName = "msedge";
                    break;

                case BrowserName.Firefox:
                    // A bare file name works here because StartFirefoxBrowser sets
                    // UseShellExecute, so the shell resolves the executable.
                    _defaultBrowserProcess = StartFirefoxBrowser("firefox.exe", url);
                    _defaultBrowserProcessName = "firefox";
                    break;

                case BrowserName.Opera:
                    break;

                case BrowserName.IExplore:
                    break;

                case BrowserName.Brave:
                    break;

                default:
                    _log.Warn($"Browser '{browserName}' not supported yet");
                    break;
            }
        }


        /// <summary>
        /// Uses the same substring order as GetDefaultBrowser, so "msedge" wins over "edge". The
        /// legacy Edge branch still uses the Chromium launcher but records "microsoftedge" as the
        /// process name.
        /// </summary>
        public void StartDefaultBrowser(string url)
        {
            _log.Info($"StartDefaultBrowser( url: '{url}' )");

            var defaultApplication = _defaultApplicationHelper.GetDefaultApplication("htm");
            if (defaultApplication != null)
            {
                if (defaultApplication.ToLower().Contains("chrome"))
                {
                    _defaultBrowserProcess = StartChromeBrowser(defaultApplication, url);
                    _defaultBrowserProcessName = "chrome";
                }
                else if (defaultApplication.ToLower().Contains("msedge"))
                {
                    _defaultBrowserProcess = StartEdgeBrowser(defaultApplication, url);
                    _defaultBrowserProcessName = "msedge";
                }
                else if (defaultApplication.ToLower().Contains("edge"))
                {
                    _defaultBrowserProcess = StartEdgeBrowser(defaultApplication, url);
                    _defaultBrowserProcessName = "microsoftedge";
                }
                else if (defaultApplication.ToLower().Contains("firefox"))
                {
                    _defaultBrowserProcess = StartFirefoxBrowser(defaultApplication, url);
                    _defaultBrowserProcessName = "firefox";
                }
                else if (defaultApplication.ToLower().Contains("iexplore"))
                {
                    _defaultBrowserProcess = StartIExplorerBrowser(defaultApplication, url);
                    _defaultBrowserProcessName = "iexplore";
                }
                else if (defaultApplication.ToLower().Contains("opera"))
                {
                    _defaultBrowserProcess = StartOperaBrowser(defaultApplication, url);
                    _defaultBrowserProcessName = "opera";
                }
                else if (defaultApplication.ToLower().Contains("brave"))
                {
                    _defaultBrowserProcess = StartBraveBrowser(defaultApplication, url);
                    _defaultBrowserProcessName = "brave";
                }
                else
                {
                    _log.Debug($"starting unknown browser: '{defaultApplication}'");
                    // The Process returned here is not stored. The null process name also turns
                    // off the title-based fallback when closing.
                    Process.Start(defaultApplication, EscapeUrlArgument(url));
                    _defaultBrowserProcessName = null;
                }
            }
            else
            {
                _log.Debug("opening url ...");
                // UseShellExecute is required to open a URL, which is not an executable. The shell
                // then uses whatever handler is registered, and no Process is kept.
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
                _defaultBrowserProcessName = null;
            }

            // Logged only when a launcher returned a process.
            if (_defaultBrowserProcess != null)
                _log.Warn($"started browser with Id: {_defaultBrowserProcess.Id}");
        }


        /// <summary>
        /// Checks the current default browser, not the one this helper last started.
        /// </summary>
        public bool IsBrowserInstanceRunning()
        {
            _log.Info("IsBrowserInstanceRunning()");

            GetDefaultBrowser(out var defaultBrowserProcessName, out var browserName);
            return IsBrowserInstanceRunning(browserName);
        }

        public bool IsBrowserInstanceRunning(BrowserName browserName)
        {
            _log.Info($"IsBrowserInstanceRunning( browserName: '{browserName}' )");

            // Any running process with that name counts, including instances this helper did not
            // start.
            return Process.GetProcessesByName(GetBrowserProcessName(browserName)).Any();
        }

        /// <summary>
        /// Only the Process recorded by the last external launch is used. The window title is
        /// matched case-insensitively as a substring.
        /// </summary>
        public void CloseDefaultBrowser(string windowTitle)
        {
            _log.Info("CloseDefaultBrowser()");
            if (_defaultBrowserProcess != null)
            {
                _log.Debug($"closing browser with Id: {_defaultBrowserProcess.Id} ...");
                CloseBrowserWindow(_defaultBrowserProcess, windowTitle);
            }
            else
            {
                _log.Debug("no closeable browser instance started");
            }
        }

        /// <summary>
        /// If the process has already exited, it retries up to 10 times, 300 ms apart, to find
        /// another process with the stored name whose title matches, and closes that one. Otherwise
        /// it polls the main window title every 20 ms, up to 500 times (about 10 s of sleeps),
        /// until it contains windowTitle. It then waits 160 ms and sends CloseMainWindow, even if
        /// the title never matched. Exceptions are logged and give false.
        /// </summary>
        private bool CloseBrowserWindow(Process startedProcess, string windowTitle, bool tryCloseExitedProcess = true)
        {
            _log.Info("CloseBrowserWindowOfExitedProcess()");

            if (startedProcess == null) return false;
            // A null title throws here, before the try, so that exception reaches the caller.
            windowTitle = windowTitle.ToLower();

            try
            {
                startedProcess.Refresh();
                if (startedProcess.HasExited && tryCloseExitedProcess)
                {
                    var count = 0;
                    do
                    {
                        _log.Warn($"try {count} ...");
                        // At most 10 attempts, so about 3 s of sleeping before giving up.
                        if (CloseBrowserWindowOfExitedProcess(_defaultBrowserProcessName, windowTitle))
                        {
                            break;
                        }

                        Thread.Sleep(300);

                        count++;
                    } while (count < 10);

                    return false;
                }

                _log.Debug($"check browser window (PID: {startedProcess.Id})");

                var index = 0;
                string mainWindowTitle;
                do
                {
                    Thread.Sleep(20);
                    // Refresh is needed because Process caches MainWindowTitle from the first
                    // read.
                    startedProcess.Refresh();
                    mainWindowTitle = startedProcess.MainWindowTitle.ToLower();

                    _log.Debug($"mainWindowTitle: '{mainWindowTitle}'");
                    index++;
                } while (index < 500 && !mainWindowTitle.Contains(windowTitle));

                Thread.Sleep(160);
                // Refreshed again so HasExited reflects the state after the 160 ms wait.
                startedProcess.Refresh();

                if (startedProcess.HasExited)
                {
                    _log.Debug("browser process already exited");
                    return false;
                }

                // CloseMainWindow only sends a close request to the window; true means the request
                // was sent, not that the window has closed.
                startedProcess.CloseMainWindow();
                _log.Debug($"try closing browser window ({index})");
                return true;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Looks through every process with the given name for a main window whose title contains
        /// windowTitle, and hands each match to CloseBrowserWindow until one succeeds. The title is
        /// checked again before closing because it can change between the filter and the loop.
        /// </summary>
        private bool CloseBrowserWindowOfExitedProcess(string processName, string windowTitle)
        {
            _log.Info($"CloseBrowserWindowOfExitedProcess( processName: '{processName}', windowTitle: '{windowTitle}' )");

            windowTitle = windowTitle.ToLower();

            var processList = Process.GetProcessesByName(processName);

            try
            {
                // ToList runs the filter, with its Refresh calls, once before the loop begins.
                foreach (var process in processList.Where(t =>
                         {
                             t.Refresh();
                             return t.MainWindowTitle.ToLower().Contains(windowTitle.ToLower());
                         }).ToList())
                {
                    try
                    {
                        process.Refresh();
                        if (process.MainWindowTitle.ToLower().Contains(windowTitle))
                        {
                            if (CloseBrowserWindow(process, windowTitle)) return true;
                        }
                    }
                    catch (Exception e)
                    {
                        _log.Exception(e);
                        // A failure on one process ends the whole search with false instead of
                        // trying the remaining ones.
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Percent-encodes double quotes so the URL cannot close the quoted command-line argument
        /// early: a"b becomes a%22b. A null URL stays null.
        /// </summary>
        private static string EscapeUrlArgument(string url)
        {
            return url?.Replace("\"", "%22");
        }

        /// <summary>
        /// With Profile "Work" the arguments are --new-window "&lt;url&gt;"
        /// --profile-directory="Work". Profile therefore also picks the Chromium profile folder,
        /// not only the WebView2 subfolder.
        /// </summary>
        private Process StartChromeBrowser(string chromeExe, string url)
        {
            _log.Info("StartChromeBrowser()");
            url = EscapeUrlArgument(url);

            string arguments;
            if (string.IsNullOrEmpty(Profile)) arguments = "--new-window \"" + url + "\"";
            else arguments = $"--new-window \"{url}\" --profile-directory=\"{Profile}\"";

            var info = new ProcessStartInfo(chromeExe, arguments);
            _log.Debug("FileName: " + info.FileName);
            _log.Debug("Arguments: " + info.Arguments);

            return Process.Start(info);
        }

        /// <summary>
        /// Same new-window argument as Chrome, but Profile is not passed.
        /// </summary>
        private Process StartBraveBrowser(string braveExe, string url)
        {
            _log.Info("StartChromeBrowser()");
            url = EscapeUrlArgument(url);

            var info = new ProcessStartInfo(braveExe, "--new-window \"" + url + "\"");
            _log.Debug("FileName: " + info.FileName);
            _log.Debug("Arguments: " + info.Arguments);

            return Process.Start(info);
        }

        /// <summary>
        /// Uses the same Chromium arguments as Chrome, including the optional profile directory.
        /// </summary>
        private Process StartEdgeBrowser(string msEdgeExe, string url)
        {
            _log.Info("StartEdgeBrowser()");
            url = EscapeUrlArgument(url);

            string arguments;
            if (string.IsNullOrEmpty(Profile)) arguments = "--new-window \"" + url + "\"";
            else arguments = $"--new-window \"{url}\" --profile-directory=\"{Profile}\"";

            var info = new ProcessStartInfo(msEdgeExe, arguments);
            _log.Debug("FileName: " + info.FileName);
            _log.Debug("Arguments: " + info.Arguments);

            return Process.Start(info);
        }

        /// <summary>
        /// Firefox takes a single-dash -new-window switch. With shell execute, Process.Start can
        /// return null, which leaves nothing for CloseDefaultBrowser to close.
        /// </summary>
        private Process StartFirefoxBrowser(string firefoxExe, string url)
        {
            _log.Info("StartFirefoxBrowser()");
            url = EscapeUrlArgument(url);

            var info = new ProcessStartInfo(firefoxExe, "-new-window \"" + url + "\"") { UseShellExecute = true };
            _log.Debug("FileName: " + info.FileName);
            _log.Debug("Arguments: " + info.Arguments);

            return Process.Start(info);
        }

        private Process StartIExplorerBrowser(string msIeExe, string url)
        {
            _log.Info("StartIExplorerBrowser()");
            url = EscapeUrlArgument(url);

            // -noframemerging asks Internet Explorer to open a separate process instead of joining
            // an existing window's frame.
            var info = new ProcessStartInfo(msIeExe, "-noframemerging \"" + url + "\"");
            _log.Debug("FileName: " + info.FileName);
            _log.Debug("Arguments: " + info.Arguments);

            return Process.Start(info);
        }

        private Process StartOperaBrowser(string operaLauncherExe, string url)
        {
            _log.Info("StartOperaBrowser()");
            url = EscapeUrlArgument(url);

            // The arguments are passed exactly as written, followed by the quoted URL.
            var info = new ProcessStartInfo(operaLauncherExe, "--ran-launcher --remote \"" + url + "\"");
            _log.Debug("FileName: " + info.FileName);
            _log.Debug("Arguments: " + info.Arguments);

            return Process.Start(info);
        }

        /// <summary>
        /// Dispatcher.Invoke with an async lambda returns that lambda's Task, so each await waits
        /// for the work on the UI thread. The window is shown on about:blank and given 100 ms. Then
        /// an environment is created for the user data folder, the control is initialised, and only
        /// after that is Source set. Errors, including a malformed URL, are logged and not
        /// rethrown, so callers cannot tell failure from success.
        /// </summary>
        public async Task StartWebView2Browser(string url)
        {
            _log.Info($"StartWebView2Browser( url: '{url}' )");

            try
            {
                await Application.Current.Dispatcher.Invoke(async () =>
                {
                    _webView2BrowserControl = new WebView2BrowserControl(_log, EnableWebView2CertificateSelection, SelectedWebView2CertificateIndex)
                    {
                        DataContext = new ViewModel<Uri>(new Uri("about:blank"))
                    };
                    // Closing the window, by the user or by CloseWebView2Browser, raises
                    // BrowserClosedEvent.
                    _webView2BrowserControl.Closed += WebView2BrowserControl_OnClosed;

                    _log.Debug("opening WebView2 window ...");
                    _webView2BrowserControl.Show();
                    await Task.Delay(100);

                    await _webView2BrowserControl.Dispatcher.Invoke(async () =>
                    {
                        try
                        {
                            _log.Debug($"WebView2UserDataFolderPath: '{WebView2UserDataFolderPath}'");
                            // A null first argument selects the installed WebView2 runtime. The
                            // second argument isolates cookies and sessions per folder, and so per
                            // Profile.
                            var webView2Environment = await CoreWebView2Environment.CreateAsync(null, WebView2UserDataFolderPath);
                            _log.Debug($"webView2Environment: {webView2Environment.BrowserVersionString}");
                            webView2Environment.BrowserProcessExited += WebView2Environment_OnBrowserProcessExited;

                            _log.Debug("initializing WebView2 controls ...");
                            // Must finish before Source is set, or there is no CoreWebView2 to
                            // navigate.
                            await _webView2BrowserControl.WebView2Control.EnsureCoreWebView2Async(webView2Environment);

                            _log.Debug($"setting WebView2 source to: '{url}'");
                            _webView2BrowserControl.WebView2Control.Source = new Uri(url);
                        }
                        catch (Exception e)
                        {
                            _log.Exception(e);
                        }
                    });
                });
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        /// <summary>
        /// Requires an earlier StartWebView2Browser, since the control field is dereferenced
        /// without a check.
        /// </summary>
        public async Task CloseWebView2Browser()
        {
            _log.Warn("CloseWebView2Browser()");

            var responseErrorMessage = "";
            await _webView2BrowserControl.Dispatcher.Invoke(async () =>
            {
                if (!string.IsNullOrEmpty(responseErrorMessage)) Thread.Sleep(3000);

                _log.Debug("closing WebView2 window ...");
                // Close raises the window's Closed event, so subscribers get BrowserClosedEvent
                // from this call too.
                _webView2BrowserControl.Close();
                _webView2BrowserControl.Dispose();
            });
        }

        /// <summary>
        /// Reads the default value of Chrome's registered open command and takes the text between
        /// its first pair of quotes. E.g. "\"C:\...\chrome.exe\" --single-argument %1" splits into
        /// "", the path, and the rest, and index 1 is the path. An unquoted command gives fewer
        /// than 2 pieces, and null is returned.
        /// </summary>
        private string GetChromeExe()
        {
            if (_registryHelper.TryGetRegistryValue(@"HKEY_CLASSES_ROOT\ChromeHTML\shell\open\command", null, null, out var result))
            {
                var path = (result as string).Split('"');
                if (path.Length < 2) return null;

                return path[1];
            }

            return null;
        }

        /// <summary>
        /// The WebView2 browser process exiting is reported the same way as the window closing.
        /// </summary>
        private void WebView2Environment_OnBrowserProcessExited(object sender, CoreWebView2BrowserProcessExitedEventArgs e)
        {
            _log.Warn("WebView2Environment_OnBrowserProcessExited");

            OnBrowserClosed(EventArgs.Empty);
        }

        private void WebView2BrowserControl_OnClosed(object sender, EventArgs e)
        {
            _log.Warn("WebView2BrowserControl_OnClosed()");
            OnBrowserClosed(EventArgs.Empty);
        }

        /// <summary>
        /// The sender is the BrowserHelper type rather than this instance, so subscribers cannot
        /// tell which helper raised the event.
        /// </summary>
        private void OnBrowserClosed(EventArgs e)
        {
            BrowserClosedEvent?.Invoke(typeof(BrowserHelper), e);
        }
    }
}
