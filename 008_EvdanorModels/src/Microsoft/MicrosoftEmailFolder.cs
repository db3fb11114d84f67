/*
 * Folder name, id and subfolder count, held as public fields rather than properties.
 */
namespace Evdanor.Models.Microsoft
{
    public class MicrosoftEmailFolder
    {
        public string Name;
        public string Id;
        public int SubfolderCount;
    }
}
