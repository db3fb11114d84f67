namespace Evdanor.Helper.Interfaces
{
    public interface IPowerShellIseSetup
    {
        Task<bool> UninstallPowershellIseAsync();
    }
}
