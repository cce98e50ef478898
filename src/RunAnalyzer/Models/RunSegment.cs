/*
 * One recorded sample of a run: sensor values, position, and the elapsed time and distance since
 * the previous sample, plus running totals. CopyForExtract makes the copies that an extract is
 * built from, and ToToolTipText formats the non-zero values with a chosen item first.
 */
using System;
using System.Text;
using System.Text.Json.Serialization;
using Core;
using Core.Extensions;
using Core.Patterns;
using RunAnalyzer.Extensions;

namespace RunAnalyzer.Models;

public class RunSegment
{
   /// <summary>
   /// Starts at 1 and is not copied by CopyForExtract, so copies keep the default.
   /// </summary>
   public ushort Lap { get; set; } = 1;

   public enum ToolTipFirsts
   {
      Elevation,
      HeartRate,
      Pace
   }

   public RunSegment()
   {
   }

   public ushort Cadence
   {
      get;
      set;
   }

   /// <summary>
   /// When firstSegment is true, the copy gets zero distance and elapsed time, since nothing lies
   /// before it within the extract. OriginalSegment links back to this instance. Lap, the totals,
   /// Speed, Pace and ElevationChange are not copied.
   /// </summary>
   public RunSegment CopyForExtract(bool firstSegment)
   {
      return new()
      {
         Cadence = Cadence,
         Distance = firstSegment ? 0 : Distance,
         Elapsed = firstSegment ? TimeSpan.Zero : Elapsed,
         Elevation = Elevation,
         HeartRate = HeartRate,
         Location = Location,
         OriginalSegment = this,
         Paused = Paused
      };
   }

   [JsonIgnore]
   public double Distance
   {
      get;
      set;
   }

   [JsonIgnore]
   public TimeSpan Elapsed
   {
      get;
      set;
   }

   /// <summary>
   /// Whole-second form of Elapsed, which JSON ignores; reading truncates, so 12.7 seconds reads as
   /// 12.
   /// </summary>
   public uint ElapsedSeconds
   {
      get => (uint) Elapsed.TotalSeconds;
      set => Elapsed = TimeSpan.FromSeconds(value);
   }

   public double Elevation
   {
      get;
      set;
   }

   [JsonIgnore]
   public double ElevationChange
   {
      get;
      set;
   }

   public ushort HeartRate
   {
      get;
      set;
   }

   /// <summary>
   /// Each setter rebuilds Location and keeps the other coordinate, which reads as 0.0 while
   /// Location is null, so setting both fills in the full position.
   /// </summary>
   public double Latitude
   {
      get => Location?.Latitude.Value ?? 0.0;
      set => Location = new(value, Longitude);
   }

   public double Longitude
   {
      get => Location?.Longitude.Value ?? 0.0;
      set => Location = new(Latitude, value);
   }

   public LatitudeLongitude Location
   {
      get;
      private set;
   }

   public RunSegment OriginalSegment
   {
      get;
      private set;
   }

   [JsonIgnore]
   public TimeSpan Pace
   {
      get;
      set;
   }

   [JsonIgnore]
   public bool Paused
   {
      get;
      set;
   }

   [JsonIgnore]
   public double Speed
   {
      get;
      set;
   }

   /// <summary>
   /// The item chosen by first is added, then nulled so it is not repeated; any value other than
   /// Elevation or Pace selects heart rate. Entries with zero values are left out, and Add ends the
   /// text with a single line break before appending each entry.
   /// </summary>
   public string ToToolTipText(ToolTipFirsts first = ToolTipFirsts.Pace)
   {
      var result = new StringBuilder();

      void Add(string value)
      {
         if(value is not null)
         {
            result.EndWithSingleCrLf();
            result.Append(value);
         }
      }

      var elevation = Elevation > 0 ? "Elevation: " + Elevation.FormatElevation() : null;
      var pace = Pace != TimeSpan.Zero ? "Pace: " + Pace.FormatPace() : null;
      var heartRate = HeartRate > 0 ? "Heart Rate: " + HeartRate.FormatHeartRate() : null;

      switch(first)
      {
         case ToolTipFirsts.Elevation:
         {
            Add(elevation);
            elevation = null;
            break;
         }

         case ToolTipFirsts.Pace:
         {
            Add(pace);
            pace = null;
            break;
         }

         default:
         {
            Add(heartRate);
            heartRate = null;
            break;
         }
      }

      Add(elevation);
      Add(pace);
      Add(heartRate);

      if(TotalDistance > 0)
      {
         Add("Distance: " + TotalDistance.FormatDistance());
      }

      if(TotalElapsed != TimeSpan.Zero)
      {
         Add("Time: " + TotalElapsed.FormatTime());
      }

      if(Speed > 0)
      {
         Add("Speed: " + Speed.FormatSpeed());
      }

      if(Cadence > 0)
      {
         Add("Cadence: " + Cadence.FormatCadence());
      }

      return result.ToString();
   }

   [JsonIgnore]
   public double TotalDistance
   {
      get;
      set;
   }

   [JsonIgnore]
   public TimeSpan TotalElapsed
   {
      get;
      set;
   }
}
