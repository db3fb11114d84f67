namespace Evdanor.ApiClient.Interfaces;

/// <summary>
/// This interface is used to implement a logFilesUploader in an other project to resolve recursive reference
/// </summary>
public interface ILogFilesUploader
{
    /// error messages of file transfer
    List<string> ErrorMessages { get; }

    /// <summary>
    /// Uploads log files to evdanor api
    /// </summary>
    Task<bool> UploadLogFilesAsync(string path, string identifier, bool deleteFilesAfterUpload, CancellationToken cancellationToken, string httpAuthUsername, string httpAuthPassword);
}
