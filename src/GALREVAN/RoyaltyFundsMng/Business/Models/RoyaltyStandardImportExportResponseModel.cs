using GALREVAN.RoyaltyFundsMng.Business.Models.RoyaltyFundTypeDetail;
using System.Collections.Generic;

namespace GALREVAN.RoyaltyFundsMng.Business.Models
{
    /// <summary>
    /// The rows imported and the errors of the others
    /// </summary>
    public class RoyaltyStandardImportExportResponseModel
    {
        public List<RoyaltyFundTypeDetailModel> Rows { get; } = new();
        public List<string> Errors { get; } = new();
    }
}
