/*
 * Thin synchronous GET wrappers around Request.Response for the partner endpoints. Each one
 * appends a path to the base URL and casts the result. When Request returns its bare failure
 * object, the cast throws to the caller.
 */
using Evdanor.ApiClient.Models;

namespace Evdanor.ApiClient;

public static class Partners
{
    public static List<string> GetParterDisplaynames(string apiUrl, Token token)
    {
        apiUrl += "partner/";
        var partners = (List<Partner>)Request.Response(apiUrl, typeof(List<Partner>), RequestMethod.GET, token);

        // A JSON "null" body leaves partners null, so Select throws a NullReferenceException to
        // the caller.
        return partners.Select(p => p.Name).ToList();
    }

    public static Partner GetPartnerInfos(string apiUrl, Token token)
    {
        apiUrl += "partnerApi/";
        var partner = (Partner)Request.Response(apiUrl, typeof(Partner), RequestMethod.GET, token);

        return partner;
    }

    public static Partner GetPartnerInfos(string apiUrl, Token token, int partnerId)
    {
        // The id goes straight into the path. "partnerApi/5" has no trailing slash, unlike the
        // overload above.
        apiUrl += $"partnerApi/{partnerId}";
        var partner = (Partner)Request.Response(apiUrl, typeof(Partner), RequestMethod.GET, token);

        return partner;
    }

    public static List<Partner> GetAllPartners(string apiUrl, Token token)
    {
        apiUrl += "partnerApi";

        var partners = (List<Partner>)Request.Response(apiUrl, typeof(List<Partner>), RequestMethod.GET, token);

        return partners;
    }
}
