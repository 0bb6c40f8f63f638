// Stand-in for the maker's sign-in service, not rebuilt.
using Microsoft.AspNetCore.Http;

namespace GALREVAN.Framework.ApiUtils.Utils
{
    /// <summary>
    /// The signed-in user
    /// </summary>
    public record CurrentUser(int ApplicationId);

    /// <summary>
    /// Reads a request's user and application id
    /// </summary>
    public interface IHttpRequestHelper
    {
        CurrentUser GetUser(HttpRequest request);
        int? GetApplicationId(HttpRequest request);
    }

    /// <summary>
    /// Reads the headers X-User-ApplicationId (absent: 0) and ApplicationId (absent: null)
    /// </summary>
    public class HttpRequestHelper : IHttpRequestHelper
    {
        public CurrentUser GetUser(HttpRequest request)
        {
            int.TryParse(request.Headers["X-User-ApplicationId"], out var applicationId);
            return new CurrentUser(applicationId);
        }

        public int? GetApplicationId(HttpRequest request) => int.TryParse(request.Headers["ApplicationId"], out var applicationId) ? applicationId : null;
    }
}
