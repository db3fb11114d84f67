/*
 * License record: features code, serial, activation code, customer, lock items, key, publishing
 * and deletion flags, and the client application.
 */
using System;
using System.Collections.Generic;

namespace Evdanor.Models.Models.License;

public class EvdanorLicense
{
    public int LicenseId { get; set; }
    public DateTime ExpirationDate { get; set; }
    public string FeaturesCode { get; set; }
    public string Serial { get; set; }
    public string ActivationCode { get; set; }
    public string CustomerName { get; set; }
    public string LicenseDescription { get; set; }
    public IEnumerable<string> LockItems { get; set; }
    public string LicenseKey { get; set; }
    [Obsolete]
    public string Application { get; set; }
    public bool Published { get; set; }
    public DateTime? CreationDate { get; set; }
    public Guid UniqueId { get; set; }
    public bool IsDeleted { get; set; }
    public string ClientApplication { get; set; }
    
    public EvdanorLicense()
    {
        // Only this constructor assigns a new UniqueId. The two-argument constructor leaves it
        // Guid.Empty and leaves CreationDate null.
        UniqueId = Guid.NewGuid();
        
    }

    public EvdanorLicense(string featuresCode, DateTime expirationDate)
    {
        FeaturesCode = featuresCode;
        ExpirationDate = expirationDate;
    }

    public override string ToString()
    {
        // The output includes ActivationCode and LicenseKey but omits LicenseDescription and
        // LockItems. The obsolete Application is still read here.
        return
            $"License - LicenseId: {LicenseId}, ExpirationDate: {ExpirationDate}, FeaturesCode: {FeaturesCode}, Serial: {Serial}, ActivationCode: {ActivationCode}, CustomerName: {CustomerName}, LicenseKey: {LicenseKey}, {nameof(Application)}: {Application}, {nameof(Published)}: {Published}, {nameof(CreationDate)}: {CreationDate}, {nameof(UniqueId)}: {UniqueId}, {nameof(IsDeleted)}: {IsDeleted}, {nameof(ClientApplication)}: {ClientApplication}";

    }
}
