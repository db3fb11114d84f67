/*
 * Contract for obtaining a hardware serial number as a string.
 */
namespace Evdanor.Helper.Windows.Interfaces
{
    public interface IHardwareIdentifier
    {
        string GetHardwareSerialNumber();
    }
}
