/*
 * A grid column with a Visible property that collapses it without losing its configured size.
 * Toggling Visible re-runs coercion on Width and MinWidth. Coercion forces both to zero while
 * hidden and otherwise passes the set value through. The assigned base values are kept while
 * hidden, so they return when the column becomes visible again.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.Extensions;

public class ColumnDefinitionVisibility : ColumnDefinition
{
    public static DependencyProperty VisibleProperty;

    static ColumnDefinitionVisibility()
    {
        VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(ColumnDefinitionVisibility),
            new PropertyMetadata(true, OnVisibleChanged));
        // The default width for this column type is one star. The coerce callback is attached here
        // so the Visible flag can override any assigned width.
        WidthProperty.OverrideMetadata(typeof(ColumnDefinitionVisibility),
            new FrameworkPropertyMetadata(new GridLength(1.0, GridUnitType.Star), null, CoerceWidth));
        MinWidthProperty.OverrideMetadata(typeof(ColumnDefinitionVisibility),
            new FrameworkPropertyMetadata(0.0, null, CoerceMinWidth));
    }

    public bool Visible
    {
        get { return (bool)GetValue(VisibleProperty); }
        set { SetValue(VisibleProperty, value); }
    }

    public static void SetVisible(DependencyObject obj, bool nVisible)
    {
        obj.SetValue(VisibleProperty, nVisible);
    }

    public static bool GetVisible(DependencyObject obj)
    {
        return (bool)obj.GetValue(VisibleProperty);
    }

    private static void OnVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
        // Re-coercing makes a Visible change take effect at once. For example, Width="2*" turns
        // into 0 when hidden and back into 2* when shown again.
        obj.CoerceValue(WidthProperty);
        obj.CoerceValue(MinWidthProperty);
    }

    private static object CoerceWidth(DependencyObject obj, object nValue)
    {
        ColumnDefinitionVisibility column = (ColumnDefinitionVisibility)obj;
        if (!column.Visible)
        {
            return new GridLength(0);
        }

        // While visible, the coerce step is a pass-through, so the base value applies unchanged.
        return nValue;
    }

    private static object CoerceMinWidth(DependencyObject obj, object nValue)
    {
        ColumnDefinitionVisibility column = (ColumnDefinitionVisibility)obj;
        if (!column.Visible)
        {
            return 0.0;
        }

        return nValue;
    }
}
