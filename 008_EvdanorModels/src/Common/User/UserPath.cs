/*
 * A named path that a user can send documents to, linked to a target by id and type, with an
 * optional client number.
 */
namespace Evdanor.Models.Common.User;

public class UserPath
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Path { get; set; }
    public int TargetId { get; set; }
    public TargetOutputType TargetType { get; set; }
    public string ClientNumber { get; set; }

    /// <summary>
    /// Prints all six fields; string values are quoted so empty and null both show as ''.
    /// </summary>
    public override string ToString()
    {
        return
            $"UserPath - Id: {Id}, Name: '{Name}', Path: '{Path}', TargetId: {TargetId}, TargetType: '{TargetType}', " +
            $"ClientNumber: '{ClientNumber}'";
    }
}
