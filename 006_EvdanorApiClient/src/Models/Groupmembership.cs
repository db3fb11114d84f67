/*
 * Named group with an id and a deletion flag.
 */
namespace Evdanor.ApiClient.Models;

public class Groupmembership
{
    public int GroupmembershipId { get; set; }
    public string GroupName { get; set; }
    public bool IsDeleted { get; set; }
}
