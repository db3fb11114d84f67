namespace Evdanor.Config.Models.Enums;

public static class ConfigVersionExtensions
{
    /// <summary>
    /// The member declared just before this one (the release before it); the first member returns
    /// itself.
    /// </summary>
    public static ConfigVersion Previous(this ConfigVersion version)
    {
        var versions = Enum.GetValues<ConfigVersion>();
        var index = Array.IndexOf(versions, version);
        return index > 0 ? versions[index - 1] : version;
    }
}
