using System;
using Newtonsoft.Json;

namespace Evdanor.Models.Datev.DatevDms;

/// <summary>
/// A DMS user or user group. Name and the two flags can only be set through the constructor or by
/// deserialization.
/// </summary>
public class DmsUser
{
    /// <summary>
    /// Gets or Sets Name
    /// </summary>
    [JsonProperty]
    public string Name { get; private set; }

    /// <summary>
    /// Gets or Sets IsDeleted
    /// </summary>
    [JsonProperty]
    public bool? IsDeleted { get; private set; }

    /// <summary>
    /// Gets or Sets IsUserGroup
    /// </summary>
    [JsonProperty]
    public bool? IsUserGroup { get; private set; }

    /// <summary>
    /// Gets or Sets Id
    /// </summary>
    public Guid? Id { get; set; }

    /// <summary>
    /// This parameterless constructor leaves every value null, for deserialization.
    /// </summary>
    public DmsUser()
    {
    }

    /// <summary>
    /// Returns an instance of a User with the provided data
    /// </summary>
    /// <param name="name">Name of the group</param>
    /// <param name="isDeleted">Status of the group</param>
    /// <param name="isUserGroup">Boolean True if the group is an user group</param>
    /// <param name="guid">The GUID of the user group</param>
    public DmsUser(string name, bool? isDeleted, bool? isUserGroup, Guid? guid)
    {
        Name = name;
        IsDeleted = isDeleted;
        IsUserGroup = isUserGroup;
        Id = guid;
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
        // A null flag prints as empty rather than False.
        return $"User - Id: {Id}, Name: {Name}, IsUserGroup: {IsUserGroup}, IsDeleted: {IsDeleted}";
    }
}
