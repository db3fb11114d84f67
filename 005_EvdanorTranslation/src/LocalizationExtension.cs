/*
 * Binds one-way to the shared LanguageSource indexer through the path "[key]", so the text
 * refreshes when the culture changes.
 */
using System.Windows.Data;

namespace Evdanor.Translation;

public class LocalizationExtension : Binding
{
    public LocalizationExtension(string name)
        : base("[" + name + "]")
    {
        Mode = BindingMode.OneWay;
        Source = LanguageSource.Instance;
    }
}
