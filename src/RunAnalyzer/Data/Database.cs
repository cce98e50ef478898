using Core;
using Core.Data;
using Core.Extensions;
using Microsoft.Data.Sqlite;
using RunAnalyzer.Importers;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;

namespace RunAnalyzer.Data
{
   using Models;

   /// <summary>
   /// The run database: a SQLite file with one table of runs keyed by start time and data source, holding each
   /// run's figures, name and notes and its segments as JSON. The runs are kept in memory without their segments;
   /// the active run's segments are read from the file.
   /// </summary>
   public class Database
   {
      private enum Tables
      {
         Runs
      }

      private enum Fields
      {
         StartTime,
         DataSourceID,
         Run,
         Segments
      }

      // Get-only members (a run's min/max segments, a segment's location) are derived, so they are not stored.
      private static readonly JsonSerializerOptions JsonOptions = new() { IgnoreReadOnlyProperties = true };

      private readonly List<Run> _runs = new();
      private Run? _activeRun;
      private RunExtract? _activeRunExtract;

      /// <summary>
      /// Opens the file, or creates it, and loads its runs without their segments.
      /// </summary>
      public Database(string fileName)
      {
         FileName = fileName;

         using var connection = Open();
         using var create = NewCommand(connection, "CREATE TABLE IF NOT EXISTS {0} (StartTime INTEGER NOT NULL, DataSourceID INTEGER NOT NULL, Run TEXT NOT NULL, Segments TEXT NOT NULL, PRIMARY KEY (StartTime, DataSourceID))");
         using var select = NewCommand(connection, "SELECT DataSourceID, Run FROM {0}");

         create.Command.ExecuteNonQuery();

         using (var reader = select.Command.ExecuteReader())
         {
            while (reader.Read())
            {
               var run = JsonSerializer.Deserialize<Run>(reader.GetString(1), JsonOptions);

               run.DataSourceID = (DataSourceIDs)reader.GetInt32(0);
               _runs.Add(run);
            }
         }

         _runs.Sort((run1, run2) => run1.GetSortOrder(run2));
      }

      public event Action? ActiveRunChanged;

      public event Action? ActiveRunExtractChanged;

      public event Action<IEnumerable<Run>>? RunsAdded;

      public event Action<IEnumerable<Run>>? RunsUpdated;

      /// <summary>
      /// Setting a run reads its segments from the file, lets go of the previous run's segments and clears the extract.
      /// </summary>
      public Run? ActiveRun
      {
         get => _activeRun;
         set
         {
            // Read first, so a failed read leaves the active run as it was.
            RunSegments? segments = value is null || value == _activeRun ? null : ReadSegments(value);

            if (Utility.SetValue(ref _activeRun, value, previous => previous.Segments = null))
            {
               if (value is not null)
                  value.Segments = segments;

               _activeRunExtract = null;
               ActiveRunChanged?.Invoke();
            }
         }
      }

      public RunExtract? ActiveRunExtract
      {
         get => _activeRunExtract;
         set
         {
            if (Utility.SetValue(ref _activeRunExtract, value))
               ActiveRunExtractChanged?.Invoke();
         }
      }

      public RunBase? ActiveRunOrExtract => (RunBase?)_activeRunExtract ?? _activeRun;

      public string FileName { get; }

      public Run FirstRun => _runs.FirstOrDefault();

      public bool HasRuns => _runs.Count > 0;

      public Run LastRun => _runs.LastOrDefault();

      public void EnumRuns(Action<Run> callback) => _runs.Enum(callback);

      /// <summary>
      /// Returning false from callback stops the enumeration.
      /// </summary>
      public void EnumRuns(Func<Run, bool> callback) => _runs.Enum(callback);

      /// <summary>
      /// Writes one TCX file per run of the sources whose start date lies from start to stop, into the folder or
      /// the ZIP file. progress is called after each run; false stops.
      /// </summary>
      public void Export(string fileOrFolder, bool useZipFile, DateTime start, DateTime stop, IEnumerable<DataSourceIDs> sources, Func<bool> progress)
      {
         using var connection = Open();
         using var zip = useZipFile ? new ZipArchive(File.Create(fileOrFolder), ZipArchiveMode.Create) : null;

         _runs.Enum(run =>
         {
            if (!sources.Contains(run.DataSourceID) || run.StartTime.Date < start.Date || run.StartTime.Date > stop.Date)
               return true;

            var name = $"{run.StartTime:yyyy-MM-dd HH-mm-ss} {run.DataSourceID}.tcx";

            // A run built from the stored segments, so the listed run and the active run stay untouched.
            using (var stream = zip?.CreateEntry(name).Open() ?? File.Create(Path.Combine(fileOrFolder, name)))
               ImporterBase.WriteTcx(new Run(run.DataSourceID, run.StartTime, ReadSegments(connection, run), run.CaloriesBurned), stream);

            return progress();
         });
      }

      /// <summary>
      /// The latest start time of the source's runs; <see cref="RunBase.MinStartTime"/> when there is none.
      /// </summary>
      public DateTime GetLastImportedRunTime(DataSourceIDs source) => _runs.LastOrDefault(run => run.DataSourceID == source)?.StartTime ?? RunBase.MinStartTime;

      /// <summary>
      /// Runs body with the method that saves each imported run, all in one transaction. A run already stored is a
      /// duplicate, unless the importer allows updates: then the stored run takes the new data.
      /// </summary>
      public void Import(ImporterBase importer, Action<Action<Run>> body)
      {
         var added = new List<Run>();
         var updated = new List<Run>();

         using var connection = Open();
         using var transaction = connection.BeginTransaction();
         using var save = NewCommand(connection, "INSERT OR REPLACE INTO {0} VALUES ({1})", Fields.StartTime, Fields.DataSourceID, Fields.Run, Fields.Segments);

         void Write(Run run)
         {
            SetKey(save, run);
            save.SetValue(Fields.Run, JsonSerializer.Serialize(run, JsonOptions));
            save.SetValue(Fields.Segments, JsonSerializer.Serialize(run.Segments.Segments, JsonOptions));
            save.Command.ExecuteNonQuery();
         }

         save.Command.Transaction = transaction;

         try
         {
            body(run =>
            {
               var stored = _runs.Find(r => r.GetSortOrder(run) == 0);

               if (stored is null)
               {
                  Write(run);
                  _runs.Add(run);
                  added.Add(run);
                  importer.AddImport(run);
               }
               else if (importer.AllowUpdates)
               {
                  stored.MigrateFrom(run);
                  Write(stored);
                  updated.Add(stored);
                  importer.AddImport(stored);

                  // Only the active run keeps its segments in memory.
                  if (stored != _activeRun)
                     stored.Segments = null;
               }
               else
                  importer.AddDuplicate();
            });
         }
         finally
         {
            // The runs saved before a failure are kept, so an import that stopped can be resumed.
            transaction.Commit();
            _runs.Sort((run1, run2) => run1.GetSortOrder(run2));

            if (added.Count > 0)
               RunsAdded?.Invoke(added);

            if (updated.Count > 0)
               RunsUpdated?.Invoke(updated);
         }
      }

      /// <summary>
      /// Date and time as a user reads them.
      /// </summary>
      public static string ToDateTimeDisplay(DateTime value) => value.ToString("F");

      /// <summary>
      /// Stores the run's name and notes.
      /// </summary>
      public void UpdateRun(Run run)
      {
         using var connection = Open();
         using var update = NewCommand(connection, "UPDATE {0} SET Run = $Run WHERE StartTime = $StartTime AND DataSourceID = $DataSourceID", Fields.Run, Fields.StartTime, Fields.DataSourceID);

         SetKey(update, run);
         update.SetValue(Fields.Run, JsonSerializer.Serialize(run, JsonOptions));
         update.Command.ExecuteNonQuery();
         RunsUpdated?.Invoke(new[] { run });
      }

      private static ParameterizedCommand<Tables, Fields> NewCommand(SqliteConnection connection, string sqlFormat, params Fields[] fields) => new(connection, sqlFormat, Tables.Runs, fields);

      private SqliteConnection Open()
      {
         // Without pooling the file is closed with each connection.
         var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = FileName, Pooling = false }.ToString());

         connection.Open();
         return connection;
      }

      private RunSegments ReadSegments(Run run)
      {
         using var connection = Open();

         return ReadSegments(connection, run);
      }

      private static RunSegments ReadSegments(SqliteConnection connection, Run run)
      {
         using var select = NewCommand(connection, "SELECT Segments FROM {0} WHERE StartTime = $StartTime AND DataSourceID = $DataSourceID", Fields.StartTime, Fields.DataSourceID);

         SetKey(select, run);
         return new(JsonSerializer.Deserialize<List<RunSegment>>((string)select.Command.ExecuteScalar(), JsonOptions));
      }

      /// <summary>
      /// The start time is stored as UTC ticks, so the key does not move with the time zone.
      /// </summary>
      private static void SetKey(ParameterizedCommand<Tables, Fields> command, Run run)
      {
         command.SetValue(Fields.StartTime, run.StartTime.ToUniversalTime().Ticks);
         command.SetValue(Fields.DataSourceID, (int)run.DataSourceID);
      }
   }
}
