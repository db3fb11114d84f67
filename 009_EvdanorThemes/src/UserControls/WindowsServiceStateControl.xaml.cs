using Evdanor.Models.Enums.Helper;
using System.Windows;
using System.Windows.Controls;

namespace Evdanor.Themes.UserControls
{
    /// <summary>
    /// Interaction logic for WindowsServiceStateControl.xaml
    /// </summary>
    public partial class WindowsServiceStateControl : UserControl
    {
        /// <summary>
        /// Service state shown by this control; it starts as NotInstalled until bound or set.
        /// </summary>
        public WindowsServiceState ServiceState
        {
            get { return (WindowsServiceState)GetValue(ServiceStateProperty); }
            set { SetValue(ServiceStateProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ServiceState.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ServiceStateProperty =
            DependencyProperty.Register("ServiceState", typeof(WindowsServiceState), typeof(WindowsServiceStateControl), new PropertyMetadata(WindowsServiceState.NotInstalled));


        public WindowsServiceStateControl()
        {
            InitializeComponent();
        }
    }
}
