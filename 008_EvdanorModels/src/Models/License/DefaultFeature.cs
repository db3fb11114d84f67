/*
 * License feature hierarchy. DefaultFeature holds the expiration date and activation state, and
 * each subclass only overrides its display name and FeatureType. A feature is inactive with
 * ExpirationDate at DateTime.MinValue until Activate is called. Deactivate clears only the flag
 * and leaves the date.
 */
using System;
using Evdanor.Models.Enums.License;
using Evdanor.Models.Interfaces;

namespace Evdanor.Models.Models.License;

public abstract class DefaultFeature : IEvdanorFeature
{
    public virtual string FeatureName => "Default";
    public virtual FeatureType FeatureType => FeatureType.Default;
    /// <summary>
    /// FeatureIndex is the integer value of the FeatureType enum member the subclass returns.
    /// </summary>
    public int FeatureIndex => (int)FeatureType;
    public DateTime ExpirationDate { get; private set; }
    /// <summary>
    /// IsExpired is evaluated against local time on every read, so it turns true once the date
    /// passes without any further call.
    /// </summary>
    public bool IsExpired => ExpirationDate < DateTime.Now;
    public bool IsActivated { get; private set; }

    public void Activate(DateTime expirationDate, string activationValue)
    {
        ExpirationDate = expirationDate;
        // isExpired is true while expirationDate lies after the current local time. For example,
        // activationValue "1" with a date one day ahead activates the feature. "true", "01", or a
        // past date leave it inactive.
        var isExpired = expirationDate > DateTime.Now;
        var isActivated = activationValue == "1";

        // The flag is fixed at call time and is not recomputed when the date later passes, unlike
        // IsExpired.
        IsActivated = isActivated && isExpired;
    }

    public void Deactivate()
    {
        IsActivated = false;
    }

    public override string ToString()
    {
        return
            $"{nameof(IEvdanorFeature)} - Index: {FeatureIndex}, Name: '{FeatureName}', Type: '{FeatureType}', {nameof(ExpirationDate)}: '{ExpirationDate}', {nameof(IsActivated)}: {IsActivated}";
    }
}

public class EvdanorFeature : DefaultFeature
{
    public override string FeatureName => "evdanor.";
    public override FeatureType FeatureType => FeatureType.Evdanor;
}

public class FinancialStatementFeature : DefaultFeature
{
    public override string FeatureName => "Jahresabschluss";
    public override FeatureType FeatureType => FeatureType.FinancialStatement;
}

public class FolderSearchFeature : DefaultFeature
{
    public override string FeatureName => "Ordnersuche";
    public override FeatureType FeatureType => FeatureType.FolderSearch;
}

public class CardReaderFeature : DefaultFeature
{
    public override string FeatureName => "Kartenleser";
    public override FeatureType FeatureType => FeatureType.CardReader;
}

public class SAPFeature : DefaultFeature
{
    public override string FeatureName => "SAP";
    public override FeatureType FeatureType => FeatureType.SAP;
}

public class OSIRISFeature : DefaultFeature
{
    public override string FeatureName => "OSIRIS";
    public override FeatureType FeatureType => FeatureType.OSIRIS;
}

public class RAFeature : DefaultFeature
{
    public override string FeatureName => "RA";
    public override FeatureType FeatureType => FeatureType.RA;
}
