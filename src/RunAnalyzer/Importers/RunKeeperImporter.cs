/*
 * Imports a RunKeeper export ZIP. cardioActivities.csv is read first into a lookup of calories and
 * notes keyed by GPX file name; if that file is missing or unusable an error is added, but import
 * continues. Every .gpx entry is then imported through ImportGpx inside
 * Program.ActiveDatabase.Import, with any matching extra data attached, until the entries run out
 * or Cancelled is set. Entries that cannot be read are recorded in Errors and skipped.
 */
using RunAnalyzer.Data;
using Core.Collections;
using Core.Exceptions;
using Core.Extensions;
using Core.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace RunAnalyzer.Importers
{
   using Models;

   public class RunKeeperImporter : ImporterBase
   {
      public RunKeeperImporter(string zipFileName) : base(zipFileName)
      {
      }

      public override string Name => DataSourceIDs.RunKeeper.ToString();

      protected override void ImportEx()
      {
         Dictionary<string, ExtraRunData> extra = null;

         // The entry or ZIP file name fills the {0} placeholder in the message.
         void AddError(string format, string entryName, Exception ex = null) => Errors.Add(string.Format(format, entryName), ex);
         void AddErrorFromEntry(string format, ZipArchiveEntry entry, Exception ex = null) => AddError(format, entry.Name, ex);

         // Opens an entry, disposes its stream after the callback, and turns any failure into an
         // error that names the entry.
         void ReadEntry(ZipArchiveEntry entry, Action<Stream> callback)
         {
            try
            {
               using (Stream stream = entry.Open())
               {
                  callback(stream);
               }
            }
            catch (Exception ex)
            {
               AddErrorFromEntry("Failed to read ZIP file entry named '{0}'.", entry, ex);
            }
         }

         // A missing entry is ignored without an error; the caller detects a missing CSV because
         // extra stays null.
         void ReadEntryByName(string entryName, Action<Stream> callback)
         {
            ZipArchiveEntry entry = ZipArchive.GetEntry(entryName);

            if (entry != null)
               ReadEntry(entry, callback);
         }

         ReadEntryByName("cardioActivities.csv", stream => extra = ReadCardioActivities(stream));

         if (extra is null)
            AddError("A file containing cardio activity data named 'cardioActivities.csv' was not found in '{0}'.", ZipFileName);

         Program.ActiveDatabase.Import(this, saveMethod => ZipArchive.Entries.Enum(entry =>
         {
            if (entry.FullName.EndsWith(".gpx", StringComparison.OrdinalIgnoreCase))
            {
               ReadEntry(entry, s =>
               {
                  ushort caloriesBurned = 0;
                  string notes = null;

                  if (!(extra is null)) // Read calories burned and notes from 'extra' data
                  {
                     // Keys come from the CSV's GPX File column and are compared ignoring case. A
                     // run with no matching row keeps 0 calories and null notes.
                     if (extra.TryGetValue(Path.GetFileName(entry.Name), out ExtraRunData data))
                     {
                        caloriesBurned = data.CaloriesBurned;
                        notes = data.Notes;
                     }
                  }

                  ImportGpx(DataSourceIDs.RunKeeper, s, saveMethod, caloriesBurned, notes: notes);
               });
            }

            return !Cancelled;
         }));
      }

      /// <summary>
      /// Column indexes are found by header name on the first callback, with a typeIndex of -1
      /// meaning the headers have not been read yet. If any of the four headers is missing, the
      /// callback returns false and no rows are added.
      /// </summary>
      private Dictionary<string, ExtraRunData> ReadCardioActivities(Stream stream)
      {
         int typeIndex = -1, caloriesIndex = -1, notesIndex = -1, gpxIndex = -1, maxIndex = -1;
         var csv = new CsvFileReader();
         var result = new Dictionary<string, ExtraRunData>(StringComparer.OrdinalIgnoreCase);

         csv.Parse(stream, true, csvItems =>
         {
            var keepGoing = true;

            if (typeIndex is -1)
            {
               typeIndex = csv.GetHeaderIndex("Type", StringComparison.OrdinalIgnoreCase);
               caloriesIndex = csv.GetHeaderIndex("Calories Burned", StringComparison.OrdinalIgnoreCase);
               notesIndex = csv.GetHeaderIndex("Notes", StringComparison.OrdinalIgnoreCase);
               gpxIndex = csv.GetHeaderIndex("GPX File", StringComparison.OrdinalIgnoreCase);
               keepGoing = (typeIndex > -1 && caloriesIndex > -1 && notesIndex > -1 && gpxIndex > -1);

               if (keepGoing)
                  maxIndex = Math.Max(Math.Max(Math.Max(typeIndex, caloriesIndex), notesIndex), gpxIndex);
            }

            // Rows too short to hold the highest needed column are skipped, as are activity types
            // that do not qualify. A repeated GPX file name keeps the last row.
            if (keepGoing && csvItems.Length > maxIndex && IsQualifiedActivity(csvItems[typeIndex]))
               result[csvItems[gpxIndex]] = new ExtraRunData(csvItems[caloriesIndex].ToNumber(default(ushort)), csvItems[notesIndex]);

            return keepGoing;
         });

         // An empty result becomes null, so the caller reports the CSV as missing.
         return (result.Count > 0 ? result : null);
      }

      /// <summary>
      /// Notes stays null unless Core.Utility.StringOrNull returns true for the given text.
      /// </summary>
      private class ExtraRunData
      {
         public ExtraRunData(ushort caloriesBurned, string notes)
         {
            CaloriesBurned = caloriesBurned;

            if (Core.Utility.StringOrNull(ref notes))
               Notes = notes;
         }

         public ushort CaloriesBurned { get; }
         public string Notes { get; }
      }
   }
}
