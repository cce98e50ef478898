/*
 * Common base for activity importers. A derived class picks its source through one of four
 * constructors and implements ImportEx, while Import resets Errors and the counters, runs ImportEx
 * and turns any exception that escapes into one error. ReadGpx and ReadTcx parse GPX and TCX
 * streams into a Run and share the Read* checks for activity name, date range, timestamp order and
 * point count, each of which throws AppException through ReadExcept. ImportGpx and ImportTcx wrap
 * those readers, hand the Run to a save delegate from the caller and record failures for each file
 * in Errors without stopping. WriteTcx goes the other way, filling a TCX template resource from a
 * Run.
 */
using RunAnalyzer.Data;
using RunAnalyzer.Properties;
using Core;
using Core.Collections;
using Core.Exceptions;
using Core.Extensions;
using Core.Networking;
using Core.Patterns;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml;

namespace RunAnalyzer.Importers
{
   using Models;

   public abstract class ImporterBase : DisposableObject
   {
      /// <summary>
      /// Each constructor sets only the source it is given, and the other source properties
      /// (Authorizer, ZipArchive, FileNames, Database) stay null. A derived ImportEx must therefore
      /// use the source that matches its constructor.
      /// </summary>
      protected ImporterBase(OAuthAuthorizer authorizer) => Authorizer = authorizer;

      protected ImporterBase(string zipFileName)
      {
         // Opens the archive for reading at once, so a missing or unreadable file throws here
         // rather than in Import; OnDisposing releases it.
         ZipArchive = ZipFile.OpenRead(zipFileName);
         ZipFileName = zipFileName;
      }

      protected ImporterBase(IEnumerable<string> fileNames) => FileNames = fileNames;

      protected ImporterBase(Database runDB) => Database = runDB;

      public abstract string Name { get; }

      /// <summary>
      /// Both counters go back to zero at the start of each Import call.
      /// </summary>
      public void AddDuplicate() => DuplicateCount++;

      public void AddImport(Run run)
      {
         ImportCount++;
         // Subscribers are notified after the count has gone up; with no subscribers the
         // null-conditional call does nothing.
         Imported?.Invoke(run);
      }

      public bool AllowUpdates { get; set; }

      public OAuthAuthorizer Authorizer { get; }

      public bool Cancelled { get; set; }

      public Database Database { get; }

      public uint DuplicateCount { get; private set; }

      public IEnumerable<string> FileNames { get; }

      /// <summary>
      /// Inclusive range used by IsInRange, defaulting to the date of Run.MinStartTime through
      /// today's date.
      /// </summary>
      public ValueTuple<DateTime, DateTime> DateRange { get; set; } = new ValueTuple<DateTime, DateTime>(Run.MinStartTime.Date, DateTime.Now.Date);

      public Errors Errors { get; } = new Errors();

      /// <summary>
      /// Derived importers can switch these checks off; when false, ReadCheckActivity and
      /// ReadCheckDate accept any value.
      /// </summary>
      protected bool ValidateActivity { get; set; } = true;

      protected bool ValidateDate { get; set; } = true;

      /// <summary>
      /// Returns false only when ImportEx itself throws. Failures that ImportGpx or ImportTcx catch
      /// for single files go into Errors but leave the result true, so callers should also inspect
      /// Errors.
      /// </summary>
      public bool Import()
      {
         bool result = true;

         Errors.Clear();

         DuplicateCount = ImportCount = 0;

         try
         {
            ImportEx();
         }
         catch (Exception ex)
         {
            Errors.Add("Failed to import at least some activity data.", ex);
            result = false;
         }

         return result;
      }

      protected abstract void ImportEx();

      public uint ImportCount { get; private set; }

      public event Action<Run> Imported;

      public bool IncludeNonRunningActivities { get; set; }

      /// <summary>
      /// Any exception from parsing, validation or saving is recorded in Errors and swallowed, so a
      /// batch of files keeps going after a bad one.
      /// </summary>
      protected void ImportGpx(DataSourceIDs dataSourceID, Stream stream, Action<Run> saveMethod, ushort caloriesBurned = 0, string name = null, string notes = null)
      {
         try
         {
            Run run = ReadGpx(dataSourceID, stream, caloriesBurned, name, notes);

            saveMethod(run);

            // Disassociate segments from run so they can be deleted later
            run.Segments = null;
         }
         catch (Exception ex)
         {
            Errors.Add(ex);
         }
      }

      /// <summary>
      /// Follows the same pattern as ImportGpx, but the calories come from the file's laps instead
      /// of from the caller.
      /// </summary>
      protected void ImportTcx(DataSourceIDs dataSourceID, Stream stream, Action<Run> saveMethod)
      {
         try
         {
            Run run = ReadTcx(dataSourceID, stream);

            saveMethod(run);

            // Disassociate segments from run so they can be deleted later
            run.Segments = null;
         }
         catch (Exception ex)
         {
            Errors.Add(ex);
         }
      }

      /// <summary>
      /// Compares dates only and ignores the time of day. With a range of 2020-05-01 to 2020-05-03,
      /// a run at 2020-05-03 23:59 is in range and one at 2020-05-04 00:00 is not.
      /// </summary>
      public bool IsInRange(DateTime value)
      {
         value = value.Date;

         return value >= DateRange.Item1.Date && value <= DateRange.Item2.Date;
      }

      /// <summary>
      /// Matches when the text contains Run in any case, for example Running or Trail Run, or when
      /// non-running activities are allowed. A null value makes the lifted comparison false, so
      /// null is rejected unless IncludeNonRunningActivities is set.
      /// </summary>
      public bool IsQualifiedActivity(string value) => IncludeNonRunningActivities || (value?.IndexOf(nameof(Run), StringComparison.OrdinalIgnoreCase) >= 0);

      protected override void OnDisposing()
      {
         Authorizer?.Dispose();
         ZipArchive?.Dispose();
      }

      private void ReadCheckActivity(string activity)
      {
         // Normalizes the name through Utility.StringOrNull first, and the message shows
         // Constants.NA when the result is null.
         Utility.StringOrNull(ref activity);

         if (ValidateActivity && !IsQualifiedActivity(activity))
            ReadExcept($"the activity named '{activity ?? Constants.NA}' is not supported");
      }

      private void ReadCheckDate(DateTime runStartTime)
      {
         if (ValidateDate && !IsInRange(runStartTime))
            ReadExcept($"the activity time of {Database.ToDateTimeDisplay(runStartTime)} is not within the specified range of start and stop dates");
      }

      /// <summary>
      /// Throws when fewer than two segments were collected, naming the run's start time in the
      /// message.
      /// </summary>
      private static void ReadCheckSegments(DateTime runStartTime, List<RunSegment> segments)
      {
         if (segments.Count < 2) // Must have at least 2 points to be considered valid
            ReadExcept("it does not have enough data to be considered valid", runStartTime);
      }

      /// <summary>
      /// Throws when the current timestamp is earlier than the previous one; otherwise returns
      /// whether it is strictly later. Example: for times 10:00:00, 10:00:00 and 10:00:05 it
      /// returns false for the repeated point and true for the third, whose segment then spans 5
      /// seconds.
      /// </summary>
      private static bool ReadCheckTime(DateTime runStartTime, DateTime currentTime, DateTime previousTime)
      {
         if (currentTime < previousTime)
            ReadExcept("it has timestamps out of sequence", runStartTime);

         return (currentTime > previousTime); // We want to skip timepoints that match the previously read one
      }

      /// <summary>
      /// Always throws AppException. The run's date goes into the message only when a start time is
      /// given and is not before Run.MinStartTime, for example "The run on &lt;date&gt; could not
      /// be imported because it has timestamps out of sequence."; otherwise the message starts with
      /// "A run".
      /// </summary>
      private static void ReadExcept(string suffix, DateTime? runStartTime = null)
      {
         string activity;

         if (runStartTime != null && runStartTime >= Run.MinStartTime)
            activity = "The run on " + Database.ToDateTimeDisplay(runStartTime.Value);
         else
            activity = "A run";

         throw new AppException(activity + " could not be imported because " + suffix + ".");
      }

      /// <summary>
      /// Looks up a child by name, ignoring case. A missing required child throws through
      /// ReadExcept, while a missing optional child returns null for the caller to test.
      /// </summary>
      private static XmlElement ReadGetChild(DateTime runStartTime, XmlElement parent, string childName, bool required = true)
      {
         XmlElement child = parent.FindChildElement(childName, StringComparison.OrdinalIgnoreCase);

         if (child == null && required)
            ReadExcept("the XML input data does not contain a required element named '" + childName + "'", runStartTime);

         return child;
      }

      /// <summary>
      /// Builds a Run from the trk element. Its name is checked as the activity, its time becomes
      /// the start time, and each trkseg is numbered as a lap starting at 1.
      /// </summary>
      private Run ReadGpx(DataSourceIDs dataSourceID, Stream stream, ushort caloriesBurned, string name, string notes)
      {
         Run result = null;
         var startTime = DateTime.MinValue; // Used for error messages

         XmlElement GetChild(XmlElement parent, string childName, bool required = true) => ReadGetChild(startTime, parent, childName, required);

         ReadXml(stream, root =>
         {
            XmlElement child = GetChild(root, "trk");

            ReadCheckActivity(GetChild(child, "name").InnerText);

            DateTime runStartTime = GetChild(child, "time").InnerText.ToDateTime(true, true);

            ReadCheckDate(runStartTime);

            var segments = new List<RunSegment>();
            // Each point is timed against the previous kept point, starting from the track's own
            // time, so the first point's Elapsed is its offset from that time.
            var previousTime = runStartTime;
            ushort lapNumber = 0;

            child.GetElementsByTagName("trkseg").Enum(trkseg =>
            {
               if (trkseg is XmlElement trkSegment)
               {
                  lapNumber++;

                  trkSegment.GetElementsByTagName("trkpt").Enum(point =>
                  {
                     var element = (XmlElement)point;
                     DateTime currentTime = GetChild(element, "time").InnerText.ToDateTime(true, true);

                     ReadCheckTime(runStartTime, currentTime, previousTime); // This will throw an error if trackpoints have timestamps that are out of sequence

                     if (ReadCheckTime(runStartTime, currentTime, previousTime))
                     {
                        // Heart rate is optional, and a point without it stores 0.
                        XmlElement heartRateElem = GetChild(element, "gpxtpx:hr", false);

                        // Missing ele, lat or lon values use the default(double) fallback passed
                        // to the helpers, and elevation is converted from meters to feet.
                        segments.Add(new RunSegment
                        {
                           Elapsed = (currentTime - previousTime),
                           Elevation = element.ChildNodeToNumber("ele", StringComparison.OrdinalIgnoreCase, default(double)).MetersToFeet(),
                           HeartRate = heartRateElem is null ? (ushort)0 : heartRateElem.InnerText.ToNumber(default(ushort)),
                           Lap = lapNumber,
                           Latitude = element.AttributeToNumber("lat", default(double)),
                           Longitude = element.AttributeToNumber("lon", default(double))
                        });

                        // Only kept points move previousTime forward, so a skipped duplicate does
                        // not change the next point's Elapsed.
                        previousTime = currentTime;
                     }
                  });
               }
            });

            ReadCheckSegments(runStartTime, segments);

            // This reader takes calories, name and notes from the caller rather than from the
            // file.
            result = new Run(dataSourceID, runStartTime, new RunSegments(segments), caloriesBurned)
            {
               Name = name,
               Notes = notes
            };
         });

         return result;
      }

      /// <summary>
      /// Builds a Run from the Activity element, checking its Sport attribute as the activity name.
      /// Lap elements are read in order, numbering laps from 1 and adding their Calories to the run
      /// total.
      /// </summary>
      private Run ReadTcx(DataSourceIDs dataSourceID, Stream stream)
      {
         Run result = null;
         var startTime = DateTime.MinValue; // Used for error messages

         // The local function captures startTime by reference, so once the first trackpoint with a
         // position sets it, later errors about missing elements name that run's date.
         XmlElement GetChild(XmlElement parent, string childName, bool required = true) => ReadGetChild(startTime, parent, childName, required);

         ReadXml(stream, root =>
         {
            XmlElement child = GetChild(root, "Activity");

            ReadCheckActivity(child.GetAttribute("Sport"));

            ushort caloriesBurned = 0;
            var segments = new List<RunSegment>();
            var previousTime = DateTime.MinValue;
            ushort lapNumber = 0;

            child.GetElementsByTagName("Lap").Enum(lap =>
            {
               var lapElem = (XmlElement)lap;
               XmlElement trackElem;

               lapNumber++;

               caloriesBurned += lapElem.ChildNodeToNumber("Calories", StringComparison.OrdinalIgnoreCase, default(ushort));

               // A lap without a Track still adds its calories but gives no points.
               trackElem = GetChild(lapElem, "Track", false);

               if (trackElem == null)
                  return;

               trackElem.GetElementsByTagName("Trackpoint").Enum(point =>
               {
                  var trackpointElem = (XmlElement)point;
                  XmlElement posElem = GetChild(trackpointElem, "Position", false);

                  // Trackpoints without a Position are skipped entirely and do not move
                  // previousTime forward.
                  if (posElem == null)
                     return;

                  DateTime currentTime = GetChild(trackpointElem, "Time").InnerText.ToDateTime(true, true);

                  // The first trackpoint with a position sets both startTime and previousTime, so
                  // ReadCheckTime returns false for it. That point serves only as the origin and
                  // is not stored as a segment.
                  if (startTime == DateTime.MinValue)
                  {
                     startTime = previousTime = currentTime;

                     ReadCheckDate(startTime); // Now that we've determined start time, we can check it against start/stop dates
                  }

                  if (ReadCheckTime(startTime, currentTime, previousTime))
                  {
                     ushort heartRate = 0;
                     ushort cadence = 0;
                     XmlElement heartRateElem = GetChild(trackpointElem, "HeartRateBpm", false);

                     if (heartRateElem != null)
                        heartRate = heartRateElem.ChildNodeToNumber("Value", StringComparison.OrdinalIgnoreCase, default(ushort));

                     XmlElement extElem = GetChild(trackpointElem, "Extensions", false);

                     if (extElem != null)
                     {
                        XmlElement subExtElem = GetChild(extElem, "ns3:TPX", false);

                        if (subExtElem != null)
                        {
                           // Example: a ns3:RunCadence of 85 is stored as 170.
                           cadence = subExtElem.ChildNodeToNumber("ns3:RunCadence", StringComparison.OrdinalIgnoreCase, default(ushort));
                           cadence *= 2; // Strides are actually steps, which are half the distance; RunAnalyzer cadence is expressed in steps
                        }
                     }

                     segments.Add(new RunSegment
                     {
                        Cadence = cadence,
                        Elapsed = (currentTime - previousTime),
                        Elevation = trackpointElem.ChildNodeToNumber("AltitudeMeters", StringComparison.OrdinalIgnoreCase, default(double)).MetersToFeet(),
                        HeartRate = heartRate,
                        Lap = lapNumber,
                        Latitude = GetChild(posElem, "LatitudeDegrees").InnerText.ToNumber(default(double)),
                        Longitude = GetChild(posElem, "LongitudeDegrees").InnerText.ToNumber(default(double)),
                     });
                  }

                  // previousTime also moves forward for skipped equal timestamps, which leaves the
                  // next Elapsed unchanged.
                  previousTime = currentTime;
               });
            });

            ReadCheckSegments(startTime, segments);

            result = new Run(dataSourceID, startTime, new RunSegments(segments), caloriesBurned);
         });

         return result;
      }

      /// <summary>
      /// Loads the whole stream into memory and hands the root element to the callback. Malformed
      /// XML throws, and ImportGpx and ImportTcx then record the exception in Errors.
      /// </summary>
      private static void ReadXml(Stream stream, Action<XmlElement> callback)
      {
         var doc = new XmlDocument();

         doc.Load(stream);

         callback(doc.DocumentElement);
      }

      /// <summary>
      /// Writes the run as a single TCX lap holding every segment, converting miles, feet and miles
      /// per hour to meters and meters per second. The template in Resources.TcxExportFormat must
      /// contain every element indexed below, or a NullReferenceException results.
      /// </summary>
      public static void WriteTcx(Run run, Stream stream)
      {
         // Heart-rate and cadence elements are written only when the run's averages are above
         // zero.
         bool hasCadence = (run.Cadence > 0), hasHeartRate = (run.HeartRate > 0); var doc = new XmlDocument();

         doc.LoadXml(Resources.TcxExportFormat);

         // ns3 elements are created in the template's own ns3 namespace URI, so they serialize
         // with the prefix the template declares.
         string ns3Uri = doc.DocumentElement.Attributes["xmlns:ns3"].InnerText;
         XmlElement activityElem = doc.DocumentElement["Activities"]["Activity"];

         activityElem["Id"].InnerText = FormatXmlTimestamp(run.StartTime);

         XmlElement creatorElem = activityElem["Creator"];

         creatorElem["Name"].InnerText = AppInfo.Title;
         creatorElem["Version"]["VersionMajor"].InnerText = AppInfo.Version.ToString();

         XmlElement lapElem = activityElem["Lap"];

         lapElem.AddChildElement("TotalTimeSeconds", run.Time.TotalSeconds.ToStringEx(3));
         lapElem.AddChildElement("DistanceMeters", run.Distance.MilesToMeters().ToStringEx(16));
         lapElem.AddChildElement("MaximumSpeed", run.SpeedMax.MilesPerHourToMetersPerSecond().ToStringEx(16));
         lapElem.AddChildElement("Calories", run.CaloriesBurned.ToString());

         if (hasHeartRate)
         {
            lapElem.AddChildElement("AverageHeartRateBpm").AddChildElement("Value", run.HeartRate.ToString());
            lapElem.AddChildElement("MaximumHeartRateBpm").AddChildElement("Value", run.HeartRateMax.ToString());
         }

         lapElem.AddChildElement("Intensity", "Active");
         lapElem.AddChildElement("TriggerMethod", "Manual");

         XmlElement track = lapElem.AddChildElement("Track");

         run.Segments.Enum(s =>
         {
            XmlElement trackpointElem = track.AddChildElement("Trackpoint");

            // Each trackpoint's time is rebuilt from the run's start plus the segment's running
            // total of elapsed time.
            trackpointElem.AddChildElement("Time", FormatXmlTimestamp(run.StartTime + s.TotalElapsed));

            XmlElement posElem = trackpointElem.AddChildElement("Position");

            posElem.AddChildElement("LatitudeDegrees", s.Latitude.ToStringEx(14));
            posElem.AddChildElement("LongitudeDegrees", s.Longitude.ToStringEx(14));
            trackpointElem.AddChildElement("AltitudeMeters", s.Elevation.FeetToMeters().ToStringEx(15));
            trackpointElem.AddChildElement("DistanceMeters", s.TotalDistance.MilesToMeters().ToStringEx(16));

            if (hasHeartRate)
               trackpointElem.AddChildElement("HeartRateBpm").AddChildElement("Value", s.HeartRate.ToString());

            XmlElement subTrackpointElem = trackpointElem.AddChildElement("Extensions").AddChildElement("ns3:TPX", null, ns3Uri);

            subTrackpointElem.AddChildElement("ns3:Speed", s.Speed.MilesPerHourToMetersPerSecond().ToStringEx(15), ns3Uri);

            if (hasCadence)
               subTrackpointElem.AddChildElement("ns3:RunCadence", (s.Cadence / 2).ToString(), ns3Uri); // TCX counts strides, half the steps
         });

         XmlElement lapChildElem = lapElem.AddChildElement("Extensions").AddChildElement("ns3:LX", null, ns3Uri);

         lapChildElem.AddChildElement("ns3:AvgSpeed", run.Speed.MilesPerHourToMetersPerSecond().ToStringEx(15), ns3Uri);

         // Integer division truncates: an average cadence of 171 steps is written as 85 strides.
         if (hasCadence)
         {
            lapChildElem.AddChildElement("ns3:AvgRunCadence", (run.Cadence / 2).ToString(), ns3Uri);
            lapChildElem.AddChildElement("ns3:MaxRunCadence", (run.CadenceMax / 2).ToString(), ns3Uri);
         }

         XmlElement authorElem = doc.DocumentElement["Author"];

         authorElem["Name"].InnerText = AppInfo.Title;
         authorElem["Build"]["Version"]["VersionMajor"].InnerText = AppInfo.Version.ToString();

         doc.Save(stream);
      }

      protected ZipArchive ZipArchive { get; }

      protected string ZipFileName { get; }

      /// <summary>
      /// Emits UTC to the millisecond. ToUniversalTime treats a DateTime whose kind is unspecified
      /// as local time.
      /// </summary>
      internal static string FormatXmlTimestamp(DateTime dt)
      {
         // Convert dates to UTC, example:  2014-03-26T17:12:03.005Z
         dt = dt.ToUniversalTime();

         return $"{dt.Year:0000}-{dt.Month:00}-{dt.Day:00}T{dt.Hour:00}:{dt.Minute:00}:{dt.Second:00}.{dt.Millisecond:000}Z";
      }
   }
}
