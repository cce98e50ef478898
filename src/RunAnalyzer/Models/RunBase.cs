/*
 * Holds the statistics shared by full runs and extracts, and derives all of them from a segment
 * list. Assigning Segments resets every statistic except StartTime, then walks the segments once.
 * The walk feeds elevation, cadence, heart rate and moving speed into MinMaxAverage accumulators
 * and sums distance, climb, descent and paused time. Afterwards it fills in averages and extremes,
 * shifts elevations so none is below zero, and derives StopTime, Time and Pace from the last
 * segment's TotalElapsed. Start and stop times pass through CheckTime, and ToString and
 * ToToolTipText format the results.
 */
using System;
using System.Text;
using System.Text.Json.Serialization;
using Core;
using Core.Extensions;
using Core.Patterns;
using RunAnalyzer.Data;
using RunAnalyzer.Extensions;

namespace RunAnalyzer.Models;

public class RunBase
{
   /// <summary>
   /// Earliest allowed start or stop time and the default for both, so a freshly constructed
   /// instance still passes CheckTime when its values are copied.
   /// </summary>
   public static readonly DateTime MinStartTime =
      new(2000, 1, 1, 0, 0, 0, DateTimeKind.Local);

   /// <summary>
   /// Each *Segment field refers to the segment where the matching extreme was last recorded; the
   /// Segments setter writes these fields by ref during its walk.
   /// </summary>
   private ushort _cadenceMax;
   private RunSegment _cadenceMaxSegment;
   private ushort _cadenceMin;
   private RunSegment _cadenceMinSegment;
   private double _elevationHighest;
   private RunSegment _elevationHighestSegment;
   private double _elevationLowest;
   private RunSegment _elevationLowestSegment;
   private ushort _heartRateMax;
   private RunSegment _heartRateMaxSegment;
   private ushort _heartRateMin;
   private RunSegment _heartRateMinSegment;
   private RunSegments _segments;
   private double _speedMax;
   private RunSegment _speedMaxSegment;
   private double _speedMin;
   private RunSegment _speedMinSegment;
   private DateTime _startTime = MinStartTime;
   private DateTime _stopTime = MinStartTime;

   // A default constructor is required for deserialization.
   public RunBase()
   {
   }

   /// <summary>
   /// StartTime must be assigned before Segments, because the Segments setter derives StopTime from
   /// StartTime.
   /// </summary>
   protected RunBase(DateTime startTime, RunSegments segments)
   {
      StartTime = startTime;
      Segments = segments;
   }

   [JsonInclude]
   public ushort Cadence
   {
      get;
      private set;
   }

   [JsonInclude]
   public ushort CadenceMax
   {
      get => _cadenceMax;

      private set => _cadenceMax = value;
   }

   public RunSegment CadenceMaxSegment => _cadenceMaxSegment;

   [JsonInclude]
   public ushort CadenceMin
   {
      get => _cadenceMin;

      private set => _cadenceMin = value;
   }

   public RunSegment CadenceMinSegment => _cadenceMinSegment;

   /// <summary>
   /// Throws unless the time is of Local kind and not earlier than MinStartTime; a UTC or
   /// Unspecified time fails even when its value is later.
   /// </summary>
   static private DateTime CheckTime(DateTime time)
   {
      if(time.Kind != DateTimeKind.Local)
      {
         throw new InvalidOperationException("All run timestamps must be in local time.");
      }

      if(time < MinStartTime)
      {
         throw new InvalidOperationException("All run timestamps must be on or after " +
            Database.ToDateTimeDisplay(MinStartTime) + ".");
      }

      return time;
   }

   /// <summary>
   /// Copies every statistic, including the references to extreme segments, which still point into
   /// the source's segments. The Segments setter passes a new RunBase with includeStartTime false
   /// to reset everything to defaults while keeping the start time.
   /// </summary>
   protected void CopyFrom(RunBase from, bool includeStartTime = true)
   {
      Cadence = from.Cadence;
      CadenceMax = from.CadenceMax;
      _cadenceMaxSegment = from.CadenceMaxSegment;
      CadenceMin = from.CadenceMin;
      _cadenceMinSegment = from.CadenceMinSegment;
      Distance = from.Distance;
      Elevation = from.Elevation;
      ElevationClimb = from.ElevationClimb;
      ElevationDescent = from.ElevationDescent;
      ElevationHighest = from.ElevationHighest;
      _elevationHighestSegment = from.ElevationHighestSegment;
      ElevationLowest = from.ElevationLowest;
      _elevationLowestSegment = from.ElevationLowestSegment;
      HeartRate = from.HeartRate;
      HeartRateMax = from.HeartRateMax;
      _heartRateMaxSegment = from.HeartRateMaxSegment;
      HeartRateMin = from.HeartRateMin;
      _heartRateMinSegment = from.HeartRateMinSegment;
      Pace = from.Pace;
      PaceFastest = from.PaceFastest;
      PaceSlowest = from.PaceSlowest;
      PausedTime = from.PausedTime;
      Speed = from.Speed;
      SpeedMax = from.SpeedMax;
      _speedMaxSegment = from.SpeedMaxSegment;
      SpeedMin = from.SpeedMin;
      _speedMinSegment = from.SpeedMinSegment;
      StopTime = from.StopTime;
      Time = from.Time;

      if(includeStartTime)
      {
         StartTime = from.StartTime;
      }
   }

   /// <summary>
   /// Example: a lowest of -12, highest of 40 and average of 5 become 0, 52 and 17, and 12 is
   /// returned. Climb, descent and segment elevations are not touched here; the Segments setter
   /// shifts the segments by the returned offset.
   /// </summary>
   public double CorrectElevations()
   {
      //
      // Shift the Run's elevation statistics so that the lowest elevation
      // is at sea level (0), and return the applied correction.
      //
      var correction = 0.0;

      if(ElevationLowest < 0)
      {
         correction = Math.Abs(ElevationLowest);
         Elevation += correction;
         ElevationLowest += correction;
         ElevationHighest += correction;
      }

      return correction;
   }

   [JsonInclude]
   public double Distance
   {
      get;
      private set;
   }

   [JsonInclude]
   public double Elevation
   {
      get;
      private set;
   }

   [JsonInclude]
   public double ElevationClimb
   {
      get;
      private set;
   }

   [JsonInclude]
   public double ElevationDescent
   {
      get;
      private set;
   }

   [JsonInclude]
   public double ElevationHighest
   {
      get => _elevationHighest;

      private set => _elevationHighest = value;
   }

   public RunSegment ElevationHighestSegment => _elevationHighestSegment;

   [JsonInclude]
   public double ElevationLowest
   {
      get => _elevationLowest;

      private set => _elevationLowest = value;
   }

   public RunSegment ElevationLowestSegment => _elevationLowestSegment;

   [JsonInclude]
   public ushort HeartRate
   {
      get;
      private set;
   }

   [JsonInclude]
   public ushort HeartRateMax
   {
      get => _heartRateMax;

      private set => _heartRateMax = value;
   }

   public RunSegment HeartRateMaxSegment => _heartRateMaxSegment;

   [JsonInclude]
   public ushort HeartRateMin
   {
      get => _heartRateMin;

      private set => _heartRateMin = value;
   }

   public RunSegment HeartRateMinSegment => _heartRateMinSegment;

   /// <summary>
   /// Copies the statistics, then takes over the segment list itself. Writing from's field directly
   /// hands the list over without running the Segments setter on either run, so nothing is
   /// recomputed.
   /// </summary>
   protected void MigrateFrom(Run from)
   {
      CopyFrom(from);

      if(from.Segments is not null)
      {
         _segments = from.Segments;
         from._segments = null;
      }
   }

   [JsonInclude]
   public TimeSpan Pace
   {
      get;
      private set;
   }

   [JsonInclude]
   public TimeSpan PaceFastest
   {
      get;
      private set;
   }

   [JsonInclude]
   public TimeSpan PaceSlowest
   {
      get;
      private set;
   }

   [JsonInclude]
   public TimeSpan PausedTime
   {
      get;
      private set;
   }

   [JsonIgnore]
   public RunSegments Segments
   {
      get => _segments;

      set
      {
         // The work below runs only when Utility.SetValue returns true; its callback receives the
         // replaced list for FreeMemory.
         if(Utility.SetValue(ref _segments, value, previousSegments => previousSegments.FreeMemory()))
         {
            // Assigning null returns here and leaves the previous statistics in place.
            if(_segments is null)
            {
               return;
            }

            //
            // Segments updated. Do processing common to both Import and Computation.
            //
            CopyFrom(new(), false);

            //
            // Determine the lowest and highest elevations, and summate the distance
            // and elevation climb/descent.
            //
            var cadence = new MinMaxAverage();
            // The statistics were just reset to defaults with StartTime kept, so every sum and
            // accumulator below starts from zero.
            var distance = 0.0;
            var elevation = new MinMaxAverage();
            var elevationClimb = 0.0;
            var elevationDescent = 0.0;
            var heartRate = new MinMaxAverage();
            var speed = new MinMaxAverage();
            RunSegment previous = null;

            _segments.Enum(s =>
            {
               // Adds value to mma when it is at least minValueToInclude. Whenever the accumulator
               // reports a new minimum or maximum, it stores the current segment s and the raw
               // value in the fields passed by ref.
               void Process<T>(T minValueToInclude, T value, MinMaxAverage mma,
                  ref RunSegment minSegment, ref RunSegment maxSegment,
                  ref T minValueMember, ref T maxValueMember)
               {
                  var doubleValue = Convert.ToDouble(value);

                  if(doubleValue >= Convert.ToDouble(minValueToInclude))
                  {
                     var disposition = mma.Add(doubleValue);

                     if(disposition.HasFlag(MinMaxCalculator.AddDisposition.NewMinimum))
                     {
                        minSegment = s;
                        minValueMember = value;
                     }

                     if(disposition.HasFlag(MinMaxCalculator.AddDisposition.NewMaximum))
                     {
                        maxSegment = s;
                        maxValueMember = value;
                     }
                  }
               } // Process()

               // Elevations below -1300 are skipped; every other elevation counts, including that
               // of the first segment.
               Process(-1300.0,
                  s.Elevation,
                  elevation,
                  ref _elevationLowestSegment,
                  ref _elevationHighestSegment,
                  ref _elevationLowest,
                  ref _elevationHighest);

               Process((ushort) 1, // Min 1; exclude 0 during coasting.
                  s.Cadence,
                  cadence,
                  ref _cadenceMinSegment,
                  ref _cadenceMaxSegment,
                  ref _cadenceMin,
                  ref _cadenceMax);

               Process((ushort) 1, // Min 1; exclude 0 during coasting.
                  s.HeartRate,
                  heartRate,
                  ref _heartRateMinSegment,
                  ref _heartRateMaxSegment,
                  ref _heartRateMin,
                  ref _heartRateMax);

               // The first segment contributes only elevation, cadence and heart rate. Distance,
               // climb, descent, paused time and speed start from the second segment, which
               // matches the zeroed first copy made for extracts.
               if(previous != null)
               {
                  distance += s.Distance;

                  // Example: elevations 10, 15, 12 give a climb of 5 and a descent of -3.
                  // ElevationDescent stays negative, and ToString prints its absolute value.
                  var elevDifference = s.Elevation - previous.Elevation;

                  if(elevDifference > 0)
                  {
                     elevationClimb += elevDifference;
                  }
                  else if(elevDifference < 0)
                  {
                     elevationDescent += elevDifference;
                  }

                  // Paused segments add their Elapsed to PausedTime and are left out of speed, so
                  // a stop does not count as a zero-speed minimum.
                  if(s.Paused)
                  {
                     PausedTime += s.Elapsed;
                  }
                  else
                  {
                     Process(.001, // If moving, exclude 0.
                        s.Speed,
                        speed,
                        ref _speedMinSegment,
                        ref _speedMaxSegment,
                        ref _speedMin,
                        ref _speedMax);
                  }
               }

               previous = s;
            });

            // Each accumulator is used only if it received a value; otherwise the reset defaults
            // of zero remain. Averages are rounded to whole numbers for the ushort results.
            if(cadence.IsValid)
            {
               Cadence = cadence.Average.RoundToInteger<ushort>(0);
               CadenceMin = cadence.Min.RoundToInteger<ushort>(0);
               CadenceMax = cadence.Max.RoundToInteger<ushort>(0);
            }

            Distance = distance;
            ElevationClimb = elevationClimb;
            ElevationDescent = elevationDescent;

            if(elevation.IsValid)
            {
               Elevation = elevation.Average;
               ElevationHighest = elevation.Max;
               ElevationLowest = elevation.Min;

               double offset = CorrectElevations(); // Must be after ElevationLowest has been set.

               // The same offset is added to every segment's elevation so that segments and
               // statistics agree. The climb and descent sums are unchanged, because only
               // differences went into them.
               if(offset > 0)
               {
                  _segments.Enum(s => s.Elevation += offset);
               }
            }

            if(heartRate.IsValid)
            {
               HeartRate = heartRate.Average.RoundToInteger<ushort>(0);
               HeartRateMin = heartRate.Min.RoundToInteger<ushort>(0);
               HeartRateMax = heartRate.Max.RoundToInteger<ushort>(0);
            }

            if(speed.IsValid)
            {
               // Pace is time per distance, so the fastest pace comes from the highest speed and
               // the slowest from the lowest.
               PaceFastest = speed.Max.CalcPace();
               PaceSlowest = speed.Min.CalcPace();
               Speed = speed.Average;
               SpeedMax = speed.Max;
               SpeedMin = speed.Min;
            }

            // previous is the last segment here, and its TotalElapsed includes paused time, which
            // is subtracted to get moving Time. Example: a TotalElapsed of 40 minutes with 5
            // paused gives a Time of 35 minutes, and StopTime falls 40 minutes after StartTime.
            StopTime = StartTime.Add(previous.TotalElapsed);
            Time = previous.TotalElapsed - PausedTime;
            Pace = Time.CalcPace(Distance);
         }
      }
   }

   [JsonInclude]
   public double Speed
   {
      get;
      private set;
   }

   [JsonInclude]
   public double SpeedMax
   {
      get => _speedMax;

      private set => _speedMax = value;
   }

   public RunSegment SpeedMaxSegment => _speedMaxSegment;

   [JsonInclude]
   public double SpeedMin
   {
      get => _speedMin;

      private set => _speedMin = value;
   }

   public RunSegment SpeedMinSegment => _speedMinSegment;

   [JsonInclude]
   public DateTime StartTime
   {
      get => _startTime;

      // Setting a start or stop time that fails CheckTime throws, and that includes values
      // assigned during JSON deserialization through JsonInclude.
      private set => _startTime = CheckTime(value);
   }

   [JsonInclude]
   public DateTime StopTime
   {
      get => _stopTime;

      private set => _stopTime = CheckTime(value);
   }

   [JsonInclude]
   public TimeSpan Time
   {
      get;
      private set;
   }

   /// <summary>
   /// Builds one paragraph; a Run adds its name, while an extract reads as a run segment. The
   /// cadence and heart rate sentences appear only when their averages are above zero.
   /// </summary>
   public override string ToString()
   {
      var sb = new StringBuilder("This run");

      if(this is Run r)
      {
         sb.Append($", named '{r.FormatName()}',");
      }
      else
      {
         sb.Append(" segment");
      }

      sb.Append($" started on {Database.ToDateTimeDisplay(StartTime)} and ended on " +
         $"{Database.ToDateTimeDisplay(StopTime)}, for a total time of " +
         $"{Time.FormatTime(false)} with an average pace of " +
         $"{Pace.FormatPace(true).ToLower()}, or {Speed.FormatSpeed(true)}.");

      if(PausedTime != TimeSpan.Zero)
      {
         sb.Append($" You paused during your run for a total of {PausedTime.FormatTime().ToLower()}.");
      }

      sb.Append($" Your total distance was {Distance.FormatDistance().ToLower()} with an elevation climb " +
         $"of {ElevationClimb.FormatElevationChange().ToLower()} and descent of " +
         $"{Math.Abs(ElevationDescent).FormatElevationChange().ToLower()}.");

      sb.Append($" Your fastest pace was {PaceFastest.FormatPace().ToLower()}, or " +
         $"{SpeedMax.FormatSpeed()}.");

      sb.Append($" Your slowest pace was {PaceSlowest.FormatPace().ToLower()}, or " +
         $"{SpeedMin.FormatSpeed()}.");

      if(Cadence > 0)
      {
         sb.Append($" Your maximum cadence was {CadenceMax.FormatCadence()}, minimum was " +
            $"{CadenceMin.FormatCadence()}, and average was {Cadence.FormatCadence()}.");
      }

      sb.Append($" The lowest elevation was {ElevationLowest.FormatElevation().ToLower()}, highest was " +
         $"{ElevationHighest.FormatElevation().ToLower()}, and average was " +
         $"{Elevation.FormatElevation().ToLower()}.");

      if(HeartRate > 0)
      {
         sb.Append($" Your minimum heart rate was {HeartRateMin.FormatHeartRate()}, maximum was " +
            $"{HeartRateMax.FormatHeartRate()}, and average was {HeartRate.FormatHeartRate()}.");
      }

      return sb.ToString();
   }

   /// <summary>
   /// Adds each line only when its value is non-zero, so a run without sensor data gets a shorter
   /// tip; entries are separated by Constants.CrLf.
   /// </summary>
   public virtual string ToToolTipText()
   {
      var sb = new StringBuilder("Date: " + Database.ToDateTimeDisplay(StartTime));

      if(Time != TimeSpan.Zero)
      {
         sb.Append($"{Constants.CrLf}Total Time: {Time.FormatTime().ToLower()}");

         if(PausedTime != TimeSpan.Zero)
         {
            sb.Append($" (Paused {PausedTime.FormatTime().ToLower()})");
         }
      }

      if(Distance > 0)
      {
         sb.Append($"{Constants.CrLf}Distance: {Distance.FormatDistance().ToLower()}");
      }

      if(Pace != TimeSpan.Zero)
      {
         sb.Append($"{Constants.CrLf}Average Pace: {Pace.FormatPace().ToLower()}");
      }

      if(Speed > 0)
      {
         sb.Append($"{Constants.CrLf}Average Speed: {Speed.FormatSpeed().ToLower()}");
      }

      if(Elevation > 0)
      {
         sb.Append($"{Constants.CrLf}Average Elevation: {Elevation.FormatElevation().ToLower()}");
      }

      if(Cadence > 0)
      {
         sb.Append($"{Constants.CrLf}Average Cadence: {Cadence.FormatCadence()}");
      }

      if(HeartRate > 0)
      {
         sb.Append($"{Constants.CrLf}Average Heart Rate: {HeartRate.FormatHeartRate()}");
      }

      return sb.ToString();
   }
}
