/*
 * Device record holding license fields, a deletion flag, its creator, current version and group
 * membership. Through User.Devices, a User and its Devicex entries reference each other.
 */
namespace Evdanor.ApiClient.Models;

public class Devicex
{
    public int DeviceId { get; set; }
    public string HardwareId { get; set; }
    public string Serial { get; set; }
    public DateTime? Expires { get; set; }
    public string ActivationCode { get; set; }
    public string Features { get; set; }
    public string Contractor { get; set; }
    public string AdditionalInformation { get; set; }
    public bool IsDeleted { get; set; }
    public User CreatedBy { get; set; }
    public Version CurrentVersion { get; set; }
    public Groupmembership GroupMembership { get; set; }
}
