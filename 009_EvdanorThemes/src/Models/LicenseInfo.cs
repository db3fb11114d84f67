/*
 * Bindable holder for license details shown in the UI. The text properties and LicenseKey raise
 * PropertyChanged when set. Setting LicenseKey also fires LicenseKeyChanged so listeners can react
 * to a new key. The enum, date and remaining auto-properties raise no notification of their own,
 * so RaisePropertyChanged lets outside code refresh their bindings after changing them.
 */
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Evdanor.Models.Annotations;
using Evdanor.License.Models.Enums;

namespace Evdanor.Themes.Models;

public class LicenseInfo : INotifyPropertyChanged
{
    public LicenseStatus LicenseStatus { get; set; }

    private string _licenseStatusText;
    /// <summary>
    /// Invoked with typeof(LicenseInfo) as sender, not the instance, so handlers cannot tell which
    /// object changed from the sender.
    /// </summary>
    public EventHandler LicenseKeyChanged;

    public string LicenseStatusText
    {
        get { return _licenseStatusText; }
        set
        {
            _licenseStatusText = value;
            OnPropertyChanged();
        }
    }

    private string _licenseKey;
    public string LicenseKey
    {
        get { return _licenseKey; }
        set
        {
            _licenseKey = value;
            OnPropertyChanged();
            OnLicenseKeyChanged(EventArgs.Empty);
        }
    }

    public LicenseType LicenseType { get; set; }

    private string _licenseTypeText;

    public string LicenseTypeText
    {
        get { return _licenseTypeText; }
        set
        {
            _licenseTypeText = value;
            OnPropertyChanged();
        }
    }

    public string LicenseDescription { get; set; }
    public DateTime ExpirationDate { get; set; }

    public string ExpirationDateText
    {
        get
        {
            // An unset date equals default(DateTime), which displays as an empty string; any other
            // date uses the current culture's format.
            if (ExpirationDate == new DateTime())
            {
                return "";
            }
            return ExpirationDate.ToString(CultureInfo.CurrentCulture);

        }
    }

    public string ExpiresIn { get; set; }
    public string AdditionalInfos { get; set; }

    private void OnLicenseKeyChanged(EventArgs e)
    {
        LicenseKeyChanged?.Invoke(typeof(LicenseInfo), e);
    }

    /// <summary>
    /// Used for log or debug output; it lists every field except LicenseKey.
    /// </summary>
    public override string ToString()
    {
        return $"{nameof(LicenseInfo)} - {nameof(LicenseStatus)}: {LicenseStatus}, {nameof(LicenseStatusText)}: '{LicenseStatusText}', {nameof(LicenseType)}: {LicenseType}, {nameof(LicenseTypeText)}: '{LicenseTypeText}', {nameof(LicenseDescription)}: '{LicenseDescription}', {nameof(ExpirationDate)}: {ExpirationDate}, {nameof(ExpirationDateText)}: '{ExpirationDateText}', {nameof(ExpiresIn)}: {ExpiresIn}, {nameof(AdditionalInfos)}: {AdditionalInfos}";
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Public counterpart of OnPropertyChanged, for example to refresh ExpirationDateText after
    /// ExpirationDate was changed.
    /// </summary>
    public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
