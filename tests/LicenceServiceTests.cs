using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using LicenceProtected.Models.Models;
using LicenceProtected.Services;
using Xunit;

namespace LicenceProtected.Tests;

/// <summary>
/// Starts the licence server's stand-in from stubs/ on a free loopback port, points
/// LICENCE_SERVER_URL at it and stops it after the tests.
/// </summary>
public sealed class LicenceServerFixture : IDisposable
{
    private readonly Process server;

    public LicenceServerFixture()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        server = Process.Start(new ProcessStartInfo("dotnet", $"LicenceServer.dll --urls {url}")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardOutput = true
        })!;
        // Waits for the stand-in to say it listens (or to end).
        while (server.StandardOutput.ReadLine() is { } line && !line.Contains("Now listening on"))
        {
        }
        Environment.SetEnvironmentVariable("LICENCE_SERVER_URL", url);
    }

    public void Dispose()
    {
        // WaitForExit after Kill makes Dispose return only once the process has ended.
        server.Kill();
        server.WaitForExit();
    }
}

public class LicenceServiceTests : IClassFixture<LicenceServerFixture>
{
    [Fact]
    public async Task InsertLicenseAsync_ends_in_the_servers_refusal()
    {
        ILicenseService service = new LicenceService();
        var licence = new LicenceCreateDTO { DomainName = "shop.example", PluginName = "Plugin", StoreName = "Store", Version = "1.0" };

        var error = await Assert.ThrowsAsync<HttpRequestException>(() => service.InsertLicenseAsync(licence));

        Assert.Equal(HttpStatusCode.Unauthorized, error.StatusCode);
    }

    [Fact]
    public async Task UpdateLicenseAsync_ends_in_the_servers_refusal()
    {
        ILicenseService service = new LicenceService();

        var error = await Assert.ThrowsAsync<HttpRequestException>(() => service.UpdateLicenseAsync(7, "Store"));

        Assert.Equal(HttpStatusCode.Unauthorized, error.StatusCode);
    }

    [Fact]
    public void Server_camelCase_json_lands_in_the_models()
    {
        // With default options, names match case-sensitively, so this test passes only if the
        // models accept these camelCase keys.
        var licence = JsonSerializer.Deserialize<ResponseLicenceModel>(
            """{"id":7,"domainName":"shop.example","licenseKey":"K","expiredAt":"2026-12-28T10:00:00","isTrial":true,"expiredDay":15}""")!;
        var token = JsonSerializer.Deserialize<TokenModel>("""{"token":"abc","expires":"later"}""")!;

        Assert.Equal(7, licence.Id);
        Assert.Equal("shop.example", licence.DomainName);
        Assert.Equal("K", licence.LicenseKey);
        // The JSON time has no offset, so it parses as an unspecified-kind DateTime and equals
        // this value tick for tick.
        Assert.Equal(new DateTime(2026, 12, 28, 10, 0, 0), licence.ExpiredAt);
        Assert.True(licence.IsTrial);
        Assert.Equal(15, licence.ExpiredDay);
        Assert.Equal("abc", token.Token);
    }
}
