using System.Text.RegularExpressions;
using Core.Exceptions;
using Core.Extensions;
using Core.Networking;

namespace RunAnalyzer.Tests.NetworkingTests
{
    /// <summary>
    /// Fitbit sign-in against the web stand-in (WEBREQUESTOR_SERVER), with the test as the browser.
    /// </summary>
    [Collection("Program")]
    public class OAuthAuthorizerTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp path keeps tests from sharing files.
        /// </summary>
        readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        readonly WebStandIn _standIn;

        public OAuthAuthorizerTests()
        {
            File.WriteAllText(Path.Combine(_folder, "run.tcx"), "<TrainingCenterDatabase><Activities><Activity Sport=\"Running\"><Id>2026-01-02T10:00:00Z</Id></Activity></Activities></TrainingCenterDatabase>");
            _standIn = new WebStandIn(_folder);
        }

        public void Dispose()
        {
            _standIn.Dispose();
            Directory.Delete(_folder, true);
        }

        static OAuthAuthorizer NewAuthorizer()
        {
            var authorizer = new OAuthAuthorizer("https://www.fitbit.com/oauth2/authorize?response_type=code&client_id=YOUR_FITBIT_CLIENT_ID", new Uri("https://api.fitbit.com/oauth2/token"), "activity", "heartrate", "profile");
            authorizer.RequestingAccess += requestor => requestor.Requesting += (sender, client) => client.DefaultRequestHeaders.Authorization = new("Basic", "YOUR_FITBIT_CLIENT_ID:YOUR_FITBIT_CLIENT_SECRET".ToBase64());
            return authorizer;
        }

        [Fact]
        public void SignInEndsWithTokenForTheWebApi()
        {
            using var authorizer = NewAuthorizer();
            Assert.Equal(DialogResult.OK, _standIn.SignIn(authorizer));
            authorizer.RequestAccess(true);

            var requestor = new WebRequestor("https://api.fitbit.com/1/user/-/profile.json");
            requestor.Requesting += (sender, client) => client.DefaultRequestHeaders.Authorization = new(authorizer.AccessToken.TokenType, authorizer.AccessToken.AccessToken);
            Assert.NotNull(requestor.GetStream());
        }

        [Fact]
        public void ScopeLeftOutOfSignInIsNotAuthorized()
        {
            using var authorizer = NewAuthorizer();
            Assert.Equal(DialogResult.OK, _standIn.SignIn(authorizer, signIn => signIn.Replace("heartrate%20", "")));
            var ex = Assert.Throws<OAuthScopeNotAuthorizedException>(() => authorizer.RequestAccess(true));
            Assert.Contains("'heartrate'", ex.Message);
            // No token is kept when a requested scope is missing.
            Assert.Null(authorizer.AccessToken);
        }

        [Fact]
        public void HandOffWithForeignStateIsNotTaken()
        {
            using var authorizer = NewAuthorizer();
            Assert.Equal(DialogResult.Cancel, _standIn.SignIn(authorizer, editRedirect: redirect => Regex.Replace(redirect, "state=[^&]*", "state=foreign")));
            Assert.ThrowsAny<Exception>(() => authorizer.RequestAccess(true));
        }
    }
}
