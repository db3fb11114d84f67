/*
 * User control with one bindable Structure property that holds a StructureSelection, so a parent
 * can pass a selection in through a binding. The constructor only loads the paired XAML.
 */
using Evdanor.RegisterCreator.Models;
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.IndexCreator.Views.UserControls
{
    /// <summary>
    /// Interaktionslogik für ExpandableStructure.xaml
    /// </summary>
    public partial class ExpandableStructure : UserControl
    {
        /// <summary>
        /// Registered under the name "Structure" with a default of null, so the control starts
        /// empty until a binding or setter supplies a value.
        /// </summary>
        public static readonly DependencyProperty StructureProperty =
            DependencyProperty.Register("Structure", typeof(StructureSelection), typeof(ExpandableStructure), new PropertyMetadata(null));

        public StructureSelection Structure
        {
            get => (StructureSelection)GetValue(StructureProperty);
            // The CLR wrapper only forwards to the dependency property, and the getter casts back,
            // so null round-trips unchanged.
            set => SetValue(StructureProperty, (object)value);
        }


        public ExpandableStructure()
        {
            InitializeComponent();
        }
    }
}
