/*
 * Each test gets a fresh temporary folder and a new Database in it as Program.ActiveDatabase, with
 * invariant culture and a fresh Configuration; Dispose clears the database and deletes the folder.
 * The helpers write a small TCX activity, run an importer with a chosen AllowUpdates setting, list
 * the stored runs through EnumRuns, and collect an importer's error messages. Tests write files,
 * import them, then read the results through Db.
 */
using System.Globalization;
using Core;
using RunAnalyzer.Data;
using RunAnalyzer.Importers;
using RunAnalyzer.Models;
using static System.FormattableString;

namespace RunAnalyzer.Tests.RunAnalyzerTests
{
    /// <summary>
    /// Set-up shared by the tests that import through Program.ActiveDatabase on a temporary file, as the forms do.
    /// </summary>
    public abstract class ProgramDatabaseTests : IDisposable
    {
        protected static readonly DateTime Start = new(2024, 5, 1, 7, 30, 0, DateTimeKind.Local);
        protected string Folder { get; } = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected ProgramDatabaseTests()
        {
            Directory.CreateDirectory(Folder);
            // Expected strings in the tests use '.' for decimals and ',' for thousands, which
            // would differ under another current culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // Set through reflection so each test starts from a new Configuration rather than one
            // an earlier test changed, such as MetricSystem.
            typeof(Program).GetProperty(nameof(Program.Configuration))!.SetValue(null, new Configuration());
            Program.ActiveDatabase = new Database(PathOf("runs.RunDB"));
        }

        public void Dispose()
        {
            // Cleared before the folder goes, so no later test sees this database; Delete with
            // true removes runs.RunDB and every written file.
            Program.ActiveDatabase = null;
            Directory.Delete(Folder, true);
        }

        protected static Database Db => Program.ActiveDatabase!;

        protected string PathOf(string name) => Path.Combine(Folder, name);

        protected string Tcx(string name, DateTime start, string sport = "Running")
        {
            // Five trackpoints 5 s apart, each 0.0003° further north, at a constant 150 bpm,
            // cadence 85 and 20 m altitude; Invariant keeps '.' in the latitudes.
            var trackpoints = Enumerable.Range(0, 5).Select(i => Invariant($"<Trackpoint><Time>{start.AddSeconds(i * 5):o}</Time><Position><LatitudeDegrees>{40 + i * 0.0003}</LatitudeDegrees><LongitudeDegrees>-75</LongitudeDegrees></Position><AltitudeMeters>20</AltitudeMeters><HeartRateBpm><Value>150</Value></HeartRateBpm><Extensions><ns3:TPX><ns3:RunCadence>85</ns3:RunCadence></ns3:TPX></Extensions></Trackpoint>"));
            // The single lap carries 321 calories, and the Id is the start time in round-trip
            // format.
            File.WriteAllText(PathOf(name), $"<TrainingCenterDatabase xmlns:ns3=\"urn:ax\"><Activities><Activity Sport=\"{sport}\"><Id>{start:o}</Id><Lap><Calories>321</Calories><Track>{string.Concat(trackpoints)}</Track></Lap></Activity></Activities></TrainingCenterDatabase>");
            return PathOf(name);
        }

        protected static T Import<T>(T importer, bool allowUpdates = false) where T : ImporterBase
        {
            importer.AllowUpdates = allowUpdates;
            importer.Import();
            return importer;
        }

        protected static List<Run> Runs(Database db)
        {
            var runs = new List<Run>();
            // EnumRuns hands each run to the callback, and they are kept in the order it gives
            // them.
            db.EnumRuns(runs.Add);
            return runs;
        }

        protected static string[] Messages(ImporterBase importer)
        {
            var messages = new List<string>();
            // Only the message text is kept; the exception passed with it is dropped.
            importer.Errors.Enum((message, ex) => messages.Add(message));
            return messages.ToArray();
        }
    }
}
