/*
 * Answers identity questions about the current process and the user signed in at the console. The
 * administrator and elevation checks use the current WindowsIdentity. GetLoggedOnUser asks
 * query.exe, through IProcessUtil2 and cmd, for the active session's user, prefixes the machine
 * name, then adopts the casing of a matching account from WMI Win32_UserAccount. GetLogonUser is a
 * separate WMI route through interactive logon sessions. Several methods turn failures into false,
 * null or a partial name instead of throwing.
 */
using System.Diagnostics;
using System.Management;
using System.Security.Principal;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models.Interfaces;

namespace Evdanor.Helper.Helpers;

public class WindowsIdentityHelper : IWindowsIdentityHelper
{
    #region Private Fields

    private readonly ILogger _log;
    private readonly IProcessUtil2 _processUtil2;

    #endregion

    #region C'tors

    public WindowsIdentityHelper(ILogger logger, IProcessUtil2 processUtil2)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _processUtil2 = processUtil2 ?? throw new Exception("IProcessUtil2 not initialized!");
    }

    #endregion

    #region Public Methods

    public bool IsUserAdministrator()
    {
        try
        {
            // When GetWindowsIdentity returns null, the WindowsPrincipal constructor throws and
            // the catch below reports false, so a false result also covers an unavailable
            // identity.
            return new WindowsPrincipal(GetWindowsIdentity())
                .IsInRole(WindowsBuiltInRole.Administrator);
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public WindowsIdentity GetWindowsIdentity()
    {
        try
        {
            return WindowsIdentity.GetCurrent();
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }

        return null;
    }

    public bool IsApplicationElevated()
    {
        var identity = WindowsIdentity.GetCurrent();
        // With a real elevated token, Owner does not match the user SID
        // With impersonation, Owner still equals the user SID
        return identity.Owner != identity.User;
    }
    
    public string GetLoggedOnUser()
    {
        _log.Info("GetLoggedOnUser()");

        var loginUserName = GetLogonUser2();

        var users = GetWindowsUsers();
        var loggedOnUser = loginUserName;
        // A case-insensitive match replaces the name with the account's own spelling from WMI;
        // with no match, the query.exe form is returned unchanged.
        foreach (var userEntry in users)
        {
            if (string.Equals(loggedOnUser, userEntry, StringComparison.CurrentCultureIgnoreCase))
            {
                loggedOnUser = userEntry;
                break;
            }
        }

        _log.Debug($"loggedOnUser: {loggedOnUser}");

        return loggedOnUser;
    }

    /// <summary>
    /// Supported in Windows Server 2016 and above and Windows 10 and above
    /// </summary>
    /// <returns>login user name</returns>
    public string GetLogonUser()
    {
        _log.Info("GetLogonUser()");

        // LogonType 2 selects interactive logon sessions. The first session whose associated
        // account can be read supplies the result, and errors while reading one session's accounts
        // are ignored so the next session is tried; the method returns null when none succeeds.
        var searcher = new ManagementObjectSearcher(
            "Select * from Win32_LogonSession Where LogonType = 2");
        foreach (var mo in searcher.Get().OfType<ManagementObject>())
        {
            var collection = new ManagementObjectSearcher(
                "ASSOCIATORS OF {Win32_LogonSession.LogonId=" + mo["LogonId"] +
                "} WHERE AssocClass=Win32_LoggedOnUser Role=Dependent").Get();

            try
            {
                foreach (var queryObj in collection.OfType<ManagementObject>())
                {
                    var container = queryObj.Path.Server;
                    var user = queryObj["Name"]?.ToString();
                    var account = $"{container}\\{user}";

                    _log.Verbose($"logged-on user: {account}", VerbosityLevel.Level1);

                    return account.Trim();
                }
            }
            catch
            {
                // ignored
            }
        }

        return null;
    }

    /// <summary>
    /// Supported in Windows Server 2016 and above and Windows 10 and above
    /// </summary>
    /// <returns>login user name</returns>
    public string GetLogonUser2()
    {
        _log.Info("GetLogonUser2()");
        
        var identity = "";
        try
        {
            var computerName = Environment.MachineName;
            // Any failure here, including one inside QueryUserName, is logged and leaves identity
            // as an empty string, so the method returns "" rather than null.
            var userName = QueryUserName();
            identity = computerName + "\\" + userName;
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }

        _log.Debug($"identity: {identity}");

        return identity.Trim();
    }

    #endregion

    #region Private Methods

    private string QueryUserName()
    {
        var id = string.Empty;
        var queryExe = @"C:\Windows\System32\query.exe";
        var queryExeSysNative = @"C:\Windows\sysnative\query.exe";
        const string arguments = @"user";

        var queryExe64 = File.Exists(queryExe);

        // The sysnative path, which lets a 32-bit process reach the 64-bit System32 under WOW64,
        // is tried first, with System32 as the fallback; if neither exists, an empty string is
        // returned without starting a process.
        if (!File.Exists(queryExeSysNative))
        {
            if (queryExe64)
            {
                queryExeSysNative = queryExe;
            }
            else
            {
                return id;
            }
        }

        _log.Verbose($"queryExe: {queryExeSysNative}", VerbosityLevel.Level4);

        var processExe = "cmd.exe";
        var processArguments = $"/C \"{queryExeSysNative} {arguments}\"";

        var res = _processUtil2.RunProcess(processExe, processArguments, out var output);

        _log.Debug($"res: {res}");

        foreach (var line in output)
        {
            _log.Verbose($"output line: {line}", VerbosityLevel.Level4);
        }

        if (output.Count <= 1) return id;
        if (output[1].StartsWith(">"))
        {
            id = output[1].Substring(1, output[1].IndexOf(" ", StringComparison.Ordinal));
        }

        _log.Debug($"username: {id}");

        return id;
    }

    /// <summary>
    /// Supported in Windows Server 2016 and above and Windows 10 and above
    /// </summary>
    /// <returns>list of windows users</returns>
    private List<string> GetWindowsUsers()
    {
        var users = new List<string>();
        var searcher = new ManagementObjectSearcher(new SelectQuery("Win32_UserAccount"));
        foreach (var queryObj in searcher.Get().OfType<ManagementObject>())
        {
            _log.Verbose($"Username : {queryObj["Name"]}", VerbosityLevel.Level1);

            // Each entry is built as path server plus "\" plus account name, so it can be compared
            // with the machine-qualified name from GetLogonUser2.
            users.Add($"{queryObj.Path.Server}\\{queryObj["Name"]}");
        }

        return users;
    }

    #endregion
}
