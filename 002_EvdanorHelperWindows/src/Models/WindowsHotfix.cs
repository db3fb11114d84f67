/*
 * Holds one installed hotfix as strings and renders it as a single quoted summary line.
 */
namespace Evdanor.Helper.Windows.Models;

public class WindowsHotfix
{
    /// <summary>
    /// Leaves every property null until it is set.
    /// </summary>
    public WindowsHotfix() { }

    public WindowsHotfix(string caption, string csName, string description, string fixComments, string hotFixId, string installedBy, string installedOn)
    {
        Caption = caption;
        CsName = csName;
        Description = description;
        FixComments = fixComments;
        HotFixId = hotFixId;
        InstalledBy = installedBy;
        // Unlike Root, where it is object, the install time is kept here as text.
        InstalledOn = installedOn;
    }

    public string Caption { get; set; }
    public string CsName { get; set; }
    public string Description { get; set; }
    public string FixComments { get; set; }
    public string HotFixId { get; set; }
    public string InstalledBy { get; set; }
    public string InstalledOn { get; set; }

    public override string ToString()
    {
        // A null property prints as empty quotes ('').
        return $"WindowsHotfix - Caption: '{Caption}', CSName: '{CsName}', Description: '{Description}', FixComments: '{FixComments}', HotFixID: '{HotFixId}', InstalledBy: '{InstalledBy}', InstalledOn: '{InstalledOn}'";
    }
}
