/*
 * Declares user-info retrieval via GET and POST, both returning DatevApiApiUserInfo.
 */
using Evdanor.Datev.OnlineAPIs.Models;

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Internal
{
    internal interface IGeneralUserinfo
    {
        string UserinfoBaseUrl { get; set; }

        Task<DatevApiApiUserInfo> GetUserInfoAsync(string accessToken);

        Task<DatevApiApiUserInfo> PostUserInfoAsync(string accessToken);
    }
}
