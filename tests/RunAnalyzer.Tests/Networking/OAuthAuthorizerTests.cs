using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using Core.Exceptions;
using Core.Extensions;
using Core.Networking;

namespace RunAnalyzer.Tests.NetworkingTests
{
    /// <summary>
    /// Fitbit sign-in against the web stand-in (WEBREQUESTOR_SERVER), with the test as the browser.
    /// </summary>
    public class OAuthAuthorizerTests : IDisposable
    {
        readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        readonly string _server;
        readonly Process _standIn;

        public OAuthAuthorizerTests()
        {
            File.WriteAllText(Path.Combine(_folder, "run.tcx"), "<TrainingCenterDatabase><Activities><Activity Sport=\"Running\"><Id>2026-01-02T10:00:00Z</Id></Activity></Activities></TrainingCenterDatabase>");
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            _server = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}";
            port.Stop();
            var exe = typeof(OAuthAuthorizerTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "WebStandIn").Value;
            _standIn = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {new Uri(_server).Port} \"{_folder}\" \"{_folder}/versions.json\" \"{_folder}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            _standIn.StandardOutput.ReadLine();
            Environment.SetEnvironmentVariable("WEBREQUESTOR_SERVER", _server);
        }

        public void Dispose()
        {
            _standIn.Kill();
            Directory.Delete(_folder, true);
        }

        static OAuthAuthorizer NewAuthorizer()
        {
            var authorizer = new OAuthAuthorizer("https://www.fitbit.com/oauth2/authorize?response_type=code&client_id=YOUR_FITBIT_CLIENT_ID", new Uri("https://api.fitbit.com/oauth2/token"), "activity", "heartrate", "profile");
            authorizer.RequestingAccess += requestor => requestor.Requesting += (sender, client) => client.DefaultRequestHeaders.Authorization = new("Basic", "YOUR_FITBIT_CLIENT_ID:YOUR_FITBIT_CLIENT_SECRET".ToBase64());
            return authorizer;
        }

        /// <summary>
        /// Asks the sign-in address as the browser would and hands its redirect address to a
        /// second "instance"; the wait form then runs until it closes itself or 3 seconds pass.
        /// </summary>
        DialogResult SignIn(OAuthAuthorizer authorizer, Func<string, string> editSignIn = null, Func<string, string> editRedirect = null)
        {
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var signIn = editSignIn?.Invoke(authorizer.SignInUri.PathAndQuery) ?? authorizer.SignInUri.PathAndQuery;
                var redirect = client.GetAsync(_server + signIn).Result.Headers.Location.AbsoluteUri;
                OAuthAuthorizer.AuthorizeFromUri(new Uri(editRedirect?.Invoke(redirect) ?? redirect));
            }
            using var form = new OAuthAuthorizerWaitForm("Waiting", authorizer);
            using var timeout = new System.Windows.Forms.Timer { Interval = 3000, Enabled = true };
            timeout.Tick += (sender, e) => form.Close();
            return form.ShowDialog();
        }

        [Fact]
        public void SignInEndsWithTokenForTheWebApi()
        {
            using var authorizer = NewAuthorizer();
            Assert.Equal(DialogResult.OK, SignIn(authorizer));
            authorizer.RequestAccess(true);

            var requestor = new WebRequestor("https://api.fitbit.com/1/user/-/profile.json");
            requestor.Requesting += (sender, client) => client.DefaultRequestHeaders.Authorization = new(authorizer.AccessToken.TokenType, authorizer.AccessToken.AccessToken);
            Assert.NotNull(requestor.GetStream());
        }

        [Fact]
        public void ScopeLeftOutOfSignInIsNotAuthorized()
        {
            using var authorizer = NewAuthorizer();
            Assert.Equal(DialogResult.OK, SignIn(authorizer, signIn => signIn.Replace("heartrate%20", "")));
            var ex = Assert.Throws<OAuthScopeNotAuthorizedException>(() => authorizer.RequestAccess(true));
            Assert.Contains("'heartrate'", ex.Message);
            Assert.Null(authorizer.AccessToken);
        }

        [Fact]
        public void HandOffWithForeignStateIsNotTaken()
        {
            using var authorizer = NewAuthorizer();
            Assert.Equal(DialogResult.Cancel, SignIn(authorizer, editRedirect: redirect => Regex.Replace(redirect, "state=[^&]*", "state=foreign")));
            Assert.ThrowsAny<Exception>(() => authorizer.RequestAccess(true));
        }
    }
}
