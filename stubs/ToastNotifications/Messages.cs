// Stand-in for ToastNotifications.Messages (ToastNotifications package, not served): the four message kinds 014
// shows, each in its own colour.

using System.Windows.Media;

namespace ToastNotifications.Messages
{
  public static class NotifierExtensions
  {
    public static void ShowInformation(this Notifier notifier, string message)
    {
      notifier.ShowMessage(message, Color.FromRgb(0x1F, 0x6F, 0xB5));
    }

    public static void ShowSuccess(this Notifier notifier, string message)
    {
      notifier.ShowMessage(message, Color.FromRgb(0x2E, 0x7D, 0x32));
    }

    public static void ShowWarning(this Notifier notifier, string message)
    {
      notifier.ShowMessage(message, Color.FromRgb(0xE6, 0x8A, 0x00));
    }

    public static void ShowError(this Notifier notifier, string message)
    {
      notifier.ShowMessage(message, Color.FromRgb(0xC6, 0x28, 0x28));
    }
  }
}
