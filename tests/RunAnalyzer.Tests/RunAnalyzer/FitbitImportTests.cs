using RunAnalyzer.Data;
using RunAnalyzer.Importers;
using RunAnalyzer.Tests.NetworkingTests;

namespace RunAnalyzer.Tests.RunAnalyzerTests
{
    /// <summary>
    /// Fitbit import through the web stand-in: sign-in, then the activities of the account.
    /// </summary>
    [Collection("Program")]
    public class FitbitImportTests : ProgramDatabaseTests
    {
        /// <summary>
        /// A run, a ride and a later run on the account; signs in and imports as ImportDataForm and ImportStatusForm do.
        /// </summary>
        private FitbitImporter SignInAndImport(int requestBudget = int.MaxValue)
        {
            Tcx("a.tcx", Start);
            Tcx("b.tcx", Start.AddDays(1), "Biking");
            Tcx("c.tcx", Start.AddDays(2));
            using var standIn = new WebStandIn(Folder, requestBudget);
            var importer = new FitbitImporter();
            Assert.Equal(DialogResult.OK, standIn.SignIn(importer.Authorizer));
            importer.Authorizer.RequestAccess(true);
            return Import(importer);
        }

        [Fact]
        public void RunsOfTheAccountArriveAndOtherActivitiesAreSkipped()
        {
            using var importer = SignInAndImport();

            Assert.Empty(Messages(importer));
            Assert.Equal(2u, importer.ImportCount);
            Assert.Equal(new[] { (Start, DataSourceIDs.Fitbit), (Start.AddDays(2), DataSourceIDs.Fitbit) },
                Runs(new Database(Db.FileName)).Select(r => (r.StartTime, r.DataSourceID)));
        }

        [Fact]
        public void TooManyRequestsStopsTheImportAndKeepsTheRunsSavedBefore()
        {
            // Profile, activity list and the first download; the second download is refused.
            using var importer = SignInAndImport(3);

            Assert.Equal(new[] { "Fitbit refused to allow any additional requests. You may resume importing your data tomorrow." }, Messages(importer));
            Assert.Equal(new[] { Start }, Runs(new Database(Db.FileName)).Select(r => r.StartTime));
        }
    }
}
