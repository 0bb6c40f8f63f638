/*
 * Runs the API in an in-memory test host and checks the published route, the template's title row,
 * how an import splits good and bad rows, and the 400 answer to an import without a file.
 */
using ClosedXML.Excel;
using Microsoft.AspNetCore.Mvc.Testing;
using System.Net;
using Xunit;

public class RoyaltyStandardImportControllerTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test starts its own host and client.
    /// </summary>
    private readonly HttpClient _client = new WebApplicationFactory<Program>().CreateClient();

    [Fact]
    public async Task SwaggerListsImportRoute()
    {
        Assert.Contains("/v{api-version}/royalty-standard/excel/import", await _client.GetStringAsync("/swagger/v1/swagger.json"));
    }

    [Fact]
    public async Task TemplateHoldsColumnTitles()
    {
        using var workbook = new XLWorkbook(await (await _client.PostAsync("/api/v1/royalty-standard/download-template", null)).Content.ReadAsStreamAsync());
        Assert.Equal("Code Name Coefficient", string.Join(" ", workbook.Worksheet(1).Row(1).CellsUsed().Select(c => c.GetString())));
    }

    [Fact]
    public async Task ImportAnswersGoodRowsAndBadRowErrors()
    {
        using var workbook = new XLWorkbook();
        // Each inner array becomes one row starting at A1: the titles, then R1, R2 and R3 in sheet
        // rows 2 to 4.
        workbook.AddWorksheet().Cell(1, 1).InsertData(new[] { new object[] { "Code", "Name", "Coefficient" }, new object[] { "R1", "A", 1.5 }, new object[] { "R2", "B", "x" }, new object[] { "R3", "C", 2 } });
        var file = new MemoryStream();
        workbook.SaveAs(file);
        // The part names File and CategoryType match the request model's properties.
        var form = new MultipartFormDataContent { { new ByteArrayContent(file.ToArray()), "File", "import.xlsx" }, { new StringContent("7"), "CategoryType" } };
        var response = await _client.PostAsync("/v1/royalty-standard/excel/import", form);
        // R2's text coefficient makes sheet row 3 the only error, the kept rows carry category
        // type 7, and a successful answer has a null message.
        Assert.Equal("""{"data":{"rows":[{"categoryType":7,"code":"R1","name":"A","coefficient":1.5},{"categoryType":7,"code":"R3","name":"C","coefficient":2}],"errors":["Row 3: empty Code or Coefficient not a number"]},"message":null}""", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task ImportWithoutFileIsBadRequestWithMessage()
    {
        var response = await _client.PostAsync("/v1/royalty-standard/excel/import", new MultipartFormDataContent { { new StringContent("7"), "CategoryType" } });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        // The message must be a string here, not null.
        Assert.Contains("\"message\":\"", await response.Content.ReadAsStringAsync());
    }
}
