using System.Windows;
using System.Windows.Threading;
using Evdanor.IndexCreator.Models.Enums;
using ToastNotifications;
using ToastNotifications.Position;

namespace Evdanor.IndexCreator.Interfaces;

/// <summary>
/// Defines the contract for creating and managing notifications.
/// </summary>
public interface INotifier
{
    /// <summary>
    /// A method to configure a notifier instance.
    /// </summary>
    /// <param name="cornerPosition">Optional position of the toast.</param>
    /// <param name="offsetX">Optional offset on the x axis.</param>
    /// <param name="offsetY">Optional offset on the y axis.</param>
    /// <param name="notificationLifetime">Optional lifetime of the toast.</param>
    /// <param name="maximumNotificationCount">Optional amount of toasts to show at the same time.</param>
    /// <returns>A notifier object.</returns>
    Notifier Create(
        Corner cornerPosition = Corner.BottomRight,
        int offsetX = 10,
        int offsetY = 10,
        int notificationLifetime = 3,
        int maximumNotificationCount = 3);

    /// <summary>
    /// A method to configure a notifier instance.
    /// </summary>
    /// <param name="window">The main window.</param>
    /// <param name="dispatcher">The main dispatcher.</param>
    /// <returns>A notifier object.</returns>
    Notifier Create(Window window, Dispatcher dispatcher);

    /// <summary>
    /// A method to show a toast.
    /// </summary>
    /// <param name="notificationType">The toast type.</param>
    /// <param name="message">The message to display.</param>
    /// <param name="offsetX">Optional offset, so that it can be displayed below each other.</param>
    /// <param name="offsetY">Optional offset, so that it can be displayed below each other.</param>
    /// <param name="notificationLifeTime">Optional lifetime of the toast.</param>
    /// <returns>A notifier.</returns>
    Notifier Show(
        NotificationType notificationType, string message,
        int offsetX = 10, int offsetY = 10, int notificationLifeTime = 3);

    /// <summary>
    /// A method to show a toast using the given notifier.
    /// </summary>
    /// <param name="notifier">The notifier to extend.</param>
    /// <param name="notificationType">The toast type.</param>
    /// <param name="message">The message to display.</param>
    /// <returns>The notifier.</returns>
    Notifier Show(Notifier? notifier, NotificationType notificationType, string message);

    /// <summary>
    /// Hide the given toast notification.
    /// </summary>
    /// <param name="notifier">The notifier to hide.</param>
    void Hide(Notifier notifier);
}
