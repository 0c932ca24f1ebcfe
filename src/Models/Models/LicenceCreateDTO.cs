/*
 * Carries the caller's input for creating a licence, which InsertLicenseAsync turns into the JSON
 * body it posts to the server.
 */
namespace LicenceProtected.Models.Models;

public class LicenceCreateDTO
{
    public string? DomainName { get; set; } = null;
    public string? PluginName { get; set; } = null;
    public string? StoreName { get; set; } = null;
    public string? Version { get; set; } = null;
    public double ExpiredDay { get; set; }
    public string? LicenseKey { get; set; }
    public bool IsActive { get; set; }
    public bool IsTrial { get; set; }
}
