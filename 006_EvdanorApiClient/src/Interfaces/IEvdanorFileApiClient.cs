namespace Evdanor.ApiClient.Interfaces;

/// <summary>
/// A helper object to either download or upload files from or to a file server. This is based on http
/// </summary>
public interface IEvdanorFileApiClient
{
    /// <summary>
    /// The credentials must be set before an upload so that the file server accepts it.
    /// </summary>
    void SetCredentials(string httpAuthUsername, string httpAuthPassword);

    /// <summary>
    /// uploads a given file to file server
    /// </summary>
    bool UploadFile(string file);

    /// <summary>
    /// async uploads a given file to file server
    /// </summary>
    /// <returns>returns a boolean to indicate the upload process was successfull</returns>
    Task<bool> UploadFileAsync(string file, CancellationToken cancellationToken);
}
