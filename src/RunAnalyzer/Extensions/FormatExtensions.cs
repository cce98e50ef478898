using System;
using System.Collections.Generic;
using Core;
using RunAnalyzer.Models;

namespace RunAnalyzer.Extensions;

/// <summary>
/// Run figures are stored in miles, feet, miles per hour and time per mile. These show them in the unit system
/// the configuration chooses: kilometres, metres, km/h and time per kilometre when metric.
/// </summary>
public static class FormatExtensions
{
   private static bool Metric => Program.Configuration.MetricSystem;

   /// <summary>
   /// Time per mile at a speed in miles per hour; zero when not moving.
   /// </summary>
   public static TimeSpan CalcPace(this double speed) => speed > 0 ? TimeSpan.FromHours(1 / speed) : TimeSpan.Zero;

   /// <summary>
   /// Time per mile of a time over a distance in miles.
   /// </summary>
   public static TimeSpan CalcPace(this TimeSpan time, double distance) => MathEx.DistanceToMilesPerHour(distance, time).CalcPace();

   public static double ConvertDistance(this double miles) => Metric ? MathEx.MilesToKilometers(miles) : miles;

   public static double ConvertElevation(this double feet) => Metric ? MathEx.FeetToMeters(feet) : feet;

   /// <summary>
   /// Time per kilometre, when metric, is the time per mile times the miles in a kilometre.
   /// </summary>
   public static TimeSpan ConvertPace(this TimeSpan pace) => Metric ? TimeSpan.FromTicks((long) MathEx.KilometersToMiles(pace.Ticks)) : pace;

   public static string FormatCadence(this ushort spm) => $"{spm} spm";

   public static string FormatDistance(this double miles) => $"{miles.ConvertDistance():N2} {(Metric ? "km" : "miles")}";

   public static string FormatElevation(this double feet) => $"{feet.ConvertElevation():N0} {(Metric ? "m" : "ft")}";

   /// <summary>
   /// A change of elevation without its sign: descent builds up as a negative total.
   /// </summary>
   public static string FormatElevationChange(this double feet) => Math.Abs(feet).FormatElevation();

   public static string FormatHeartRate(this ushort bpm) => $"{bpm} bpm";

   /// <summary>
   /// The run's name, or one after the time of day it started, for example "Morning Run".
   /// </summary>
   public static string FormatName(this Run run) => run.Name ?? run.StartTime.Hour switch
   {
      < 5 => "Night Run",
      < 12 => "Morning Run",
      < 17 => "Afternoon Run",
      < 21 => "Evening Run",
      _ => "Night Run"
   };

   /// <summary>
   /// For example "8:30 /mi", or with the units of time named "8m 30s /mi" (short enough for the summary's labels).
   /// </summary>
   public static string FormatPace(this TimeSpan pace, bool expandRelevantUnitsOfTime = false)
   {
      pace = Round(pace.ConvertPace());

      var units = new List<string>();

      void Add(int value, string unit)
      {
         if(value > 0)
         {
            units.Add($"{value}{unit}");
         }
      }

      if(expandRelevantUnitsOfTime)
      {
         Add((int) pace.TotalHours, "h");
         Add(pace.Minutes, "m");
         Add(pace.Seconds, "s");
      }

      var time = units.Count > 0 ? string.Join(" ", units) : pace.FormatTime(pace.TotalHours >= 1);

      return $"{time} /{(Metric ? "km" : "mi")}";
   }

   /// <summary>
   /// For example "7.06 mph", or with the units written out "7.06 miles per hour".
   /// </summary>
   public static string FormatSpeed(this double mph, bool expandUnits = false)
   {
      var speed = Metric ? MathEx.MilesPerHourToKilometersPerHour(mph) : mph;
      var units = Metric ? (expandUnits ? "kilometers per hour" : "km/h") : (expandUnits ? "miles per hour" : "mph");

      return $"{speed:N2} {units}";
   }

   /// <summary>
   /// For example "1:05:30", or without hours "65:30".
   /// </summary>
   public static string FormatTime(this TimeSpan time, bool includeHours = true)
   {
      time = Round(time);

      return includeHours ? $"{(int) time.TotalHours}:{time.Minutes:00}:{time.Seconds:00}" : $"{(int) time.TotalMinutes}:{time.Seconds:00}";
   }

   private static TimeSpan Round(TimeSpan time) => TimeSpan.FromSeconds(Math.Round(time.TotalSeconds));
}
