using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using Core.Networking;

namespace RunAnalyzer.Tests.NetworkingTests
{
    /// <summary>
    /// The web stand-in on a free port, serving a folder of TCX files, with WEBREQUESTOR_SERVER pointing at it.
    /// </summary>
    public sealed class WebStandIn : IDisposable
    {
        readonly string _server;
        readonly Process _process;

        public WebStandIn(string tcxFolder, int requestBudget = int.MaxValue)
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            _server = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}";
            port.Stop();
            var exe = typeof(WebStandIn).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "WebStandIn").Value;
            _process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {new Uri(_server).Port} \"{tcxFolder}\" \"{tcxFolder}/versions.json\" \"{tcxFolder}\" {requestBudget}") { UseShellExecute = false, RedirectStandardOutput = true });
            _process.StandardOutput.ReadLine();
            Environment.SetEnvironmentVariable("WEBREQUESTOR_SERVER", _server);
        }

        public void Dispose() => _process.Kill();

        /// <summary>
        /// Asks the sign-in address as the browser would and hands its redirect address to a
        /// second "instance"; the wait form then runs until it closes itself or 3 seconds pass.
        /// </summary>
        public DialogResult SignIn(OAuthAuthorizer authorizer, Func<string, string> editSignIn = null, Func<string, string> editRedirect = null)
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
    }
}
