/*
 * Code-behind for a XAML-defined button with two bindable dependency properties, a caption string
 * and a workflow Target value, which its markup reads to show and identify the button.
 */
using System.Windows;
using System.Windows.Controls;
using static Evdanor.Models.Models.Workflow.WorkflowTypes;

namespace Evdanor.Themes.Controls.ButtonControls
{
    public partial class WorkflowTargetButtonControl
    {
        /// <summary>
        /// Caption text, null by default, so a button with no ButtonText set shows no caption.
        /// </summary>
        public static readonly DependencyProperty ButtonTextProperty = 
            DependencyProperty.Register("ButtonText", 
                typeof(string), typeof(WorkflowTargetButtonControl), 
                new PropertyMetadata(null));

        public string ButtonText
        {
            get => (string)GetValue(ButtonTextProperty);
            set => SetValue(ButtonTextProperty, value);
        }

        /// <summary>
        /// Defaults to Target.None, so a button placed without an explicit target still holds a
        /// defined enum value.
        /// </summary>
        public static readonly DependencyProperty WorkflowTargetProperty = 
            DependencyProperty.Register("WorkflowTarget", 
                typeof(Target), typeof(WorkflowTargetButtonControl), 
                new PropertyMetadata(Target.None));

        public Target WorkflowTarget
        {
            get => (Target)GetValue(WorkflowTargetProperty);
            set => SetValue(WorkflowTargetProperty, value);
        }
        
        public WorkflowTargetButtonControl()
        {
            InitializeComponent();
        }
    }
}
