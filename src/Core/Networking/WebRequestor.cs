using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using Core.Drawing;
using Core.Models;

namespace Core.Networking
{
    /// <summary>
    /// Requests one address over HTTP. A failure is kept in <see cref="Exception"/> and the call returns
    /// null or false. When the environment variable WEBREQUESTOR_SERVER is set (for example
    /// http://127.0.0.1:8770), every request and browser address goes to its scheme, host and port,
    /// keeping path and query.
    /// </summary>
    public class WebRequestor
    {
        public WebRequestor() : this(BaseUri) { }

        public WebRequestor(string url) : this(new Uri(url)) { }

        public WebRequestor(Uri uri) => Uri = uri;

        /// <summary>
        /// The developer web site.
        /// </summary>
        public static Uri BaseUri { get; } = new(Constants.WebUrl);

        public Exception? Exception { get; private set; }

        /// <summary>
        /// Status of the last answer; 0 when none came. 429 (too many requests) is (HttpStatusCode)429.
        /// </summary>
        public HttpStatusCode StatusCode { get; private set; }

        public Uri? Uri { get; private set; }

        /// <summary>
        /// Occurs before each request with the client that sends it, for example to add headers.
        /// </summary>
        public event Action<WebRequestor, HttpClient>? Requesting;

        public bool DownloadFile(string fileName) => Request(bytes => { File.WriteAllBytes(fileName, bytes); return true; });

        public MapImage? GetBingMapImage(string apiKey, LatitudeLongitudeArea area, Size size, MapImage.MapTypes type, bool https)
        {
            Uri = new Uri($"{(https ? "https" : "http")}://dev.virtualearth.net/REST/v1/Imagery/Map/{type}?mapArea={area}&mapSize={size.Width},{size.Height}&key={Uri.EscapeDataString(apiKey)}");
            // The stream stays open for the life of the image, as GDI+ requires.
            return Request(bytes => new MapImage(Image.FromStream(new MemoryStream(bytes)), area, type));
        }

        /// <summary>
        /// Reads the JSON answer into <typeparamref name="T"/>; posts <paramref name="content"/> when given.
        /// </summary>
        public T? GetObject<T>(HttpContent? content = null) => Request(bytes => JsonSerializer.Deserialize<T>(bytes), content);

        public SoftwareVersionModels? GetSoftwareVersions()
        {
            Uri = new Uri(BaseUri, "versions.json");
            return GetObject<SoftwareVersionModels>();
        }

        /// <summary>
        /// The whole answer, read into memory; the caller disposes it.
        /// </summary>
        public Stream? GetStream() => Request<Stream>(bytes => new MemoryStream(bytes));

        /// <summary>
        /// Opens the address in the system's web browser (xdg-open under Mono).
        /// </summary>
        public void LaunchBrowser() => Exception = Utility.Try(() =>
        {
            var address = Route(Uri!).AbsoluteUri;
            // Mono opens no addresses itself.
            if (Type.GetType("Mono.Runtime") != null) Process.Start("xdg-open", address);
            else Process.Start(address);
        });

        private T? Request<T>(Func<byte[], T> read, HttpContent? content = null)
        {
            Exception = null;
            StatusCode = 0;
            try
            {
                using var client = new HttpClient();
                Requesting?.Invoke(this, client);
                var uri = Route(Uri!);
                using var response = (content == null ? client.GetAsync(uri) : client.PostAsync(uri, content)).GetAwaiter().GetResult();
                StatusCode = response.StatusCode;
                response.EnsureSuccessStatusCode();
                return read(response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
            }
            catch (Exception ex)
            {
                Exception = ex;
                return default;
            }
        }

        private static Uri Route(Uri uri)
        {
            var server = Environment.GetEnvironmentVariable("WEBREQUESTOR_SERVER");
            return Utility.StringOrNull(ref server) ? new Uri(new Uri(server), uri.PathAndQuery) : uri;
        }
    }
}
