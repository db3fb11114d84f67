/*
 * TextBox that opens the Windows touch keyboard when it gets touch capture, mouse capture or a
 * mouse enter, and kills the keyboard process it last started when it loses focus. The process
 * handle is the only state shared between the open and close paths.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evdanor.Themes.Controls
{
    public class TouchEnabledTextBox : TextBox
    {
        private Process _touchKeyboardProcess;

        /// <summary>
        /// Fixed location of TabTip.exe, the Windows touch keyboard; if the file is absent,
        /// Process.Start throws and OpenKeyboard only logs the error.
        /// </summary>
        private readonly string _touchKeyboardPath = @"C:\Program Files\Common Files\Microsoft Shared\Ink\TabTip.exe";

        public TouchEnabledTextBox()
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

        private void OnLostFocus(object sender, System.Windows.RoutedEventArgs eventArgs)
        {
            KillKeyboard();
        }

        private void OnGotTouchCapture(object sender, TouchEventArgs e)
        {
            OpenKeyboard();
        }

        /// <summary>
        /// Each call starts a new process and overwrites the stored handle, so only the last
        /// process started is tracked for KillKeyboard.
        /// </summary>
        private void OpenKeyboard()
        {
            try
            {
                _touchKeyboardProcess = Process.Start(_touchKeyboardPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Ends only the tracked process, logs any failure to the console, and then clears the
        /// handle so a second call does nothing.
        /// </summary>
        private void KillKeyboard()
        {
            if (_touchKeyboardProcess is null)
            {
                return;
            }

            try
            {
                _touchKeyboardProcess.Kill();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            _touchKeyboardProcess = null;
        }
    }
}
