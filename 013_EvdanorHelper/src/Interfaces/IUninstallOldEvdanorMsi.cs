namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Removes an older MSI based Evdanor installation before or alongside the current one.
    /// </summary>
    public interface IUninstallOldEvdanorMsi
    {
        bool Uninstall();
        Task<bool> UninstallAsync();
    }
}
