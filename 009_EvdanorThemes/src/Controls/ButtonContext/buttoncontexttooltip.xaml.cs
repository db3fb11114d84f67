/*
 * Defines a user control with a ContentText dependency property of type object, defaulting to
 * null, that XAML can set or bind.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.Controls.ButtonContext
{
    /// <summary>
    /// Interaction logic for ButtonContextTooltip.xaml
    /// </summary>
    public partial class ButtonContextTooltip : UserControl
    {
        public ButtonContextTooltip()
        {
            // Builds the control's visual tree from its compiled markup.
            InitializeComponent();
        }

        public object ContentText
        {
            get { return GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }

        /// <summary>
        /// The registered name must match the wrapper property for XAML to resolve it.
        /// </summary>
        public static readonly DependencyProperty ContentTextProperty =
            DependencyProperty.Register(nameof(ContentText), typeof(object), typeof(ButtonContextTooltip), new PropertyMetadata(null));
    }
}
