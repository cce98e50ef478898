/*
 * Extends the shared run statistics with the import source, calories, a name and notes, and adds
 * operations on whole runs. Extract copies a contiguous span of segments into a RunExtract, whose
 * base constructor recomputes the statistics for just that span. MigrateFrom moves another run's
 * statistics and segment list into this one, and GetSortOrder orders runs by start time, then by
 * source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;
using Core;
using Core.Extensions;
using RunAnalyzer.Data;
using RunAnalyzer.Extensions;

namespace RunAnalyzer.Models;

public class Run
   : RunBase
{
   /// <summary>
   /// Backing field for DataSourceID; in debug builds the getter asserts that it holds something
   /// other than Unknown.
   /// </summary>
   private DataSourceIDs _dataSourceID;

   // A default constructor is required for deserialization.
   public Run()
   {
   }

   public Run(DataSourceIDs dataSourceID, DateTime startTime, RunSegments segments,
      ushort caloriesBurned = 0)
      : base(startTime, segments)
   {
      DataSourceID = dataSourceID;
      CaloriesBurned = caloriesBurned;
   }

   [JsonInclude]
   public ushort CaloriesBurned
   {
      get;
      private set;
   }

   [JsonIgnore]
   public DataSourceIDs DataSourceID
   {
      get
      {
         Debug.Assert(_dataSourceID != DataSourceIDs.Unknown);
         return _dataSourceID;
      }

      set => _dataSourceID = value;
   }

   /// <summary>
   /// Walks the segments once. Copying starts at the segment that is reference-equal to first, and
   /// the callback returns false once last has been copied. The first copy has its distance and
   /// elapsed time zeroed. The extract's start time, StartTime plus first.TotalElapsed, is
   /// therefore where its own totals begin.
   /// </summary>
   public RunExtract Extract(RunSegment first, RunSegment last)
   {
      //
      // Extract all segments between and including the passed first and last.
      //
      RunSegment previous = null;
      List<RunSegment> extractSegments = null;
      DateTime extractStartTime = DateTime.MinValue;

      Segments.Enum(s =>
      {
         var result = true;

         if(object.ReferenceEquals(s, first))
         {
            extractStartTime = StartTime.Add(s.TotalElapsed);
            extractSegments = new();
         }
         if(object.ReferenceEquals(s, last))
         {
            result = false;
         }

         if(extractSegments != null)
         {
            previous = s.CopyForExtract(previous is null);
            extractSegments.Add(previous);
         }

         return result;
      });

      return new(extractStartTime, new RunSegments(extractSegments));
   }

   /// <summary>
   /// Returns a negative, zero or positive value as CompareTo does, and breaks start-time ties by
   /// data source.
   /// </summary>
   public int GetSortOrder(Run run2)
   {
      var value = StartTime.CompareTo(run2.StartTime);

      if(value == 0)
      {
         value = DataSourceID.CompareTo(run2.DataSourceID);
      }

      return value;
   }

   /// <summary>
   /// Migrates from another run.
   /// </summary>
   /// <param name="from">Run to migrate from.</param>
   public void MigrateFrom(Run from)
   {
      base.MigrateFrom(from); // Base code copies base class properties.

      CaloriesBurned = from.CaloriesBurned;
      DataSourceID = from.DataSourceID;
      Name = from.Name;
      Notes = from.Notes;
   }

   public string Name
   {
      get;
      set;
   }

   public string Notes
   {
      get;
      set;
   }

   /// <summary>
   /// Extends the base paragraph; calories appear only when above zero, and notes whenever they are
   /// not null.
   /// </summary>
   public override string ToString()
   {
      var sb = new StringBuilder(base.ToString());

      if(CaloriesBurned > 0)
      {
         sb.Append($" You burned a total of {CaloriesBurned} calories.");
      }

      if(Notes != null)
      {
         sb.Append($" Notes: {Notes}");
      }

      sb.Append($" This run was imported from {DataSourceID}.");
      return sb.ToString();
   }

   public override string ToToolTipText()
   {
      return $"Name: {this.FormatName()}{Constants.CrLf}{base.ToToolTipText()}{Constants.CrLf}" +
         $"Imported From: {DataSourceID}";
   }
}
