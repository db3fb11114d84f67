/*
 * Code-behind for a XAML-defined Popup; its constructor only loads the markup, which holds the
 * popup's content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Evdanor.Themes.Controls.ThumbnailContext
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public partial class SeparationContext : Popup
    {
        public SeparationContext()
        {
            InitializeComponent();
        }
    }
}
