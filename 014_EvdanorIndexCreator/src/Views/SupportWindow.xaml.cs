using System.Windows;

#nullable disable

namespace Evdanor.IndexCreator.Views
{
    /// <summary>
    /// Interaction logic for SupportWindow.xaml
    /// </summary>
    public partial class SupportWindow : Window
    {
        /// <summary>
        /// This window has no logic beyond loading its XAML.
        /// </summary>
        public SupportWindow()
        {
            InitializeComponent();
        }
    }
}
