// Stand-in for the maker's framework library.
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Framework.ApiUtils.Controllers
{
    /// <summary>
    /// Runs an action's function for the request's user
    /// </summary>
    public abstract class ApiControllerBase(IHttpRequestHelper httpRequestHelper, ILogger<ApiControllerBase> logger) : ControllerBase
    {
        /// <summary>
        /// Answers an IActionResult as it is, another result as 200, an exception as 400
        /// </summary>
        protected async Task<IActionResult> ExecuteFunction<T>(Func<CurrentUser, int?, Task<T>> function)
        {
            try
            {
                var result = await function(httpRequestHelper.GetUser(Request), httpRequestHelper.GetApplicationId(Request));
                return result as IActionResult ?? Ok(new ResponseObject<T> { Data = result });
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "ExecuteFunction");
                return BadRequest(new ResponseObject<T> { Message = ex.Message });
            }
        }
    }
}
