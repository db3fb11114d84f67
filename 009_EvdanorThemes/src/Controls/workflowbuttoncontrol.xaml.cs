/*
 * Code-behind for a XAML-defined workflow button with two bindable dependency properties, a
 * caption string and a Viewbox icon, which the markup shows; both are null by default.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.Controls
{
    public partial class WorkflowButtonControl
    {
        public static readonly DependencyProperty ButtonTextProperty = 
            DependencyProperty.Register("ButtonText", 
                typeof(string), typeof(WorkflowButtonControl), 
                new PropertyMetadata(null));

        public string ButtonText
        {
            get => (string)GetValue(ButtonTextProperty);
            set => SetValue(ButtonTextProperty, value);
        }

        /// <summary>
        /// The icon is a Viewbox element, so one element instance is used per button; WPF lets an
        /// element have only one visual parent.
        /// </summary>
        public static readonly DependencyProperty ButtonIconVbProperty = DependencyProperty.Register("ButtonIconVb", typeof(Viewbox), typeof(WorkflowButtonControl), new PropertyMetadata(null));

        public Viewbox ButtonIconVb
        {
            get => (Viewbox)GetValue(ButtonIconVbProperty);
            set => SetValue(ButtonIconVbProperty, value);
        }
        
        public WorkflowButtonControl()
        {
            InitializeComponent();
        }
    }
}
