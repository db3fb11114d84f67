using System.Windows.Controls;

namespace Evdanor.Themes.Controls;

/// <summary>
/// Radio button that can be unchecked by clicking it again when IsThreeState is set.
/// </summary>
public class RadioToggleButton : RadioButton
{
    //Overrides the toggle function of the radio button to allow 
    //the three states
    protected override void OnToggle()
    {
        // Unchecked or indeterminate becomes checked; checked becomes indeterminate only in
        // three-state mode and otherwise stays checked.
        if (IsChecked != true)
            IsChecked = IsChecked != null;
        else if (IsThreeState)
            IsChecked = null;
        else
            IsChecked = true;
    }
}
