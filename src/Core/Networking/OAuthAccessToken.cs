using System.Text.Json.Serialization;

namespace Core.Networking
{
    /// <summary>
    /// The token answer of an OAuth 2 token address.
    /// </summary>
    public class OAuthAccessToken
    {
        [JsonPropertyName("access_token")] public string AccessToken { get; set; }

        /// <summary>
        /// The granted scopes, separated by spaces.
        /// </summary>
        [JsonPropertyName("scope")] public string Scope { get; set; }

        [JsonPropertyName("token_type")] public string TokenType { get; set; }
    }
}
