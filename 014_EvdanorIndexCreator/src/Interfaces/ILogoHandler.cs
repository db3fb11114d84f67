namespace Evdanor.IndexCreator.Interfaces;

/// <summary>
/// Defines the contract for handling user company logos, including retrieval,
/// validation, modification, and deletion of logo images from a designated user directory.
/// </summary>
public interface ILogoHandler
{
    /// <summary>
    /// Checks if the logo file has one of the allowed extensions.
    /// </summary>
    /// <param name="logoFile">Full file path of the selected logo.</param>
    /// <returns>
    /// True if the logo has an allowed extension; otherwise, false.
    /// </returns>
    bool IsFileAllowed(string logoFile);

    /// <summary>
    /// Handles the selected logo file by checking its extension and copying it
    /// into the application's logo folder.
    /// </summary>
    /// <param name="selectedLogoFile">The full path of the selected logo file from a file dialog.</param>
    /// <param name="logoFile">Outputs the full path to the new copied logo file.</param>
    /// <returns>True if the logo was successfully handled; otherwise, false.</returns>
    bool HandleSelectedLogo(string selectedLogoFile, out string logoFile);

    /// <summary>
    /// Generates a logo file name with the specified extension.
    /// </summary>
    /// <param name="extension">The file extension (e.g., ".jpg").</param>
    /// <param name="name">Optional base name for the logo file; default is "logo".</param>
    /// <returns>The logo file name.</returns>
    string GetLogoFileName(string extension, string name = "logo");

    /// <summary>
    /// Retrieves the company logo for printing.
    /// </summary>
    /// <returns>Logo with full path and file name for printing; otherwise empty.</returns>
    string GetUserLogo();

    /// <summary>
    /// Retrieves the user logo as a full path.
    /// </summary>
    /// <returns>File path of the Logo.</returns>
    string GetLogoPath();

    /// <summary>
    /// Checks if the logo folder has proper permissions.
    /// </summary>
    /// <returns>True if there are no issues.</returns>
    bool CheckLogoFolderRights();

    /// <summary>
    /// Deletes the user logo file.
    /// </summary>
    void DeleteUserLogo();

    /// <summary>
    /// Moves the user logo.
    /// </summary>
    /// <param name="source">Filename (with absolute path).</param>
    /// <param name="targetName">Filename (with absolute path); optional.</param>
    /// <returns>The new filename with path.</returns>
    string MoveUserLogo(string source, string? targetName = null);

    /// <summary>
    /// Deletes the temporary logo.
    /// </summary>
    void DeleteTempLogo();

    /// <summary>
    /// Restores the user logo.
    /// </summary>
    void RestoreUserLogo();
}
