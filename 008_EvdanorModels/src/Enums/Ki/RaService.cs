/*
 * RA service components Server, Model and Venv, numbered 0 to 2.
 */
namespace Evdanor.Models.Enums.Ki
{
    public enum RaService
    {
        Server = 0,
        Model = 1,
        Venv = 2
    }
}
