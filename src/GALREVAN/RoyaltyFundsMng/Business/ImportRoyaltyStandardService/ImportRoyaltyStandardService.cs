/*
 * Reads royalty standards from columns one to three of an Excel file's first sheet and builds the
 * matching empty template. ImportExcel keeps valid rows and records one error for each rejected
 * row. Both methods run synchronously and return completed tasks.
 */
using ClosedXML.Excel;
using GALREVAN.RoyaltyFundsMng.Business.Models;
using GALREVAN.RoyaltyFundsMng.Business.Models.RoyaltyFundTypeDetail;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace GALREVAN.RoyaltyFundsMng.Business.ImportRoyaltyStandardService
{
    /// <summary>
    /// Imports royalty standards from Excel
    /// </summary>
    public interface IImportRoyaltyStandardService
    {
        Task<RoyaltyStandardImportExportResponseModel> ImportExcel(int userId, string filePath, int categoryType);
        Task<MemoryStream> DownloadTemplateExcel();
    }

    /// <summary>
    /// Reads the rows below the first sheet's title row
    /// </summary>
    public class ImportRoyaltyStandardService : IImportRoyaltyStandardService
    {
        public Task<RoyaltyStandardImportExportResponseModel> ImportExcel(int userId, string filePath, int categoryType)
        {
            var response = new RoyaltyStandardImportExportResponseModel();
            using var workbook = new XLWorkbook(filePath);
            // RowsUsed skips blank rows, so they raise no error, and Skip(1) drops the first used
            // row as the title row.
            foreach (var row in workbook.Worksheet(1).RowsUsed().Skip(1))
            {
                var code = row.Cell(1).GetString();
                // Name is not checked, and a coefficient cell holding text such as "x" fails
                // TryGetValue, so sheet row 3 gives "Row 3: empty Code or Coefficient not a
                // number".
                if (code == "" || !row.Cell(3).TryGetValue(out decimal coefficient))
                {
                    response.Errors.Add($"Row {row.RowNumber()}: empty Code or Coefficient not a number");
                    continue;
                }
                response.Rows.Add(new RoyaltyFundTypeDetailModel { CategoryType = categoryType, Code = code, Name = row.Cell(2).GetString(), Coefficient = coefficient });
            }
            return Task.FromResult(response);
        }

        public Task<MemoryStream> DownloadTemplateExcel()
        {
            using var workbook = new XLWorkbook();
            // Transpose set to true lays the three titles across A1:C1 instead of down column A.
            workbook.AddWorksheet().Cell(1, 1).InsertData(new[] { "Code", "Name", "Coefficient" }, true);
            var stream = new MemoryStream();
            // The stream is returned undisposed, so the caller owns it.
            workbook.SaveAs(stream);
            return Task.FromResult(stream);
        }
    }
}
