// Stand-in for ToastNotifications.Position (ToastNotifications package, not served): the corner and the
// window-relative placement 014 configures.

using System.Windows;

namespace ToastNotifications.Position
{
  public enum Corner
  {
    TopRight,
    TopLeft,
    BottomRight,
    BottomLeft,
    TopCenter,
    BottomCenter
  }

  public class WindowPositionProvider
  {
    private readonly Corner _corner;
    private readonly double _offsetX;
    private readonly double _offsetY;

    public Window ParentWindow { get; }

    public WindowPositionProvider(Window parentWindow, Corner corner, double offsetX, double offsetY)
    {
      ParentWindow = parentWindow;
      _corner = corner;
      _offsetX = offsetX;
      _offsetY = offsetY;
    }

    /// <summary>Screen position of a message of the given size, moved away from the corner by shift.</summary>
    internal Point GetPosition(double width, double height, double shift)
    {
      double left = ParentWindow.Left;
      double top = ParentWindow.Top;
      double right = left + ParentWindow.ActualWidth;
      double bottom = top + ParentWindow.ActualHeight;
      double center = left + (ParentWindow.ActualWidth - width) / 2;

      return _corner switch
      {
        Corner.TopLeft => new Point(left + _offsetX, top + _offsetY + shift),
        Corner.TopRight => new Point(right - _offsetX - width, top + _offsetY + shift),
        Corner.TopCenter => new Point(center, top + _offsetY + shift),
        Corner.BottomLeft => new Point(left + _offsetX, bottom - _offsetY - height - shift),
        Corner.BottomCenter => new Point(center, bottom - _offsetY - height - shift),
        _ => new Point(right - _offsetX - width, bottom - _offsetY - height - shift)
      };
    }
  }
}
