using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.RoyaltyFundsMng.Business.ImportRoyaltyStandardService;

/// <summary>
///   Class Program
/// </summary>
internal class Program
{
    /// <summary>
    ///   Mains the specified arguments.
    /// </summary>
    /// <param name="args">The arguments.</param>
    private static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);

        // Add services to the container.
        builder.Services.AddControllers();
        // API versioning resolves the {api-version:apiVersion} token in the controller routes.
        builder.Services.AddApiVersioning();
        builder.Services.AddScoped<IHttpRequestHelper, HttpRequestHelper>();
        // Scoped gives one service instance per request.
        builder.Services.AddScoped<IImportRoyaltyStandardService, ImportRoyaltyStandardService>();

        // Learn more about configuring Swagger/OpenAPI at https://aka.ms/aspnetcore/swashbuckle
        builder.Services.AddEndpointsApiExplorer();
        builder.Services.AddSwaggerGen();

        var app = builder.Build();

        // Configure the HTTP request pipeline.
        if (app.Environment.IsDevelopment())
        {
            // The Swagger UI and document are served only in Development.
            app.UseSwagger();
            app.UseSwaggerUI();
        }

        app.UseHttpsRedirection();

        // Authorization must run before the mapped controller endpoints execute.
        app.UseAuthorization();

        app.MapControllers();

        app.Run();
    }
}
