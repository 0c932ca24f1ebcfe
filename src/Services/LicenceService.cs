/*
 * Talks to a remote licence server over HTTP. Each public call first posts to the token endpoint
 * for a bearer token, then sends its licence request with that token and deserializes the JSON
 * reply into ResponseLicenceModel. Every call builds its own HttpClient on ServerAddress, so no
 * client or token is shared between calls. A failed status throws HttpRequestException instead of
 * returning null.
 */
using LicenceProtected.Models.Models;
using System.Text.Json;

namespace LicenceProtected.Services
{
    public class LicenceService : ILicenseService
    {
        /// <summary>
        /// Base address of the licence server: LICENCE_SERVER_URL when it is set, else the vendor's.
        /// </summary>
        private static readonly Uri ServerAddress = new Uri(Environment.GetEnvironmentVariable("LICENCE_SERVER_URL") ?? "https://licence.vendor.example");

        /// <summary>
        /// Posts a fixed JSON body to api/Auth/token/ and reads the reply's token field; a
        /// non-success status throws, and a reply that is the JSON literal null yields null.
        /// </summary>
        private static async Task<TokenModel> GetTokenAsync()
        {
            HttpClient client = new HttpClient();
            // A relative request path replaces the last segment of the base path, so a
            // LICENCE_SERVER_URL that has a path needs a trailing slash to keep it.
            client.BaseAddress = ServerAddress;
            var request = new HttpRequestMessage(HttpMethod.Post, "api/Auth/token/");
            var tokenContent = new StringContent(@"{
   ""password"": ""<PASSWORD>""
}", null, "application/json");

            request.Content = tokenContent;
            var tokenResponse = await client.SendAsync(request);
            tokenResponse.EnsureSuccessStatusCode();
            var tokenResult = await tokenResponse.Content.ReadAsStringAsync();
            var tokenModel = JsonSerializer.Deserialize<TokenModel>(tokenResult);
            return tokenModel;
        }

        public async Task<ResponseLicenceModel?> InsertLicenseAsync(LicenceCreateDTO licenceCreate)
        {
            var tokenModel = await GetTokenAsync();

            if (tokenModel is null)
                return null;

            HttpClient client = new HttpClient();
            client.BaseAddress = ServerAddress;


            // Set on the client defaults so it goes out with the request below; a null Token sends
            // just "Bearer ".
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + tokenModel.Token);

            var request = new HttpRequestMessage(HttpMethod.Post, "api/licence");
            // The lowercase anonymous members give the camelCase keys the server reads, and null
            // inputs become empty strings. The licence is always an active trial with an empty
            // key, created now and expiring 15 days later, both sent as culture-formatted local
            // time strings.
            var body = JsonSerializer.Serialize(new
            {
                domainName = licenceCreate.DomainName ?? string.Empty,
                pluginName = licenceCreate.PluginName ?? string.Empty,
                storeName = licenceCreate.StoreName ?? string.Empty,
                version = licenceCreate.Version ?? string.Empty,
                licenseKey = string.Empty,
                createdAt = DateTime.Now.ToString(),
                expiredAt = DateTime.Now.AddDays(15).ToString(),
                isTrial = true,
                isActive = true
            });
            var content = new StringContent(body, null, "application/json");
            request.Content = content;
            var response = await client.SendAsync(request);
            response.EnsureSuccessStatusCode();

            if (!response.IsSuccessStatusCode)
                return null;

            var result = await response.Content.ReadAsStringAsync();
            // Maps the reply through the JsonPropertyName keys; malformed JSON throws
            // JsonException.
            var licence = JsonSerializer.Deserialize<ResponseLicenceModel>(result);
            return licence;
        }

        /// <summary>
        /// Lisans Getirme işlemi
        /// </summary>
        /// <param name="id">Lisans Id</param>
        public async Task<ResponseLicenceModel?> UpdateLicenseAsync(int id, string systemName)
        {
            var tokenModel = await GetTokenAsync();

            if (tokenModel is null)
                return null;

            HttpClient client = new HttpClient();
            client.BaseAddress = ServerAddress;


            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + tokenModel.Token);

            // The id goes into the path, so id 42 requests api/licence/42 on the server.
            var request = new HttpRequestMessage(HttpMethod.Get, $"api/licence/{id}");
            var response = await client.SendAsync(request);
            response.EnsureSuccessStatusCode();

            if (!response.IsSuccessStatusCode)
                return null;

            var result = await response.Content.ReadAsStringAsync();
            var licence = JsonSerializer.Deserialize<ResponseLicenceModel>(result);

            return licence;
        }
    }
}
