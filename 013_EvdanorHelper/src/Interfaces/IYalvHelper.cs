/*
 * Checks for a YALV install and tries to set its rights and update its folders XML.
 */
namespace Evdanor.Helper.Interfaces
{
    public interface IYalvHelper
    {
        bool IsYalvInstalled();
        bool TrySetYalvRights();
        bool TryUpdateYalvFoldersXml();
    }
}
