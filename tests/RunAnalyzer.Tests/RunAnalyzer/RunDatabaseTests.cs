/*
 * Each test writes GPX or TCX files, or a RunKeeper zip, into the temporary folder and imports
 * them the way the forms do. It then checks import, duplicate and error counts along with the
 * stored figures. Many checks are repeated on a second Database opened on the same file, which
 * shows the values were saved and not only held in memory. Other tests cover export and re-import,
 * events raised by the database, and unit formatting. The xUnit Collection attribute stops these
 * tests running in parallel with others in the same collection, since all of them change Program's
 * static state.
 */
using System.IO;
using System.IO.Compression;
using Core;
using RunAnalyzer.Controls;
using RunAnalyzer.Data;
using RunAnalyzer.Extensions;
using RunAnalyzer.Importers;
using RunAnalyzer.Models;
using static System.FormattableString;

namespace RunAnalyzer.Tests.RunAnalyzerTests
{
    /// <summary>
    /// Imports, stores and exports runs through Program.ActiveDatabase on a temporary file, as the forms do.
    /// </summary>
    [Collection("Program")]
    public class RunDatabaseTests : ProgramDatabaseTests
    {
        /// <summary>
        /// A GPX track, one point per (seconds after start, elevation in metres), each 0.0003° further north.
        /// </summary>
        private string Gpx(string name, DateTime start, string activity, params (int Seconds, double Elevation)[] points)
        {
            // Point i sits at latitude 40 + i × 0.0003, has heart rate 140 + i and the time start
            // + Seconds; Invariant keeps '.' in the numbers.
            var trkpts = points.Select((p, i) => Invariant($"<trkpt lat=\"{40 + i * 0.0003}\" lon=\"-75\"><ele>{p.Elevation}</ele><time>{start.AddSeconds(p.Seconds):o}</time><extensions><gpxtpx:TrackPointExtension><gpxtpx:hr>{140 + i}</gpxtpx:hr></gpxtpx:TrackPointExtension></extensions></trkpt>"));
            File.WriteAllText(PathOf(name), $"<gpx xmlns:gpxtpx=\"urn:tpx\"><trk><name>{activity}</name><time>{start:o}</time><trkseg>{string.Concat(trkpts)}</trkseg></trk></gpx>");
            return PathOf(name);
        }

        /// <summary>
        /// The default track has six points from 5 s to 30 s, climbing 10 m to 15 m, so its moving
        /// time is 25 s and its top heart rate is 145.
        /// </summary>
        private string Gpx(string name, DateTime start) => Gpx(name, start, "Running", (5, 10), (10, 11), (15, 12), (20, 13), (25, 14), (30, 15));

        [Fact]
        public void GarminImportReadsGpxAndTcxAndKeepsThemAfterReopening()
        {
            // The TCX file starts a day later and is listed first, yet FirstRun is the GPX run, so
            // stored order follows start time and not input order.
            var importer = Import(new FileImporter(new[] { Tcx("b.tcx", Start.AddDays(1)), Gpx("a.gpx", Start) }, DataSourceIDs.Garmin));

            Assert.Equal(2u, importer.ImportCount);
            Assert.Empty(Messages(importer));
            Assert.Equal(Start, Db.FirstRun.StartTime);
            Assert.Equal(Start.AddDays(1), Db.LastRun.StartTime);
            Assert.Equal(Start.AddDays(1), Db.GetLastImportedRunTime(DataSourceIDs.Garmin));
            // No Fitbit run was imported, so MinStartTime comes back for that source.
            Assert.Equal(RunBase.MinStartTime, Db.GetLastImportedRunTime(DataSourceIDs.Fitbit));

            var gpx = Db.FirstRun;
            // Five gaps of 0.0003° latitude come to about 5 × 33.4 m = 167 m, about 0.104 miles in
            // the default non-metric units.
            Assert.InRange(gpx.Distance, 0.10, 0.11);
            Assert.Equal(TimeSpan.FromSeconds(25), gpx.Time);
            Assert.Equal(145, gpx.HeartRateMax);
            var tcx = Db.LastRun;
            Assert.Equal(321, tcx.CaloriesBurned);
            // Each trackpoint has RunCadence 85, and the stored Cadence is 170.
            Assert.Equal(170, tcx.Cadence);
            Assert.Equal(150, tcx.HeartRate);

            var reopened = new Database(Db.FileName);
            Assert.Equal(Runs(Db).Select(r => (r.StartTime, r.DataSourceID, r.Distance, r.CaloriesBurned, r.Cadence)),
                Runs(reopened).Select(r => (r.StartTime, r.DataSourceID, r.Distance, r.CaloriesBurned, r.Cadence)));
            // A reopened run has no segments loaded until it becomes ActiveRun; the six segments
            // then match the six track points.
            Assert.Null(reopened.FirstRun.Segments);
            reopened.ActiveRun = reopened.FirstRun;
            Assert.Equal(6, reopened.ActiveRun.Segments.Segments.Count());
            Assert.Equal(gpx.Distance, reopened.ActiveRun.Distance, 10);
        }

        [Fact]
        public void RunKeeperImportTakesCaloriesAndNotesFromCardioActivities()
        {
            // The file name must match the GPX File column of the CSV row.
            Gpx("2024-05-01-073000.gpx", Start);
            var zipFile = PathOf("runkeeper.zip");
            using (var zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(PathOf("2024-05-01-073000.gpx"), "2024-05-01-073000.gpx");
                using var csv = new StreamWriter(zip.CreateEntry("cardioActivities.csv").Open());
                // The Notes field is quoted because it holds commas, with inner quotes doubled,
                // and it is expected to read back as Easy, with hills, "fun".
                csv.Write("Activity Id,Date,Type,Route Name,Distance (mi),Duration,Average Pace,Average Speed (mph),Calories Burned,Climb (ft),Average Heart Rate (bpm),Friend's Tagged,Notes,GPX File\r\n" +
                    "a1,2024-05-01 07:30:00,Running,,0.10,0:25,,,123,0,,,\"Easy, with hills, \"\"fun\"\"\",2024-05-01-073000.gpx\r\n");
            }

            using var importer = Import(new RunKeeperImporter(zipFile));

            Assert.Equal(1u, importer.ImportCount);
            // Read through a new Database to check that the CSV calories and notes were saved.
            var run = new Database(Db.FileName).FirstRun;
            Assert.Equal(DataSourceIDs.RunKeeper, run.DataSourceID);
            Assert.Equal(123, run.CaloriesBurned);
            Assert.Equal("Easy, with hills, \"fun\"", run.Notes);
        }

        [Fact]
        public void RunAnalyzerImportCopiesRunsWithSegmentsFromAnotherDatabase()
        {
            Import(new FileImporter(new[] { Gpx("a.gpx", Start) }, DataSourceIDs.Garmin));
            var other = Db.FileName;
            // The first database is replaced as the open one and later read only through a new
            // Database on its path.
            Program.ActiveDatabase = new Database(PathOf("second.RunDB"));

            var importer = Import(new RunAnalyzerImporter(new Database(other)));

            Assert.Equal(1u, importer.ImportCount);
            // The copied run keeps its Garmin source rather than taking a RunAnalyzer one.
            Assert.Equal(DataSourceIDs.Garmin, Db.FirstRun.DataSourceID);
            Db.ActiveRun = Db.FirstRun;
            Assert.Equal(6, Db.ActiveRun.Segments.Segments.Count());
            // Copying the same source again finds the run already present and counts it as a
            // duplicate.
            Assert.Equal(1u, Import(new RunAnalyzerImporter(new Database(other))).DuplicateCount);
        }

        [Fact]
        public void DuplicatesAreSkippedUnlessUpdatesAreAllowed()
        {
            var file = Gpx("a.gpx", Start);
            Import(new FileImporter(new[] { file }, DataSourceIDs.Garmin));
            var run = Db.FirstRun;
            var updated = new List<Run>();
            Db.RunsUpdated += runs => updated.AddRange(runs);

            var again = Import(new FileImporter(new[] { file }, DataSourceIDs.Garmin));
            // The same file without updates allowed is skipped: 0 imported and 1 duplicate.
            Assert.Equal((0u, 1u), (again.ImportCount, again.DuplicateCount));

            // The same file is rewritten with eight points ending at 40 s, so the moving time
            // becomes 35 s.
            Gpx("a.gpx", Start, "Running", (5, 10), (10, 11), (15, 12), (20, 13), (25, 14), (30, 15), (35, 16), (40, 17));
            var update = Import(new FileImporter(new[] { file }, DataSourceIDs.Garmin), allowUpdates: true);

            Assert.Equal((1u, 0u), (update.ImportCount, update.DuplicateCount));
            // With updates allowed, the existing Run object is changed in place, and RunsUpdated
            // reports exactly that object.
            Assert.Equal(new[] { run }, updated);
            Assert.Same(run, Db.FirstRun);
            Assert.Equal(TimeSpan.FromSeconds(35), run.Time);
            var reopened = new Database(Db.FileName);
            // The update replaces the stored run instead of adding a second one.
            Assert.Single(Runs(reopened));
            reopened.ActiveRun = reopened.FirstRun;
            Assert.Equal(8, reopened.ActiveRun.Segments.Segments.Count());
        }

        [Fact]
        public void ExportWritesOneTcxPerRunToFolderOrZip()
        {
            Import(new FileImporter(new[] { Gpx("a.gpx", Start), Tcx("b.tcx", Start.AddDays(1)) }, DataSourceIDs.Garmin));
            var sources = new List<DataSourceIDs> { DataSourceIDs.Garmin };
            var folder = Directory.CreateDirectory(PathOf("export")).FullName;
            var unzipped = PathOf("unzipped");

            // The folder export spans both days and writes two files; the zip export spans only
            // the second day and holds one file.
            Db.Export(folder, false, Start.Date, Start.Date.AddDays(1), sources, () => true);
            Db.Export(PathOf("export.zip"), true, Start.Date.AddDays(1), Start.Date.AddDays(1), sources, () => true);
            ZipFile.ExtractToDirectory(PathOf("export.zip"), unzipped);
            // No run of that source: nothing is written, or the missing folder would throw.
            Db.Export(PathOf("none"), false, Start.Date, Start.Date.AddDays(1), new List<DataSourceIDs> { DataSourceIDs.RunKeeper }, () => true);
            var stopped = Directory.CreateDirectory(PathOf("stopped")).FullName;
            // The continue callback returns false, and one file is still written, as asserted
            // below.
            Db.Export(stopped, false, Start.Date, Start.Date.AddDays(1), sources, () => false);

            Assert.Single(Directory.GetFiles(stopped));
            Program.ActiveDatabase = new Database(PathOf("readback.RunDB"));
            // Three files are read back into a new database: two from the folder and one from the
            // zip. The second-day run appears twice, hence 2 imported and 1 duplicate.
            var readBack = Import(new FileImporter(Directory.GetFiles(folder).Concat(Directory.GetFiles(unzipped)).ToArray(), DataSourceIDs.Garmin));
            Assert.Empty(Messages(readBack));
            Assert.Equal((2u, 1u), (readBack.ImportCount, readBack.DuplicateCount));
            Assert.Equal(new[] { Start, Start.AddDays(1) }, Runs(Db).Select(r => r.StartTime));
            // The TCX round trip keeps the lap calories and the cadence.
            Assert.Equal((321, 170), (Db.LastRun.CaloriesBurned, Db.LastRun.Cadence));
        }

        [Fact]
        public void NameAndNotesAreKeptAfterReopening()
        {
            Import(new FileImporter(new[] { Gpx("a.gpx", Start) }, DataSourceIDs.Garmin));
            var run = Db.FirstRun;
            Assert.Equal("Morning Run", run.FormatName());
            IEnumerable<Run>? updated = null;
            Db.RunsUpdated += runs => updated = runs;

            run.Name = "Long run";
            run.Notes = "Felt good";
            // UpdateRun saves the name and notes and raises RunsUpdated with this run.
            Db.UpdateRun(run);

            Assert.Equal(new[] { run }, updated);
            var reopened = new Database(Db.FileName).FirstRun;
            Assert.Equal(("Long run", "Felt good"), (reopened.FormatName(), reopened.Notes));
            Assert.Equal(run.Distance, reopened.Distance);
        }

        /// <summary>
        /// All three change callbacks add to one counter, so any notification shows up in Calls.
        /// </summary>
        private class RunProbe : DataDrivenControlBase
        {
            public int Calls;
            protected override void OnMetricSystemChanged() => Calls++;
            protected override void OnDatabaseChanged() => Calls++;
            protected override void OnRunChanged() => Calls++;
        }

        [Fact]
        public void ShownPanelsFollowOnlyTheOpenDatabaseUntilDisposed()
        {
            Import(new FileImporter(new[] { Gpx("a.gpx", Start) }, DataSourceIDs.Garmin));
            var first = Db;
            var other = new Database(PathOf("other.RunDB"));
            // Reset in finally so later tests see it false even if an assertion fails.
            Constants.IsRunMode = true;
            try
            {
                var probe = new RunProbe();
                Program.ActiveDatabase = other;
                Program.ActiveDatabase = first;
                // Calls from the database switches above are discarded; only the ActiveRun change
                // below is counted.
                probe.Calls = 0;
                first.ActiveRun = first.FirstRun;
                Assert.Equal(1, probe.Calls);

                Program.ActiveDatabase = other;
                probe.Calls = 0;
                first.ActiveRun = null;
                // first is no longer the open database, so its ActiveRun change does not reach the
                // probe.
                Assert.Equal(0, probe.Calls);

                probe.Dispose();
                Program.Configuration.MetricSystem = !Program.Configuration.MetricSystem;
                Program.ActiveDatabase = first;
                // After Dispose, neither the unit-system change nor the database switch calls the
                // probe.
                Assert.Equal(0, probe.Calls);
            }
            finally
            {
                Constants.IsRunMode = false;
            }
        }

        [Fact]
        public void FormattedFiguresFollowTheUnitSystem()
        {
            var pace = TimeSpan.FromMinutes(8);
            // Here 7.5 mph is 8 min per mile, and 65 minutes prints as 1:05:00, or as 65:00 when
            // the hour is not split out.
            Assert.Equal("1.00 miles, 1,000 ft, 8:00 /mi, 8m /mi, 7.50 mph, 7.50 miles per hour, 1:05:00, 65:00, 172 spm, 150 bpm",
                $"{1.0.FormatDistance()}, {1000.0.FormatElevation()}, {pace.FormatPace()}, {pace.FormatPace(true)}, {7.5.FormatSpeed()}, {7.5.FormatSpeed(true)}, " +
                $"{TimeSpan.FromMinutes(65).FormatTime()}, {TimeSpan.FromMinutes(65).FormatTime(false)}, {((ushort)172).FormatCadence()}, {((ushort)150).FormatHeartRate()}");

            Program.Configuration!.MetricSystem = true;

            // 1 mile is 1.60934 km, shown as 1.61; 1000 ft is 304.8 m, shown as 305; 480 s /
            // 1.60934 = 298 s, which is 4:58 /km; 7.5 × 1.60934 = 12.07 km/h.
            Assert.Equal("1.61 km, 305 m, 4:58 /km, 4m 58s /km, 12.07 km/h, 12.07 kilometers per hour",
                $"{1.0.FormatDistance()}, {1000.0.FormatElevation()}, {pace.FormatPace()}, {pace.FormatPace(true)}, {7.5.FormatSpeed()}, {7.5.FormatSpeed(true)}");
            Assert.Equal((1.60934, 304.8), (1.0.ConvertDistance(), 1000.0.ConvertElevation()));
            Assert.Equal(298, (int)pace.ConvertPace().TotalSeconds);
            // 60 / 7.5 gives 8 minutes per unit, and 24 minutes over 3 units also gives 8.
            Assert.Equal(pace, 7.5.CalcPace());
            Assert.Equal(pace, TimeSpan.FromMinutes(24).CalcPace(3));
        }

        [Fact]
        public void RunStatisticsCountPausesClimbDescentAndCorrectElevation()
        {
            // The 20 s gap is a pause; the lowest point, 10 m below sea level, is raised to 0.
            Import(new FileImporter(new[] { Gpx("a.gpx", Start, "Running", (5, -10), (10, 0), (15, 6), (35, 3), (40, 3)) }, DataSourceIDs.Garmin));

            // Each figure is checked on the imported run and again on a copy read from the file.
            foreach (var run in new[] { Db.FirstRun, new Database(Db.FileName).FirstRun })
            {
                // Points at 5, 10, 15, 35 and 40 s: the 15 to 35 s gap is the 20 s pause, and the
                // three 5 s steps make up 15 s of moving time.
                Assert.Equal(TimeSpan.FromSeconds(20), run.PausedTime);
                Assert.Equal(TimeSpan.FromSeconds(15), run.Time);
                Assert.Equal(0, run.ElevationLowest);
                // Raised by 10 m, the elevations become 0, 10, 16, 13 and 13, so the highest point
                // is 16, the climb is 10 + 6 = 16 and the descent is 3, all in feet here.
                Assert.Equal(MathEx.MetersToFeet(16), run.ElevationHighest, 6);
                Assert.Equal(MathEx.MetersToFeet(16), run.ElevationClimb, 6);
                Assert.Equal(-MathEx.MetersToFeet(3), run.ElevationDescent, 6);
                Assert.Equal((140, 144), (run.HeartRateMin, run.HeartRateMax));
            }

            Db.ActiveRun = Db.FirstRun;
            // The segments loaded for the active run are raised too, so their lowest elevation is
            // also 0.
            Assert.Equal(0, Db.ActiveRun.Segments.Segments.Min(s => s.Elevation));
            Assert.Equal(0, Db.ActiveRun.ElevationLowest);
        }

        [Fact]
        public void SegmentExtractBecomesTheShownRunUntilTheRunChanges()
        {
            Import(new FileImporter(new[] { Gpx("a.gpx", Start) }, DataSourceIDs.Garmin));
            var changes = new List<string>();
            Db.ActiveRunChanged += () => changes.Add("run");
            Db.ActiveRunExtractChanged += () => changes.Add("extract");
            var run = Db.ActiveRun = Db.FirstRun;
            var segments = run.Segments.Segments.ToList();

            // Segments 1 to 3 are the points at 10, 15 and 20 s, so the extract lasts 10 s and its
            // distance is that of segments 2 and 3.
            var extract = run.Extract(segments[1], segments[3]);
            Db.ActiveRunExtract = extract;

            Assert.Same(extract, Db.ActiveRunOrExtract);
            Assert.Equal(run.StartTime + segments[1].TotalElapsed, extract.StartTime);
            Assert.Equal(segments[2].Distance + segments[3].Distance, extract.Distance, 10);
            Assert.Equal(TimeSpan.FromSeconds(10), extract.Time);

            Db.ActiveRun = null;
            // Setting the run raises "run" and setting the extract raises "extract"; clearing the
            // run raises only "run", yet the extract is cleared as well.
            Assert.Equal(new[] { "run", "extract", "run" }, changes);
            Assert.Null(Db.ActiveRunOrExtract);
            // Clearing the active run unloads its segments.
            Assert.Null(run.Segments);
        }

        [Fact]
        public void RejectedActivitiesAreReportedAndTheRestImported()
        {
            var files = new[]
            {
                Gpx("good.gpx", Start),
                Gpx("late.gpx", Start.AddDays(5)),
                Gpx("ride.gpx", Start.AddHours(1), "Cycling", (5, 0), (10, 0)),
                Gpx("short.gpx", Start.AddHours(2), "Running", (5, 0)),
                Gpx("disorder.gpx", Start.AddHours(3), "Running", (5, 0), (15, 0), (10, 0)),
            };
            // The range covers only the start day, so late.gpx, five days on, is rejected.
            var importer = new FileImporter(files, DataSourceIDs.Garmin) { DateRange = (Start.Date, Start.Date.AddDays(1)) };

            Import(importer);

            Assert.Equal(1u, importer.ImportCount);
            // Newest first.
            Assert.Collection(Messages(importer),
                m => Assert.EndsWith("it has timestamps out of sequence.", m),
                m => Assert.EndsWith("it does not have enough data to be considered valid.", m),
                m => Assert.EndsWith("the activity named 'Cycling' is not supported.", m),
                m => Assert.EndsWith("is not within the specified range of start and stop dates.", m));

            // On the second run the cycling file is imported and good.gpx counts as a duplicate;
            // the counts reflect only this run.
            importer.IncludeNonRunningActivities = true;
            Import(importer);
            Assert.Equal((1u, 1u), (importer.ImportCount, importer.DuplicateCount));
        }
    }
}
