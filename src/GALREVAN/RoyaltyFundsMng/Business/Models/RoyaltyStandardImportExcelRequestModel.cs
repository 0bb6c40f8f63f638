using Microsoft.AspNetCore.Http;

namespace GALREVAN.RoyaltyFundsMng.Business.Models
{
    /// <summary>
    /// The uploaded Excel file and its category type
    /// </summary>
    public class RoyaltyStandardImportExcelRequestModel
    {
        public IFormFile File { get; set; }
        public int CategoryType { get; set; }
    }
}
