using System.Windows.Input;

namespace Evdanor.Themes.Commands;

/// <summary>
/// Command that runs the given action; without a can-execute function it can always run.
/// CanExecuteChanged follows WPF's CommandManager, so CommandManager.InvalidateRequerySuggested
/// makes bound controls ask again.
/// </summary>
public class RelayCommand : ICommand
{
    private readonly Action<object> _execute;
    private readonly Func<object, bool> _canExecute;

    public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
    {
        _execute = execute;
        _canExecute = canExecute;
    }

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    public bool CanExecute(object parameter)
    {
        return _canExecute == null || _canExecute(parameter);
    }

    public void Execute(object parameter)
    {
        _execute(parameter);
    }
}
