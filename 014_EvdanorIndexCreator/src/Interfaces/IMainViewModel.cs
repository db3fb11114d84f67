using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evdanor.IndexCreator.Interfaces;

/// <summary>
/// Defines the properties and commands for the main view model, enabling navigation between different
/// application views, managing button states, and handling user interface interactions.
/// </summary>
public interface IMainViewModel
{
    /// <summary>
    /// Gets the currently displayed user control.
    /// </summary>
    UserControl CurrentMainView { get; }

    /// <summary>
    /// Gets the command associated with the step navigation button.
    /// </summary>
    ICommand NextStepButton { get; }

    /// <summary>
    /// Called if a property changed.
    /// </summary>
    event PropertyChangedEventHandler? PropertyChanged;
}
