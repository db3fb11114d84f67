/*
 * Code-behind for a XAML-defined control that exposes one WorkflowButton model as a dependency
 * property, null by default, for the control's markup to bind to.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.Controls.ButtonControls
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public partial class WorkflowButtonThreeStatesControl
    {
        /// <summary>
        /// Registered under the name WorkflowButtonProperty, so XAML bindings and setters must use
        /// that name; this field is only the lookup key passed to GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty PropertyTypeProperty = 
            DependencyProperty.Register("WorkflowButtonProperty", 
                typeof(Evdanor.Models.Models.Workflow.WorkflowButton), typeof(WorkflowButtonThreeStatesControl), 
                new PropertyMetadata(null));

        public Evdanor.Models.Models.Workflow.WorkflowButton WorkflowButtonProperty
        {
            get => (Evdanor.Models.Models.Workflow.WorkflowButton) GetValue(PropertyTypeProperty);
            set => SetValue(PropertyTypeProperty, value);
        }

        public WorkflowButtonThreeStatesControl()
        {
            InitializeComponent();
        }
    }
}
