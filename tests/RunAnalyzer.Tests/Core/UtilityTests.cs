/*
 * Checks two Utility helpers: the string SetValue, which trims and turns blank input into null
 * before comparing, and GetBestSoftwareVersion, which picks the newest released version above the
 * running one. Version entries are written as JSON relative to AppInfo.Version and deserialized
 * into SoftwareVersionModels.
 */
using System.Text.Json;
using Core;
using Core.Models;

namespace RunAnalyzer.Tests.CoreTests
{
    public class UtilityTests
    {
        /// <summary>
        /// Wraps the entries in a document with a single Versions array.
        /// </summary>
        static SoftwareVersionModels Versions(params string[] entries) =>
            JsonSerializer.Deserialize<SoftwareVersionModels>($"{{\"Versions\":[{String.Join(",", entries)}]}}");

        /// <summary>
        /// Number is AppInfo.Version plus offset, so an offset of 0 stands for the installed
        /// version; Size and DownloadUrl are the same for every entry.
        /// </summary>
        static string Entry(int offset, string date, bool preRelease, params string[] notes) =>
            $"{{\"Number\":{AppInfo.Version + offset},\"Date\":\"{date}\",\"PreRelease\":{(preRelease ? "true" : "false")}," +
            $"\"Notes\":\"n\",\"NoteItems\":[{String.Join(",", notes.Select(n => $"\"{n}\""))}],\"Size\":1234,\"DownloadUrl\":\"http://h/setup.exe\"}}";

        [Fact]
        public void StringSetValueNormalizesBeforeComparing()
        {
            string? s = null;
            Assert.True(Utility.SetValue(ref s, " a "));
            Assert.Equal("a", s);
            // "a " trims to the stored "a", so nothing changes and false comes back.
            Assert.False(Utility.SetValue(ref s, "a "));
            // Passing false stores the value untrimmed.
            Assert.True(Utility.SetValue(ref s, " a ", false));
            Assert.Equal(" a ", s);
            // Whitespace alone counts as empty and sets null.
            Assert.True(Utility.SetValue(ref s, "   "));
            Assert.Null(s);
        }

        [Fact]
        public void BestSoftwareVersionIsTheHighestReleasedNewerOne()
        {
            string[] entries =
            [
                Entry(0, "2000-01-01", false, "installed"),
                Entry(1, "2000-01-02", false, "a", "b"),
                Entry(2, "2000-01-03", true, "b", "c"),
                Entry(3, "2999-01-01", false, "future"),
            ];

            var best = Utility.GetBestSoftwareVersion(Versions(entries));
            // The 2999 entry is skipped as lying in the future and the pre-release as unwanted, so
            // offset 1 wins.
            Assert.Equal(AppInfo.Version + 1, best.Number);
            Assert.Equal(new[] { "a", "b" }, best.NoteItems);
            Assert.Equal(1234, best.Size);

            best = Utility.GetBestSoftwareVersion(Versions(entries), includePreRelease: true);
            Assert.Equal(AppInfo.Version + 2, best.Number);
            // Notes of the newer versions up to the chosen one are merged, each kept once: a, b
            // and b, c become a, b, c.
            Assert.Equal(new[] { "a", "b", "c" }, best.NoteItems);

            // Neither an unwanted pre-release nor a future or installed version is offered, even first in the list.
            Assert.Null(Utility.GetBestSoftwareVersion(Versions(Entry(1, "2000-01-01", true, "p"))));
            Assert.Null(Utility.GetBestSoftwareVersion(Versions(Entry(1, "2999-01-01", false, "f"), entries[0])));
            Assert.Null(Utility.GetBestSoftwareVersion(Versions(entries[0])));
        }
    }
}
