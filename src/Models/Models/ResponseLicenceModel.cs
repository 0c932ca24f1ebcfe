/*
 * Holds one licence as the licence server returns it, read from JSON by LicenceService after both
 * creating and fetching a licence.
 */
using System.Text.Json.Serialization;

namespace LicenceProtected.Models.Models;

public class ResponseLicenceModel
{
    /// <summary>
    /// System.Text.Json matches names case-sensitively by default, so these attributes bind the
    /// server's camelCase keys; a mistyped name leaves that property at its default without any
    /// error.
    /// </summary>
    [JsonPropertyName("id")]
    public int Id { get; set; }
    [JsonPropertyName("domainName")]
    public string? DomainName { get; set; } = null;
    [JsonPropertyName("pluginName")]
    public string? PluginName { get; set; } = null;
    [JsonPropertyName("storeName")]
    public string? StoreName { get; set; } = null;
    [JsonPropertyName("version")]
    public string? Version { get; set; } = null;
    [JsonPropertyName("licenseKey")]
    public string? LicenseKey { get; set; } = null;
    [JsonPropertyName("createdAt")]
    public DateTime CreatedAt { get; set; }
    [JsonPropertyName("expiredAt")]
    public DateTime ExpiredAt { get; set; }
    [JsonPropertyName("isActive")]
    public bool IsActive { get; set; }
    [JsonPropertyName("isTrial")]
    public bool IsTrial { get; set; }
    [JsonPropertyName("expiredDay")]
    public double ExpiredDay { get; set; }
}
