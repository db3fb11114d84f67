/*
 * Picks a data template for OutputEntry items according to their output type and looks that
 * template up in the application's resources.
 */
using Evdanor.Models.Common.User;
using Evdanor.Themes.Models;
using System.Windows;
using System.Windows.Controls;
using Application = System.Windows.Application;

namespace Evdanor.Themes.Themes.Selectors
{
    public class MyTaxesOutputTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Only items whose runtime type is exactly OutputEntry are handled; null items and
            // subclasses go to the base selector.
            if (item?.GetType() != typeof(OutputEntry))
                return base.SelectTemplate(item, container);

            var currentItem = (OutputEntry)item;

            string resourceKey = string.Empty;
            switch (currentItem.OutputType)
            {
                case TargetOutputType.MyTaxes:
                    resourceKey = "TargetMyTaxYearItemTemplate";
                    break;
                default:
                    // Other defined output types get no specific key and still reach the lookup;
                    // an undefined numeric value throws.
                    if (!Enum.IsDefined(currentItem.OutputType))
                        throw new ArgumentOutOfRangeException();
                    break;
            }

            // TryFindResource returns null when nothing is found, and the cast yields null for a
            // resource that is not a DataTemplate.
            return Application.Current.TryFindResource(resourceKey) as DataTemplate;
        }
    }
}
