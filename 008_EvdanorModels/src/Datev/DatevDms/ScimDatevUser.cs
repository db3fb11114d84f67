/*
 * A DATEV user with an id, display name, given name and family name; the parameterless constructor
 * leaves all four null.
 */
namespace Evdanor.Models.Datev.DatevDms;

public class ScimDatevUser
{
    public string Id { get; set; }
    public string DisplayName { get; set; }
    public string GivenName { get; set; }
    public string FamilyName { get; set; }

    public ScimDatevUser()
    {
    }

    public ScimDatevUser(string id, string displayName, string givenName, string familyName)
    {
        Id = id;
        DisplayName = displayName;
        GivenName = givenName;
        FamilyName = familyName;
    }
}
