using System.Net.Http;
using System.Text;
using Core.Exceptions;
using Core.Extensions;
using Core.Patterns;

namespace Core.Networking
{
    /// <summary>
    /// OAuth 2 authorization code sign-in. The browser goes to <see cref="SignInUri"/>, and the server
    /// sends it on to <see cref="RedirectUri"/>, which starts a second instance of the program; that one
    /// leaves code and state in a file (<see cref="AuthorizeFromUri"/>) for the waiting instance to take
    /// (<see cref="TakeHandOff"/>). <see cref="RequestAccess"/> then trades the code for the access token.
    /// </summary>
    public class OAuthAuthorizer : DisposableObject
    {
        private const string RedirectUri = "runanalyzer://authorized";

        private readonly string[] _scopes;
        private readonly string _state = Utility.CreateNonce(32);
        private readonly Uri _tokenUri;
        private string? _code;

        public OAuthAuthorizer(string authorizeUrl, Uri tokenUri, params string[] scopes)
        {
            _scopes = scopes;
            _tokenUri = tokenUri;
            SignInUri = new Uri(new StringBuilder(authorizeUrl).AppendUrlParameters("scope", string.Join(" ", scopes), "state", _state, "redirect_uri", RedirectUri).ToString());
        }

        public OAuthAccessToken? AccessToken { get; private set; }

        /// <summary>
        /// Occurs with the requestor of the token before it asks, for example to add client credentials.
        /// </summary>
        public event Action<WebRequestor>? RequestingAccess;

        public Uri SignInUri { get; }

        private static string HandOffFileName => AppInfo.GetFileName("OAuthAuthorization.txt");

        /// <summary>
        /// Leaves state and code of the redirect address for the waiting instance.
        /// </summary>
        public static void AuthorizeFromUri(Uri redirectUri)
        {
            var parameters = redirectUri.Query.TrimStart('?').Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
            parameters.TryGetValue("state", out var state);
            parameters.TryGetValue("code", out var code);
            Directory.CreateDirectory(AppInfo.DataPath);
            File.WriteAllLines(HandOffFileName, [state, code]);
        }

        /// <summary>
        /// Trades the code for the access token; a requested scope that was not granted throws
        /// <see cref="OAuthScopeNotAuthorizedException"/>. Failures are thrown when
        /// <paramref name="throwException"/>; otherwise <see cref="AccessToken"/> stays as it was.
        /// </summary>
        public void RequestAccess(bool throwException) => Utility.Try(() =>
        {
            var requestor = new WebRequestor(_tokenUri);
            RequestingAccess?.Invoke(requestor);
            var token = requestor.GetObject<OAuthAccessToken>(new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "authorization_code",
                ["code"] = _code,
                ["redirect_uri"] = RedirectUri
            })) ?? throw requestor.Exception ?? new AppException("No access token was received.");
            var granted = (token.Scope ?? "").Split(' ');
            var missing = _scopes.FirstOrDefault(s => !granted.Contains(s));
            if (missing != null) throw new OAuthScopeNotAuthorizedException(missing);
            AccessToken = token;
        }, throwException);

        /// <summary>
        /// Takes the code of a hand-off that carries this sign-in's state; one with another state stays.
        /// </summary>
        internal bool TakeHandOff()
        {
            var lines = File.Exists(HandOffFileName) ? File.ReadAllLines(HandOffFileName) : [];
            if (lines.Length == 2 && lines[0] == _state)
            {
                _code = lines[1];
                File.Delete(HandOffFileName);
            }
            return _code != null;
        }

        protected override void OnDisposing() { }
    }
}
