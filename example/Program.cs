using System.Text.Json;
using LicenceProtected.Models.Models;
using LicenceProtected.Services;

// Calls one of the library's two jobs with the fields given on the command line and prints the
// licence it got back as JSON, or the message of the HttpRequestException it got.
ILicenseService service = new LicenceService();
try
{
    var licence = args.FirstOrDefault() switch
    {
        "insert" => await service.InsertLicenseAsync(new LicenceCreateDTO
        {
            DomainName = args.ElementAtOrDefault(1),
            PluginName = args.ElementAtOrDefault(2),
            StoreName = args.ElementAtOrDefault(3),
            Version = args.ElementAtOrDefault(4)
        }),
        "get" => await service.UpdateLicenseAsync(int.Parse(args[1]), args[2]),
        _ => throw new ArgumentException("usage: insert DOMAIN PLUGIN STORE VERSION | get ID SYSTEMNAME")
    };
    Console.WriteLine(JsonSerializer.Serialize(licence));
}
catch (HttpRequestException error)
{
    Console.WriteLine(error.Message);
}
