/*
 * Holds an ordered sequence of run segments and fills in per-segment and running totals for
 * distance, speed, pace and elapsed time by comparing each segment with the one before it. The
 * lookup methods walk the segments in order and stop early once the answer is known. Locations and
 * their bounding area are computed on first use and cached. Map images are requested from a web
 * map service, drawn with the route, and cached per map type. FreeMemory drops every cache and the
 * segments themselves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Core;
using Core.Drawing;
using Core.Extensions;
using Core.Networking;
using Core.Patterns;
using RunAnalyzer.Extensions;

namespace RunAnalyzer.Models;

public class RunSegments
{
    const string BingApiKey = "YOUR_BING_MAPS_KEY";
    /// <summary>
    /// A gap of this many seconds or more since the previous point marks a segment as paused.
    /// </summary>
    const uint PauseSeconds = 8;

    LatitudeLongitudeArea _areaCache;
    List<LatitudeLongitude> _locations;
    Dictionary<MapImage.MapTypes, MapImage> _mapImages;

    public RunSegments(IEnumerable<RunSegment> segments)
    {
        Segments = segments;

        // Segments is assigned before this check, and fewer than two points cannot form a single
        // distance, so the constructor throws.
        if (segments.Count() < 2) throw new InvalidOperationException("The activity does not have enough segments to be considered valid.");

        RunSegment previous = null;

        Enum(s =>
             {
                 // The first segment keeps the values it was given, and its totals become the base
                 // that later segments add to.
                 if (previous != null)
                 {
                     s.Paused = s.Elapsed.TotalSeconds >= PauseSeconds;
                     // The distance from the previous point is measured in feet and stored in
                     // miles.
                     s.Distance = MathEx.FeetToMiles(previous.Location.FeetBetween(s.Location));
                     s.ElevationChange = s.Elevation - previous.Elevation;

                     s.Pace = TimeSpan.Zero;
                     s.Speed = 0;
                     s.TotalDistance = 0;
                     s.TotalElapsed = previous.TotalElapsed + s.Elapsed;

                     // Example: previous total 1.0 mi, with this segment covering 0.01 mi over 10
                     // s. Since 10 ≥ 8 it is paused, so speed and pace stay 0, but the total still
                     // becomes 1.01. A segment with zero distance simply carries the previous
                     // total forward.
                     if (s.Distance > 0)
                     {
                         if (!s.Paused)
                         {
                             s.Speed = MathEx.DistanceToMilesPerHour(s.Distance, s.Elapsed);
                             s.Pace = s.Speed.CalcPace();
                         }

                         s.TotalDistance = previous.TotalDistance + s.Distance;
                     }
                     else s.TotalDistance = previous.TotalDistance;
                 }

                 previous = s;
             });
    }

    public LatitudeLongitudeArea Area
    {
        get
        {
            // The area is built once from Locations and reset only by FreeMemory.
            _areaCache ??= LatitudeLongitudeArea.Create(Locations);
            return _areaCache;
        }
    }

    public void Enum(Func<RunSegment, bool> callback) => Segments.Enum(callback);
    public void Enum(Action<RunSegment> callback) => Segments.Enum(callback);

    /// <summary>
    /// Returns the first segment whose location equals ll, or null if none does.
    /// </summary>
    public RunSegment FindLocation(LatitudeLongitude ll)
    {
        RunSegment result = null;

        Enum(s =>
             {
                 if (s.Location == ll) result = s;
                 return result == null;
             });

        return result;
    }

    /// <summary>
    /// Stops at the first segment past elapsed, so the result is the last one at or before it. It
    /// is null when even the first segment is past it.
    /// </summary>
    public RunSegment FindNearestElapsedTime(TimeSpan elapsed)
    {
        RunSegment result = null;

        Enum(s =>
             {
                 if (s.TotalElapsed > elapsed) return false;
                 result = s;
                 return true;
             });

        return result;
    }

    /// <summary>
    /// Same approach as FindNearestElapsedTime, but applied to the cumulative distance in miles.
    /// </summary>
    public RunSegment FindNearestTotalDistance(double distance)
    {
        RunSegment result = null;

        Enum(s =>
             {
                 if (s.TotalDistance > distance) return false;
                 result = s;
                 return true;
             });

        return result;
    }

    public void FreeMemory()
    {
        _areaCache = null;
        _locations = null;
        Segments = null;
        // Assigning null through the MapImages setter disposes the cached images.
        MapImages = null;
    }

    public MapImage GetMap(Size size) => GetMap(size, out _);

    /// <summary>
    /// A cached image is returned when its size matches. Otherwise a new one is fetched; on failure
    /// the result is null and exception holds the requestor's error.
    /// </summary>
    public MapImage GetMap(Size size, out Exception exception)
    {
        exception = null;
        var map = GetMapCache(size);

        if (map == null)
        {
            var requestor = new WebRequestor();

            map = requestor.GetBingMapImage(BingApiKey, Area, size, Program.Configuration.MapType, Program.Configuration.MapHttps);

            if (map != null)
            {
                map.InitializeCoordinates(Locations);
                map.DrawRoute();
                // Each point's rectangle is outlined in blue, and the first is filled green and
                // the last red, marking start and finish.
                map.DrawRectangles(Pens.Blue, static (g, r, pen, isFirst, isLast) =>
                                              {
                                                  if (isFirst) g.FillRectangle(Brushes.LimeGreen, r);
                                                  if (isLast) g.FillRectangle(Brushes.Red, r);
                                                  g.DrawRectangle(pen, r);
                                              });
                // The cache holds one image per map type, so a new size replaces, and disposes, the
                // older image of the same type.
                if (MapImages.TryGetValue(Program.Configuration.MapType, out var older)) older.Dispose();
                MapImages[Program.Configuration.MapType] = map;
            }
            else exception = requestor.Exception;
        }

        return map;
    }

    public MapImage GetMapCache(Size size)
    {
        MapImages ??= new Dictionary<MapImage.MapTypes, MapImage>();

        // A cached image of a different size counts as a miss, which makes GetMap fetch a new one.
        if (MapImages.TryGetValue(Program.Configuration.MapType, out var image) && image.Image.Size != size) image = null;
        return image;
    }

    /// <summary>
    /// Stops at the first segment for which callback returns true, and returns that outcome.
    /// </summary>
    bool Has(Func<RunSegment, bool> callback)
    {
        var result = false;

        Enum(s =>
             {
                 result = callback(s);
                 return !result;
             });

        return result;
    }

    public bool HasLaps
    {
        // True if any segment has a lap number greater than 1.
        get { return Has(s => s.Lap > 1); }
    }

    IEnumerable<LatitudeLongitude> Locations
    {
        get
        {
            if (_locations == null)
            {
                _locations = new List<LatitudeLongitude>();
                // Points are collected once, in segment order, and reused by Area and by map
                // drawing.
                Enum(s => _locations.Add(s.Location));
            }

            return _locations;
        }
    }

    Dictionary<MapImage.MapTypes, MapImage> MapImages
    {
        get => _mapImages ??= new Dictionary<MapImage.MapTypes, MapImage>();
        set
        {
            // SetValue is given a callback that disposes every image in the previous dictionary.
            Utility.SetValue(ref _mapImages, value, previous => previous.Values.Enum(mapImage => mapImage.Dispose()));
        }
    }

    /// <summary>
    /// Becomes null after FreeMemory.
    /// </summary>
    public IEnumerable<RunSegment> Segments { get; private set; }
}
