/*
 * User account whose Devices entries point back to it through CreatedBy.
 */
namespace Evdanor.ApiClient.Models;

public class User
{
    public int UserId { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public string Name { get; set; }
    public bool IsDeleted { get; set; }
    public ICollection<Devicex> Devices { get; set; }
}
