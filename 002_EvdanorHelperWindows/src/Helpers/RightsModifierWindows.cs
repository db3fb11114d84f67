/*
 * Checks and grants NTFS access rules for a target account, which defaults to the logged-on user
 * reported by `_windowsIdentityHelper`. The check methods read each path's explicit and inherited
 * rules, translate them into `WindowsRights`, and look for an Allow rule whose mask covers an
 * expected right (FullControl by default). The fix methods add Allow rules, FullControl and Modify
 * by default, to files and directories one path at a time. Folder-wide operations raise `Progress`
 * in percent steps. The resolved current and default users are cached in fields after their first
 * lookup.
 */
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Windows.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models.Annotations;
using FileSystemRights = System.Security.AccessControl.FileSystemRights;

namespace Evdanor.Helper.Windows.Helpers;

public class WindowsUser
{
    public string UserName;
    public string DomainName;
    public string FullName;
    public bool IsAdmin;
}

/// <summary>
/// One access rule reduced to its translated account name, rights mask and Allow/Deny type.
/// </summary>
public class WindowsRights
{
    public readonly string Account;
    public readonly FileSystemRights FileSystemRights;
    public readonly AccessControlType AccessControlType;

    public WindowsRights( string account, FileSystemRights fileSystemRights, AccessControlType accessControlType )
    {
        Account = account;
        FileSystemRights = fileSystemRights;
        AccessControlType = accessControlType;
    }
}

/// <summary>
/// Carries raw counters; `OnProgressChanged` rescales them in place to a percentage before raising
/// the event.
/// </summary>
public class ProgressEventArgs : EventArgs
{
    public int CurProgress { get; set; }

    public int MaxProgress { get; set; }

    public ProgressEventArgs( int curProgress, int maxProgress )
    {
        CurProgress = curProgress;
        MaxProgress = maxProgress;
    }
}

public class RightsModifierWindows : IRightsModifierWindows
{
    /// <summary>
    /// Raised only when the raw counter lands on a whole-percent step.
    /// </summary>
    public event EventHandler<ProgressEventArgs> Progress;

    /// <summary>
    /// Example: MaxProgress 250 gives a delta of 2, so CurProgress 4 passes `4 % 2 == 0` and is
    /// reported as 2 of 100, while 5 is skipped.
    /// </summary>
    private void OnProgressChanged( ProgressEventArgs e )
    {
        try
        {
            // divide by 100 => new value => if mod 100 == 0 => update e as 100%
            int deltaValue = e.MaxProgress / 100; 
            // When MaxProgress is below 100, the delta is 0 and no event is raised for that run at
            // all.
            if (deltaValue != 0) 
            {
                if( e.CurProgress % deltaValue == 0 )
                {
                    e.CurProgress = e.CurProgress / deltaValue;
                    e.MaxProgress = 100;
                    
                    Progress?.Invoke( this, e );
                }
            }
        }
        catch( DivideByZeroException )
        {
        }
    }
    
    private const string DEFAULT_DOMAIN_NAME = "VORDEFINIERT";
    private const string DEFAULT_USER_NAME = "Benutzer";

    private readonly ILogger _log;
    private readonly IWindowsIdentityHelper _windowsIdentityHelper;
    /// <summary>
    /// Filled on first lookup and never cleared, so later account changes are not seen by this
    /// instance.
    /// </summary>
    [CanBeNull] private WindowsUser _currentUser;
    [CanBeNull] private WindowsUser _defaultUser;

    public RightsModifierWindows( ILogger logger, IWindowsIdentityHelper windowsIdentityHelper )
    {
        _log = logger ?? throw new Exception("ILogger not initialized!"); 
        _windowsIdentityHelper = windowsIdentityHelper ?? throw new Exception("IWindowsIdentityHelper not initialized!"); 
    }

    #region TryCheck

    /// <summary>
    /// A null account falls back to the default user and null rights fall back to FullControl.
    /// Returns false, with the error logged, on any exception, including an unreadable ACL or a
    /// failed default-user lookup.
    /// </summary>
    public bool TryCheckFileRights( string fileName, string expectedAccount = null, List<FileSystemRights> expectedRights = null )
    {
        _log.Verbose($"{nameof(TryCheckFileRights)}( fileName: '{fileName}' )", VerbosityLevel.Low);

        try
        {
            if (expectedAccount == null)
            {
                expectedAccount = GetDefaultUser().FullName;
            }

            if (expectedRights == null)
            {
                expectedRights = GetExpectedRights();
            }

            var expectedControlType = AccessControlType.Allow;

            var rightsList = GetFileRights( fileName );
            return CheckRights(rightsList, expectedAccount, expectedRights, expectedControlType);
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return false;
        }
    }
    
    public bool TryCheckDirectoryRights( string dirName, string expectedAccount = null, List<FileSystemRights> expectedRights = null )
    {
        _log.Verbose($"{nameof(TryCheckDirectoryRights)}( dirName: '{dirName}' )", VerbosityLevel.Low);

        try
        {
            if (expectedAccount == null)
            {
                expectedAccount = GetDefaultUser().FullName;
            }

            if (expectedRights == null)
            {
                expectedRights = GetExpectedRights();
            }

            var expectedControlType = AccessControlType.Allow;

            var rightsList = GetDirectoryRights( dirName );
            return CheckRights(rightsList, expectedAccount, expectedRights, expectedControlType);
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return false;
        }
    }

    /// <summary>
    /// Checks every file, then every directory, below `dirName`; the root directory itself is not
    /// checked. Returns false if any path fails or the enumeration throws. In the enumeration case
    /// `badRightsPaths` stays empty.
    /// </summary>
    public bool TryCheckFolderStructureRights( string dirName, out List<string> badRightsPaths, string expectedAccount = null, List<FileSystemRights> expectedRights = null )
    {
        _log.Verbose($"{nameof(TryCheckFolderStructureRights)}( dirName: '{dirName}' )", VerbosityLevel.Low);
        bool result = true;
        badRightsPaths = new List<string>();

        #region TryCheck

        try
        {
            // Recursive enumeration throws if any subfolder cannot be listed, which sends the
            // whole call to the catch block.
            var dirs = Directory.GetDirectories(dirName, "*", SearchOption.AllDirectories);
            var files = Directory.GetFiles(dirName, "*", SearchOption.AllDirectories);

            // calc progress max
            int curProgress = 0;
            int maxProgress = (dirs.Length + files.Length);

            _log.Verbose($"checking {files.Length} files ...", VerbosityLevel.Medium);
            foreach( var file in files )
            {
                if( !TryCheckFileRights( file, expectedAccount, expectedRights ) )
                {
                    badRightsPaths.Add( file );
                    result = false;
                }
                
                // Post-increment means the first report is 0 and the last is `maxProgress - 1`.
                OnProgressChanged(new ProgressEventArgs(curProgress++, maxProgress));
            }

            _log.Verbose($"checking {dirs.Length} directories ...", VerbosityLevel.Medium);
            foreach( var dir in dirs )
            {
                if( !TryCheckDirectoryRights( dir, expectedAccount, expectedRights ) )
                {
                    badRightsPaths.Add( dir );
                    result = false;
                }
                
                OnProgressChanged(new ProgressEventArgs(curProgress++, maxProgress));
            }
            
            if( badRightsPaths.Count > 0 )
            {
                _log.Warn($"{badRightsPaths.Count} files/folders with missing rights found");
            }
            else
            {
                _log.Info("no missing rights found.");
            }
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return false;
        }

        #endregion

        return result;
    }

    /// <summary>
    /// True when any Allow rule for exactly this account string, explicit or inherited, has a mask
    /// that contains all bits of one of the expected rights. The account match is case-sensitive.
    /// </summary>
    private bool CheckRights( List<WindowsRights> rightsList, string expectedAccount, List<FileSystemRights> expectedRights, AccessControlType expectedControlType )
    {
        var rightsExist = false;
        
        foreach( var rights in rightsList )
        {
            if( rights.Account == expectedAccount && rights.AccessControlType == expectedControlType )
            {
                foreach( var right in expectedRights )
                {
                    // Example: a FullControl rule contains every Modify bit, so it satisfies an
                    // expected Modify; a Modify-only rule lacks bits of FullControl and does not.
                    if( ( rights.FileSystemRights & right ) == right )
                    {
                        rightsExist = true;
                    }
                }
            }
        }

        return rightsExist;
    }
    
    #endregion
    
    #region TryFix

    /// <summary>
    /// Delegates with a null rights list, so the defaults from `GetRightsToSet` apply.
    /// </summary>
    public bool TryFixFileRights( string fileName, string userAccount = null )
    {
        return TryFixFileRights(fileName, userAccount, null);
    }
    
    /// <summary>
    /// Adds each right as its own Allow rule for the account, in list order. A failure stops the
    /// loop and returns false, and rights already written stay applied.
    /// </summary>
    public bool TryFixFileRights( string fileName, string userAccount = null, List<FileSystemRights> rightsList = null )
    {
        _log.Verbose($"{nameof(TryFixFileRights)}( fileName: '{fileName}' )", VerbosityLevel.Medium);

        try
        {
            if (userAccount == null)
            {
                userAccount = GetDefaultUser().FullName;
            }

            if (rightsList == null)
            {
                rightsList = GetRightsToSet();
            }

            foreach( var rights in rightsList )
            {
                SetFileRights( fileName, userAccount, rights, AccessControlType.Allow );
            }
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Continues past failures, so every file is attempted; the result is false if any one failed.
    /// </summary>
    public bool TryFixFilesRights( List<string> fileNames, string userAccount = null, List<FileSystemRights> rightsList = null )
    {
        var result = true;

        foreach( var curFile in fileNames )
        {
            if( !TryFixFileRights( curFile, userAccount, rightsList ) )
            {
                result = false;
            }
        }

        return result;
    }
    
    public bool TryFixDirectoryRights( string dirName, string userAccount = null, List<FileSystemRights> rightsList = null )
    {
        _log.Verbose($"{nameof(TryFixDirectoryRights)}( dirName: '{dirName}' )", VerbosityLevel.Medium);

        try
        {
            if (userAccount == null)
            {
                userAccount = GetDefaultUser().FullName;
            }

            if (rightsList == null)
            {
                rightsList = GetRightsToSet();
            }

            foreach( var rights in rightsList )
            {
                SetDirectoryRights( dirName, userAccount, rights, AccessControlType.Allow );
            }
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return false;
        }
        
        return true;
    }
    
    public bool TryFixDirectoriesRights( List<string> dirNames, string userAccount = null, List<FileSystemRights> rightsList = null )
    {
        var result = true;

        // The query is lazy; the foreach over `Where` enumerates every element, so every directory
        // is fixed even after an earlier one fails.
        var fullFix = dirNames.Select(curFile => TryFixDirectoryRights( curFile, userAccount, rightsList ));

        foreach( var fileResult in fullFix.Where(fileResult => fileResult == false) )
        {
            result = false;
        }

        return result;
    }
    
    /// <summary>
    /// Takes a mixed list of files and directories and reports progress per path. `IsFile` runs
    /// outside any try, so a path that does not exist throws to the caller.
    /// </summary>
    public bool TryFixFolderStructureRights( List<string> pathNames, string userAccount = null, List<FileSystemRights> rightsList = null )
    {
        _log.Warn($"{nameof(TryFixFolderStructureRights)}( {nameof(pathNames)} ({pathNames.Count}) )");
        bool result = true;

        int curProgress = 0;
        int maxProgress = pathNames.Count;
        
        foreach( var path in pathNames )
        {
            if( IsFile(path) )
            {
                if( !TryFixFileRights( path, userAccount, rightsList ) )
                {
                    result = false;
                }
                
                OnProgressChanged(new ProgressEventArgs(curProgress++, maxProgress));
            }
            else // IsDir
            {
                if( !TryFixDirectoryRights( path, userAccount, rightsList ) )
                {         
                    result = false;
                }
            	
                OnProgressChanged(new ProgressEventArgs(curProgress++, maxProgress));
            }
        }

        return result;
    }

    #endregion

    /// <summary>
    /// The first call reads the process identity and its Administrator role and caches the result.
    /// Later calls return that same instance, so changes made to it by callers are shared.
    /// </summary>
    public WindowsUser GetCurrentUser()
    {
        var windowsUser = new WindowsUser();
        if (_currentUser == null)
        {
            windowsUser.DomainName = Environment.UserDomainName;
            windowsUser.UserName = Environment.UserName;

            using ( WindowsIdentity identity = WindowsIdentity.GetCurrent() )
            {
                windowsUser.FullName = identity.Name;
                WindowsPrincipal principal = new WindowsPrincipal( identity );
                windowsUser.IsAdmin = principal.IsInRole( WindowsBuiltInRole.Administrator );
            }

            _currentUser = windowsUser;
        }
        else
        {
            windowsUser = _currentUser;
        }
        
        return windowsUser;
    }

    private WindowsUser GetDefaultUser()
    {
        var windowsUser = new WindowsUser();
        if (_defaultUser == null)
        {
            var loggedUser = _windowsIdentityHelper.GetLoggedOnUser().Split( '\\' );
            windowsUser.DomainName = loggedUser[0];
            windowsUser.UserName = loggedUser[1];
            windowsUser.FullName = windowsUser.DomainName + "\\" + windowsUser.UserName;

            _defaultUser = windowsUser;
        }
        else
        {
            windowsUser = _defaultUser;
        }
        
        return windowsUser;
    }

    private List<FileSystemRights> GetExpectedRights()
    {
        var expectedRights = new List<FileSystemRights>();
        expectedRights.Add( FileSystemRights.FullControl );

        return expectedRights;
    }

    /// <summary>
    /// Both entries become separate Allow rules, FullControl first and then Modify.
    /// </summary>
    private List<FileSystemRights> GetRightsToSet()
    {
        var rightsList = new List<FileSystemRights>();
        rightsList.Add( FileSystemRights.FullControl );
        rightsList.Add( FileSystemRights.Modify );

        return rightsList;
    }
    
    public List<WindowsRights> GetFileRights( string fileName )
    {
        _log.Verbose($"{nameof(GetFileRights)}( fileName: '{fileName}' )", VerbosityLevel.High);

        // Only the access section is read, so the SeSecurityPrivilege is not required.
        var fileSecurity = new FileSecurity( fileName, AccessControlSections.Access );
            
        // Includes explicit and inherited rules as SIDs; `GetRights` translates them to account
        // names.
        AuthorizationRuleCollection authorizationRuleCollection =
            fileSecurity.GetAccessRules( true, true, typeof( SecurityIdentifier ) );

        return GetRights( authorizationRuleCollection );
    }
    
    public List<WindowsRights> GetDirectoryRights( string dirName )
    {
        _log.Verbose($"{nameof(GetDirectoryRights)}( dirName: '{dirName}' )", VerbosityLevel.High);

        var info = new DirectoryInfo( dirName );

        AuthorizationRuleCollection authorizationRuleCollection =
            info.GetAccessControl().GetAccessRules( true, true, typeof( SecurityIdentifier ) );

        return GetRights( authorizationRuleCollection );
    }

    private List<WindowsRights> GetRights( AuthorizationRuleCollection authorizationRuleCollection )
    {
        List<WindowsRights> rightsList = new List<WindowsRights>();
        
        // A rule whose SID cannot be translated to an account is logged and left out, so
        // `CheckRights` can never match it.
        foreach (FileSystemAccessRule accessRule in authorizationRuleCollection)
        {
            try
            {
                // https://stackoverflow.com/questions/2472873/finding-net-security-identifiers-sid-for-arbitrary-local-system-user-names
                var nameUserName = accessRule.IdentityReference.Translate( typeof( NTAccount ) ).Value;
                
                FileSystemRights fileSystemRights = accessRule.FileSystemRights;
                AccessControlType accessControl = accessRule.AccessControlType;
                var rights = new WindowsRights(nameUserName, fileSystemRights, accessControl);
                rightsList.Add(rights);
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        }

        return rightsList;
    }

    private void SetFileRights( string fileName, string account, FileSystemRights rights, AccessControlType controlType )
    {
        var fileSecurity = new FileSecurity( fileName, AccessControlSections.Access );
            
        bool modified;
        // Add merges the rule into a matching Allow rule for the same account where possible;
        // `modified` reports whether the rule set changed.
        fileSecurity.ModifyAccessRule( AccessControlModification.Add, new FileSystemAccessRule( account, rights, controlType ), out modified );

        // Writes back the section that was read, the changed DACL.
        new FileInfo( fileName ).SetAccessControl( fileSecurity );

        _log.Debug($"Added Access rule for '{fileName}': {modified}");
    }

    private void SetDirectoryRights( string dirName, string account, FileSystemRights rights, AccessControlType controlType )
    {
        var info = new DirectoryInfo( dirName );

        var directorySecurity = info.GetAccessControl();
        // This constructor sets no inheritance flags, so the rule covers the directory itself and
        // not its children.
        directorySecurity.AddAccessRule( new FileSystemAccessRule( account, rights, controlType ) );
        
        info.SetAccessControl(directorySecurity);
    }

    private bool IsDir( string path )
    {
        // Bit test on the attributes; it throws if the path does not exist.
        return ( File.GetAttributes( path ) & FileAttributes.Directory ) == FileAttributes.Directory;
    }
    
    private bool IsFile( string path )
    {
        return !IsDir(path);
    }
}
