/*
 * Queries the Windows identity, administrator and elevation status, and the logged-on user.
 */
using System.Security.Principal;

namespace Evdanor.Helper.Interfaces
{
    public interface IWindowsIdentityHelper
    {
        public bool IsUserAdministrator();

        public WindowsIdentity GetWindowsIdentity();

        public bool IsApplicationElevated();

        public string GetLoggedOnUser();
    }
}
