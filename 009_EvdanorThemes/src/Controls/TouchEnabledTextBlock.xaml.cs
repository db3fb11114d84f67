/*
 * A TextBlock that starts the touch keyboard executable when it is touched, captures the mouse or
 * is entered by the pointer, and kills that process when it loses focus. The process started last
 * is kept in one field, which the open and close handlers share. If the executable cannot be
 * started, the Win32Exception is swallowed and no keyboard appears.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.ComponentModel;

namespace Evdanor.Themes.Controls;

public class TouchEnabledTextBlock : TextBlock
{
    private Process _touchKeyboardProcess;
    private readonly string _touchKeyboardPath = @"C:\Program Files\Common Files\Microsoft Shared\Ink\TabTip.exe";

    public TouchEnabledTextBlock()
    {
        GotTouchCapture += OnGotTouchCapture;
        GotMouseCapture += OnGotMouseCapture;
        MouseEnter += OnMouseEnter;
        LostFocus += OnLostFocus;
    }

    private void OnMouseEnter(object sender, MouseEventArgs e)
    {
        OpenKeyboard();
    }

    private void OnGotMouseCapture(object sender, MouseEventArgs e)
    {
        OpenKeyboard();
    }

    private void OnLostFocus(object sender, RoutedEventArgs eventArgs)
    {
        KillKeyboard();
    }

    private void OnGotTouchCapture(object sender, TouchEventArgs e)
    {
        OpenKeyboard();
    }

    private void OpenKeyboard()
    {
        try
        {
            // Each call starts a new process and overwrites the stored reference, so only the most
            // recently started one is later killed.
            _touchKeyboardProcess = Process.Start(_touchKeyboardPath);
        }
        catch (Win32Exception)
        {
            // The keyboard executable is unavailable on this machine.
        }
    }

    private void KillKeyboard()
    {
        // Nothing to close if no start succeeded or the keyboard was already killed.
        if (_touchKeyboardProcess == null)
            return;

        try
        {
            _touchKeyboardProcess.Kill();
        }
        catch (Exception)
        {
            // ignored
        }

        // Clearing the field makes a second LostFocus a no-op until the keyboard is opened again.
        _touchKeyboardProcess = null;
    }
}
