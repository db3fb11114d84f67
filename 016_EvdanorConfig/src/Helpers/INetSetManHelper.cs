namespace Evdanor.Helper.Interfaces
{
    public interface INetSetManHelper
    {
        bool DisableUpdateCheck();
    }
}
