/*
 * Accepts an uploaded royalty-standard Excel file and returns a downloadable Excel template over
 * two POST endpoints. The import endpoint saves the upload under the content root at
 * wwwroot/imports/{id}, then passes that saved path and the request's CategoryType to the import
 * service. The template endpoint sends the service's memory stream back as an .xlsx attachment.
 * Both bodies run as lambdas passed to ExecuteFunction, which supplies the user and an optional
 * applicationId.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using GALREVAN.RoyaltyFundsMng.Business.ImportRoyaltyStandardService;
using GALREVAN.RoyaltyFundsMng.Business.Models;
using GALREVAN.RoyaltyFundsMng.Business.Models.RoyaltyFundTypeDetail;
using GALREVAN.Framework.ApiUtils.Controllers;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using System;
using System.IO;
using System.Threading.Tasks;

namespace GALREVAN.RoyaltyStandardMng.ExcelFlow.Apis.Controllers
{
    /// <summary>
    /// RoyaltyStandardImportController
    /// </summary>   

    [ApiVersion("1.0")]
    [Route("v{api-version:apiVersion}/royalty-standard")]
    [Route("api/v{api-version:apiVersion}/royalty-standard")]
    [ApiController]
    public class RoyaltyStandardImportController : ApiControllerBase
    {
        /// <summary>
        /// Used only for ContentRootPath, which anchors the upload folder.
        /// </summary>
        private readonly IWebHostEnvironment _environment;
        private readonly IImportRoyaltyStandardService _importRoyaltyStandardService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="environment">environment</param>
        /// <param name="importRoyaltyStandardService">importRoyaltyStandardService</param>
        /// <param name="httpRequestHelper">HttpRequestHelper</param>
        /// <param name="logger">logger</param> 
        public RoyaltyStandardImportController(IWebHostEnvironment environment,
                                               IImportRoyaltyStandardService importRoyaltyStandardService,
                                               IHttpRequestHelper httpRequestHelper,
                                               ILogger<ApiControllerBase> logger)
            : base(httpRequestHelper, logger)
        {
            _environment = environment;
            _importRoyaltyStandardService = importRoyaltyStandardService;
        }

        /// <summary>
        /// ImportExcel
        /// </summary>
        /// <param name="model">model</param>        
        /// <returns></returns>
        [HttpPost]
        [Route("excel/import")]
        [ProducesResponseType(typeof(ResponseObject<RoyaltyStandardImportExportResponseModel>), StatusCodes.Status200OK)]
        public async Task<IActionResult> ImportExcel([FromForm] RoyaltyStandardImportExcelRequestModel model)
        {
            return await ExecuteFunction(async (user, applicationId) =>
            {
                // A non-null applicationId takes precedence over the user's own ApplicationId, and
                // the chosen value both names the folder and goes to the service.
                var userId = applicationId ?? user.ApplicationId;
                string contentRootPath = _environment.ContentRootPath;
                string folderPath = Path.Combine(contentRootPath, "wwwroot", "imports", userId.ToString());
                if (!Directory.Exists(folderPath))
                {
                    // CreateDirectory also creates any missing parents, such as wwwroot and
                    // imports, on a first upload.
                    Directory.CreateDirectory(folderPath);
                }

                var file = model.File;
                // GetFileName drops any directory part of the client-supplied name, so
                // "a/b/rates.xlsx" is saved as "rates.xlsx". File.Create truncates an existing
                // file, so a repeated name replaces the earlier upload.
                var filePath = Path.Combine(folderPath, Path.GetFileName(file.FileName));

                // The using block closes the stream before the service opens the file by path, so
                // the service reads the complete copy.
                using (FileStream stream = System.IO.File.Create(filePath))
                {
                    file.CopyTo(stream);
                }
                return await _importRoyaltyStandardService.ImportExcel(userId, filePath, model.CategoryType);
            });
        }

        /// <summary>
        /// DownloadTemplateExcel
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Route("download-template")]
        public async Task<IActionResult> DownloadTemplateExcel()
        {
            return await ExecuteFunction(async (user, applicationId) =>
            {
                string fileName = "Mau_NhapKhau.xlsx";
                var ms = await _importRoyaltyStandardService.DownloadTemplateExcel();
                if (ms != null)
                {
                    // Without this header, browser scripts on another origin cannot read
                    // Content-Disposition and so cannot see the file name.
                    Response.Headers.Add("Access-Control-Expose-Headers", "Content-Disposition");
                    // ToArray copies the whole stream regardless of its current Position.
                    return File(ms.ToArray(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", fileName);
                }
                // A null stream from the service yields null from the lambda instead of a file.
                return null;
            });
        }
    }
}
