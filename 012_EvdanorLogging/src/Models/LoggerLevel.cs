/*
 * A named level with an on/off switch that starts enabled; every set of IsEnabled raises
 * LoggerLevelChanged, even when the value does not change.
 */
using System;

namespace Evdanor.Logging.Models
{
  public class LoggerLevel
  {
    private bool _isEnabled = true;

    public string LevelName { get; set; }

    public bool IsEnabled
    {
      get => _isEnabled;
      set
      {
        _isEnabled = value;
        LoggerLevelChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    public event EventHandler LoggerLevelChanged;
  }
}
