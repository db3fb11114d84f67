namespace Evdanor.Datev.OnlineAPIs.Interfaces.Public
{
    /// <summary>
    /// Limiter shared by API calls.
    /// </summary>
    public interface IApiCallLimiter
    {
        /// <summary>
        /// Must be called before AwaitApiCallLimiter is used.
        /// </summary>
        void Init();

        /// <summary>
        /// Datev allows 100 request/min. This does not apply to all endpoints!
        /// Use this Method to await the api call limits! 
        /// </summary>
        Task AwaitApiCallLimiter();
    }
}
