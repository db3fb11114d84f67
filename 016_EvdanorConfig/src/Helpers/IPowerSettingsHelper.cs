namespace Evdanor.Helper.Interfaces
{
    public interface IPowerSettingsHelper
    {
        bool SetUsb3LinkPowerManagementToOff();
    }
}
