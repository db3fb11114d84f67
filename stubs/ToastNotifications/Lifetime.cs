// Stand-in for ToastNotifications.Lifetime and ToastNotifications.Lifetime.Clear (ToastNotifications package, not
// served): how long a message stays and how many stay open, and the clear-all strategy 014 uses.

namespace ToastNotifications.Lifetime
{
  public class MaximumNotificationCount
  {
    public int Count { get; }

    private MaximumNotificationCount(int count)
    {
      Count = count;
    }

    public static MaximumNotificationCount FromCount(int count)
    {
      return new MaximumNotificationCount(count);
    }
  }

  public class TimeAndCountBasedLifetimeSupervisor
  {
    public TimeSpan NotificationLifetime { get; }

    public MaximumNotificationCount MaximumNotificationCount { get; }

    public TimeAndCountBasedLifetimeSupervisor(TimeSpan notificationLifetime, MaximumNotificationCount maximumNotificationCount)
    {
      NotificationLifetime = notificationLifetime;
      MaximumNotificationCount = maximumNotificationCount;
    }
  }
}

namespace ToastNotifications.Lifetime.Clear
{
  public interface IClearStrategy
  {
  }

  public class ClearAll : IClearStrategy
  {
  }
}
