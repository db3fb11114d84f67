using Evdanor.IndexCreator.Interfaces;
using Evdanor.IndexCreator.Models.Enums;
using Evdanor.Logging.Interfaces;
using System;
using System.Windows;
using System.Windows.Threading;
using ToastNotifications;
using ToastNotifications.Core;
using ToastNotifications.Lifetime;
using ToastNotifications.Messages;
using ToastNotifications.Position;

namespace Evdanor.IndexCreator.Components
{
    /// <summary>
    /// Use builder to add content to notification message
    /// </summary>
    public class Notifier : INotifier
    {
        // private members
        private readonly ILogger _log;
        private Window? _window;
        private Dispatcher? _dispatcher;


        /// <summary>
        /// General base contructor
        /// </summary>
        /// <param name="logger"></param>
        /// <exception cref="Exception"></exception>
        public Notifier(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }


        /// <summary>
        /// Alternative constructor to inject windows and dispatcher
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="window"></param>
        /// <param name="dispatcher"></param>
        /// <exception cref="Exception"></exception>
        public Notifier(ILogger logger, Window window, Dispatcher dispatcher)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _window = window ?? throw new Exception("Window not initialized!");
            _dispatcher = dispatcher ?? throw new Exception("Dispatcher not initialized!");
        }


        /// <summary>
        /// Creates the notifier
        /// </summary>
        /// <param name="offsetX">Horizontal offset in pixels</param>
        /// <param name="offsetY">Vertical offset in pixels</param>
        /// <returns></returns>
        public ToastNotifications.Notifier Create(Corner cornerPosition = Corner.BottomRight, int offsetX = 10, int offsetY = 10, int notificationLifetime = 3, int maximumNotificationCount = 1)
        {
            // Without a window and dispatcher no toast can be placed; null is returned instead of
            // throwing.
            if (_window == null || _dispatcher == null)
            {
                return null;
            }

            return new ToastNotifications.Notifier(cfg =>
            {
                cfg.PositionProvider = new WindowPositionProvider(
                    _window,
                    cornerPosition,
                    offsetX,
                    offsetY);

                // Toasts close after notificationLifetime seconds, and by default only one is
                // shown at a time.
                cfg.LifetimeSupervisor = new TimeAndCountBasedLifetimeSupervisor(
                    TimeSpan.FromSeconds(notificationLifetime),
                    MaximumNotificationCount.FromCount(maximumNotificationCount));

                cfg.Dispatcher = _dispatcher;
            });
        }


        /// <summary>
        /// Alternative to inject window and dispatcher if not done in constructor already
        /// </summary>
        /// <param name="window"></param>
        /// <param name="dispatcher"></param>
        /// <returns></returns>
        public ToastNotifications.Notifier Create(Window window, Dispatcher dispatcher)
        {
            // A null argument keeps the earlier window and dispatcher unchanged and returns null.
            if (window == null || dispatcher == null)
            {
                return null;
            }

            _window = window;
            _dispatcher = dispatcher;

            // Uses the default corner, offsets and lifetime.
            return Create();
        }


        /// <summary>
        /// Creates and immediately shows a notifier
        /// </summary>
        /// <param name="offsetX">Horizontal offset in pixels</param>
        /// <param name="offsetY">Vertical offset in pixels</param>
        /// <returns></returns>
        public ToastNotifications.Notifier Show(NotificationType notificationType, string message, int offsetX = 10, int offsetY = 10, int notificationLifeTime = 3)
        {
            // Returns null without showing anything when no window is set.
            var notifier = Create(offsetX: offsetX, offsetY: offsetY, notificationLifetime: notificationLifeTime);

            if (notifier == null)
            {
                return null;
            }

            Show(notifier, notificationType, message);

            return notifier;
        }


        /// <summary>
        /// Shows notifier
        /// </summary>
        public ToastNotifications.Notifier Show(ToastNotifications.Notifier notifier, NotificationType notificationType, string message)
        {
            // Any other notification type shows nothing but still returns the notifier.
            switch (notificationType)
            {
                case NotificationType.Info:
                    notifier.ShowInformation(message);
                    break;

                case NotificationType.Success:
                    notifier.ShowSuccess(message);
                    break;

                case NotificationType.Warning:
                    notifier.ShowWarning(message);
                    break;

                case NotificationType.Error:
                    notifier.ShowError(message);
                    break;
            }

            return notifier;
        }


        public void Hide(ToastNotifications.Notifier notifier)
        {
            // Disposing removes the notifier's toasts; it must not be used afterwards.
            notifier.Dispose();
        }
    }
}
