namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Cache folders below a configured root; Configure returns the same instance for chaining.
    /// </summary>
    public interface ICacheFolder
    {
        ICacheFolder Configure(string rootPath);
        string GetCacheFolderForDocuments(string subFolder = null);
    }
}
