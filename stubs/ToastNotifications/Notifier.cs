// Stand-in for ToastNotifications.Notifier (ToastNotifications package, not served): only the members 014 calls.
// Each message is a small borderless WPF window placed in a corner of the owner window; it closes after the
// configured lifetime, and at most the configured number of messages stay open.

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using ToastNotifications.Core;
using ToastNotifications.Lifetime.Clear;

namespace ToastNotifications
{
  public class Notifier : IDisposable
  {
    private readonly NotifierConfiguration _configuration = new NotifierConfiguration();
    private readonly List<Window> _messages = new List<Window>();

    public Notifier(Action<NotifierConfiguration> configureAction)
    {
      configureAction(_configuration);
    }

    internal void ShowMessage(string message, Color background)
    {
      Dispatcher dispatcher = _configuration.Dispatcher ?? Application.Current?.Dispatcher;
      dispatcher?.Invoke(() => Show(message, background));
    }

    private void Show(string message, Color background)
    {
      var maximum = _configuration.LifetimeSupervisor?.MaximumNotificationCount.Count ?? int.MaxValue;
      while (_messages.Count > 0 && _messages.Count >= maximum)
      {
        Close(_messages[0]);
      }

      var window = new Window
      {
        WindowStyle = WindowStyle.None,
        ResizeMode = ResizeMode.NoResize,
        AllowsTransparency = true,
        Background = new SolidColorBrush(background),
        ShowInTaskbar = false,
        ShowActivated = false,
        Topmost = true,
        SizeToContent = SizeToContent.WidthAndHeight,
        MaxWidth = 400,
        Content = new TextBlock
        {
          Text = message,
          Foreground = Brushes.White,
          TextWrapping = TextWrapping.Wrap,
          Margin = new Thickness(12, 8, 12, 8)
        }
      };

      Window owner = _configuration.PositionProvider?.ParentWindow;
      if (owner != null && owner.IsVisible)
      {
        window.Owner = owner;
      }

      window.Show();
      _messages.Add(window);
      Arrange();

      var lifetime = _configuration.LifetimeSupervisor?.NotificationLifetime ?? TimeSpan.FromSeconds(3);
      var timer = new DispatcherTimer { Interval = lifetime };
      timer.Tick += (sender, args) =>
      {
        timer.Stop();
        Close(window);
      };
      timer.Start();
    }

    /// <summary>Stacks the open messages from the configured corner, the newest nearest to it.</summary>
    private void Arrange()
    {
      double shift = 0;
      for (int i = _messages.Count - 1; i >= 0; i--)
      {
        Window window = _messages[i];
        Point position = _configuration.PositionProvider?.GetPosition(window.ActualWidth, window.ActualHeight, shift)
                         ?? new Point(SystemParameters.WorkArea.Right - window.ActualWidth - 10,
                                      SystemParameters.WorkArea.Bottom - window.ActualHeight - 10 - shift);
        window.Left = position.X;
        window.Top = position.Y;
        shift += window.ActualHeight + 5;
      }
    }

    private void Close(Window window)
    {
      if (_messages.Remove(window))
      {
        window.Close();
        Arrange();
      }
    }

    /// <summary>
    /// Closes every open message whatever clearStrategy is given. The library's Notifier applies
    /// the given strategy, so it can also clear only the first, the last or a chosen message.
    /// </summary>
    public void ClearMessages(IClearStrategy clearStrategy)
    {
      Dispatcher dispatcher = _configuration.Dispatcher ?? Application.Current?.Dispatcher;
      dispatcher?.Invoke(() =>
      {
        foreach (Window window in _messages.ToList())
        {
          Close(window);
        }
      });
    }

    public void Dispose()
    {
      ClearMessages(new ClearAll());
    }
  }
}
