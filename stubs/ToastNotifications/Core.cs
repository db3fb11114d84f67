// Stand-in for ToastNotifications.Core (ToastNotifications package, not served): the configuration 014 fills.

using System.Windows.Threading;
using ToastNotifications.Lifetime;
using ToastNotifications.Position;

namespace ToastNotifications.Core
{
  public class NotifierConfiguration
  {
    public WindowPositionProvider PositionProvider { get; set; }

    public TimeAndCountBasedLifetimeSupervisor LifetimeSupervisor { get; set; }

    public Dispatcher Dispatcher { get; set; }
  }
}
