/*
 * Base user control that links derived controls to the application's active database and
 * configuration, turning their events into virtual hooks. When the active database changes, it
 * unsubscribes from the old database and subscribes to the new one. It then calls
 * OnDatabaseChanged, calls OnRunsAdded only when runs exist, and finally calls OnRunChanged.
 * Static accessors read the active run through Program.ActiveDatabase and give null while no runs
 * exist. Subscriptions are made only in run mode and released in Dispose.
 */
using Core;
using Core.Extensions;
using RunAnalyzer.Data;
using RunAnalyzer.Models;

namespace RunAnalyzer.Controls {
	public class DataDrivenControlBase : UserControl {
		private Database? _database;
		/// <summary>
		/// The lambda is stored so that Dispose can remove this same delegate instance; a freshly
		/// written lambda would not match and would stay attached.
		/// </summary>
		private Action? _activeDatabaseChanged;
		/// <summary>
		/// Holds the RunsUpdated lambda so that DetachDatabase can unsubscribe exactly this
		/// instance.
		/// </summary>
		private Action<IEnumerable<Run>>? _runsUpdated;
		public DataDrivenControlBase() : this(statusMessage: null) {
		}
		protected DataDrivenControlBase(string? statusMessage = null) {
			if(Constants.IsRunMode) {
				DefaultStatusMessage = statusMessage;
				Program.Configuration.MetricSystemChanged += OnMetricSystemChanged;
				// Handlers move from the previous database to each newly activated one, and all
				// are detached at Dispose; the constructor subscribes only when
				// Constants.IsRunMode holds, so the designer never touches Program.
				Program.ActiveDatabaseChanged += _activeDatabaseChanged = () => {
					DetachDatabase();
					// The Database property always reads the current database, so _database is
					// what tells DetachDatabase which earlier database still holds the handlers.
					_database = Database;
					Database.ActiveRunChanged += OnRunChanged;
					Database.ActiveRunExtractChanged += OnRunExtractChanged;
					Database.RunsAdded += OnRunsAdded;
					// includesActiveRun is true only when an active run exists and is among the
					// updated runs.
					Database.RunsUpdated += _runsUpdated = (IEnumerable<Run> runs) => OnRunsUpdated(runs, includesActiveRun: Run is not null && IEnumerableExtension.Contains(runs, Run));

					OnDatabaseChanged();

					// Replays OnRunsAdded with null rather than a run list; it is skipped when
					// HasData is false.
					if(HasData) OnRunsAdded(added: null);
					OnRunChanged();
				};

				VisibleChanged += (object? s, EventArgs e) => {
					// Showing the control restores its status message, while hiding it leaves the
					// status as it was.
					if(Visible && DefaultStatusMessage is not null) Program.Status = DefaultStatusMessage;
				};
			}
		}
		private void DetachDatabase() {
			if(_database is null) return;
			_database.ActiveRunChanged -= OnRunChanged;
			_database.ActiveRunExtractChanged -= OnRunExtractChanged;
			_database.RunsAdded -= OnRunsAdded;
			_database.RunsUpdated -= _runsUpdated;
		}
		protected override void Dispose(bool disposing) {
			if(disposing && Constants.IsRunMode) {
				Program.Configuration.MetricSystemChanged -= OnMetricSystemChanged;
				Program.ActiveDatabaseChanged -= _activeDatabaseChanged;
				DetachDatabase();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// No null check is done here; HasData covers a missing database through its
		/// null-conditional access.
		/// </summary>
		protected static Database Database => Program.ActiveDatabase!;
		protected string? DefaultStatusMessage { get; set; }
		protected static bool HasData => Database?.HasRuns ?? false;
		protected virtual void OnMetricSystemChanged() {
		}
		protected virtual void OnDatabaseChanged() {
		}
		protected virtual void OnRunChanged() {
		}
		protected virtual void OnRunExtractChanged() {
		}
		protected virtual void OnRunsAdded(IEnumerable<Run>? added) {
		}
		protected virtual void OnRunsUpdated(IEnumerable<Run> updated, bool includesActiveRun) {
			// By default, an update matters only when it includes the active run, and it then
			// reuses OnRunChanged.
			if(includesActiveRun) OnRunChanged();
		}
		protected static Run? Run {
			get {
				// Returns null whenever the active database has no runs, even though a database is
				// set.
				if(!HasData) return null;
				return Database.ActiveRun;
			}
		}
		protected static RunExtract? RunExtract {
			get {
				if(!HasData) return null;
				return Database.ActiveRunExtract;
			}
		}
		protected static RunBase? RunOrExtract {
			get {
				if(!HasData) return null;
				return Database.ActiveRunOrExtract;
			}
		}
	}
}
