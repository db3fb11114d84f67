/*
 * Declares an empty view-model class whose constructor does nothing.
 */
using System.Windows.Controls;
using Evdanor.Helper;

namespace Evdanor.IndexCreator.ViewModels
{
    class DruckenViewModel
    {
        public DruckenViewModel()
        {
        }
    }
}
