/*
 * Code-behind for a XAML-defined control that carries one WorkflowButton model in a dependency
 * property, null until set, which the control's markup binds to.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.Controls.ButtonControls
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public partial class WorkflowButtonTwoStatesControl
    {
        /// <summary>
        /// The registered name is WorkflowButtonProperty, and that is the name bindings use; the
        /// field name plays no part in XAML lookup.
        /// </summary>
        public static readonly DependencyProperty PropertyTypeProperty = 
            DependencyProperty.Register("WorkflowButtonProperty", 
                typeof(Evdanor.Models.Models.Workflow.WorkflowButton), typeof(WorkflowButtonTwoStatesControl), 
                new PropertyMetadata(null));

        public Evdanor.Models.Models.Workflow.WorkflowButton  WorkflowButtonProperty
        {
            get => (Evdanor.Models.Models.Workflow.WorkflowButton)GetValue(PropertyTypeProperty);
            set => SetValue(PropertyTypeProperty, value);
        }

        public WorkflowButtonTwoStatesControl()
        {
            InitializeComponent();
        }
    }
}
