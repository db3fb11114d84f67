/*
 * Reads the server's current time with an authenticated GET to "time" plus a suffix under an API
 * base URL, and turns any exception into null.
 */
namespace Evdanor.ApiClient
{
    public static class TimeApi
    {
        #region Public Properties

        public static Logging.Interfaces.ILogger? Logger { get; set; }

        #endregion Public Properties

        #region Public Methods

        public static DateTime? GetCurrentTimeFromApi(string apiUrl, string apiSuffix, Token token)
        {
            // "time" is appended with no separator, so apiUrl needs a trailing slash. For example,
            // ".../api/" with suffix "X" becomes ".../api/timeX".
            apiUrl += "time" + apiSuffix;

            try
            {
                // A null or non-DateTime response throws during the unboxing cast, and the catch
                // below turns that into null.
                return (DateTime)Request.Response(apiUrl, typeof(DateTime), Models.RequestMethod.GET, token, null)!;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion Public Methods
    }
}
