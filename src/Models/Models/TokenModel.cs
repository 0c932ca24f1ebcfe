/*
 * Holds the bearer token read from the server's token reply.
 */
using System.Text.Json.Serialization;

namespace LicenceProtected.Models.Models;

public class TokenModel
{
    [JsonPropertyName("token")]
    public string? Token { get; set; } = null;
}
