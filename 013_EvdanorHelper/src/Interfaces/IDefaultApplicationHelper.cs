namespace Evdanor.Helper.Interfaces
{
    public interface IDefaultApplicationHelper
    {
        /// <summary>
        /// The program registered to open files of the extension (given without dot, e.g. "pdf"),
        /// or null when none is registered.
        /// </summary>
        string GetDefaultApplication(string extension);
    }
}
