/*
 * Holds one application user: identity, admin flag, card and PIN data, the list of target paths,
 * and view preferences. It can be duplicated in three ways. The copy constructor rebuilds the path
 * list, the full constructor takes the caller's objects as given, and Clone makes a shallow copy.
 * Callers who later edit TargetPaths on the duplicate need to know which of these they used.
 */
using System;
using Evdanor.Models.Enums;
using System.Collections.ObjectModel;

namespace Evdanor.Models.Common.User;

public class User : ICloneable
{
    public string Username { get; set; }
    public bool IsAdmin { get; set; }
    public int Id { get; set; }
    public string ShortHand { get; set; }

    /// <summary>
    /// Obsolete
    /// </summary>
    [Obsolete("Use TargetPaths instead")]
    public string Smb { get; set; }

    /// <summary>
    /// Obsolete
    /// </summary>
    [Obsolete("Use TargetPaths instead")]
    public string Ftp { get; set; }
    
    /// <summary>
    /// Obsolete
    /// </summary>
    [Obsolete("Multiple TargetPaths support added, FileTransferMode no longer required.")]
    public FileTransferMode TransferMode { get; set; }
    public string Pin { get; set; }
    public string Chip { get; set; }
    public string DtrustCan { get; set; }

    public string Email { get; set; }
    /// <summary>
    /// Starts as an empty collection, so a user made with the parameterless constructor can be
    /// enumerated at once.
    /// </summary>
    public ObservableCollection<UserPath> TargetPaths { get; set; } = new(); 

    public bool Favorite { get; set; }
    
    public string AdminPassword { get; set; }
    
    public UoFolderOrder? UoFolderOrder { get; set; }
    public DisplayFilters ViewFilters { get; set; } = new();
    public int OrderId { get; set; }

    public User()
    { }

    /// <summary>
    /// UoFolderOrder, ViewFilters and OrderId are not read from the source, so the copy keeps their
    /// defaults: null, a new DisplayFilters and 0. A null userSource.TargetPaths makes the foreach
    /// throw.
    /// </summary>
    public User(User userSource)
    {
        Username = userSource.Username;
        IsAdmin = userSource.IsAdmin;
        Id = userSource.Id;
        ShortHand = userSource.ShortHand;
        Smb = userSource.Smb;
        Ftp = userSource.Ftp;
        TransferMode = userSource.TransferMode;
        Pin = userSource.Pin;
        Chip = userSource.Chip;
        DtrustCan = userSource.DtrustCan;
        Email = userSource.Email;
        Favorite = userSource.Favorite;
        AdminPassword = userSource.AdminPassword;

        // Each UserPath is copied field by field into a new collection, so adding, removing or
        // editing paths on the copy leaves the source user unchanged.
        TargetPaths = new ObservableCollection<UserPath>();
        foreach (var path in userSource.TargetPaths)
        {
            TargetPaths.Add(new UserPath
            {
                Id = path.Id,
                Name = path.Name,
                Path = path.Path,
                TargetId = path.TargetId,
                TargetType = path.TargetType,
                ClientNumber = path.ClientNumber
            });
        }
    }

    public User(
        string username,
        bool isAdmin,
        int id,
        string shortHand,
        string smb,
        string ftp,
        FileTransferMode transferMode,
        string pin,
        string chip,
        string email,
        string adminPassword,
        ObservableCollection<UserPath> targetPaths,
        int orderId,
        DisplayFilters displayFilters,
        bool favorite = false)
    {
        Username = username;
        IsAdmin = isAdmin;
        Id = id;
        // Trim throws on a null shortHand, and stored values never carry surrounding spaces: " AB
        // " becomes "AB".
        ShortHand = shortHand.Trim();
        Smb = smb;
        Ftp = ftp;
        TransferMode = transferMode;
        Pin = pin;
        Chip = chip;
        Email = email;
        AdminPassword = adminPassword;
        // The caller's collection instance is stored as is, so the caller and this user share it
        // and changes show up in both.
        TargetPaths = targetPaths;
        OrderId = orderId;
        
        ViewFilters = displayFilters;
        Favorite = favorite;
    }

    /// <summary>
    /// MemberwiseClone is shallow. The clone shares the TargetPaths collection and the ViewFilters
    /// object with the original, unlike the copy constructor.
    /// </summary>
    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// Pin, Chip, DtrustCan and AdminPassword are not part of this text, so log lines built from it
    /// do not contain them.
    /// </summary>
    public override string ToString()
    {
        return
            $"User - Username: '{Username}', Id: {Id}, OrderId: {OrderId}, IsAdmin: {IsAdmin}, Email: '{Email}', ShortHand: '{ShortHand}', " +
            $"Favorite: {Favorite}";
    }
}
