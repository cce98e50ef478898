/*
 * Holds the user's settings: map type, run segment highlighting, chart style, units, import
 * options, database file, last tab and window placement. ChartMarker, ChartType and MetricSystem
 * raise their change events only when the stored value actually changes. ChartMarker and ChartType
 * also accept only values listed in ChartMarkers or ChartTypes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Core.Drawing;

namespace RunAnalyzer
{
   public class Configuration
   {
      public enum RunSegmentHighlights
      {
         None,
         Distance,
         Lap,
         Time
      }

      public MapImage.MapTypes MapType { get; set; } = MapImage.MapTypes.Road;
      public RunSegmentHighlights RunSegmentHighlight { get; set; } = RunSegmentHighlights.Time;
      public Color RunSegmentHighlightColor { get; set; } = Color.FromArgb(255, 255, 255, 198);
      public bool ShowSplitMarkers { get; set; } = true;

      public static readonly IEnumerable<MarkerStyle> ChartMarkers = [MarkerStyle.VerticalLine, MarkerStyle.Cross];

      private MarkerStyle _chartMarker;

      public static readonly IEnumerable<SeriesChartType> ChartTypes = [SeriesChartType.FastLine, SeriesChartType.Spline];

      private SeriesChartType _chartType = SeriesChartType.SplineArea;
      private bool _metricSystem;

      public MarkerStyle ChartMarker
      {
         get => _chartMarker;
         set
         {
            // A value not in ChartMarkers is ignored, and assigning the current value raises no
            // event.
            if (ChartMarkers.Contains(value) && _chartMarker != value)
            {
               _chartMarker = value;
               ChartMarkerChanged?.Invoke();
            }
         }
      }

      public event Action? ChartMarkerChanged;

      public SeriesChartType ChartType
      {
         get => _chartType;
         set
         {
            // A value not in ChartTypes is ignored, and assigning the current value raises no
            // event.
            if (ChartTypes.Contains(value) && _chartType != value)
            {
               _chartType = value;
               ChartTypeChanged?.Invoke();
            }
         }
      }

      public event Action? ChartTypeChanged;

      public string? DatabaseFile
      {
         get;
         set;
      }

      public bool ImportAllowUpdates { get; set; }
      public bool ImportNonRunningActivities { get; set; }
      public Data.DataSourceIDs LastImporter { get; set; }
      public bool MapHttps { get; set; } = false;

      public bool MetricSystem
      {
         get => _metricSystem;
         set
         {
            // Listeners hear only real changes between metric and non-metric units.
            if (_metricSystem != value)
            {
               _metricSystem = value;
               MetricSystemChanged?.Invoke();
            }
         }
      }

      public event Action? MetricSystemChanged;

      public int Tab
      {
         get;
         set;
      }

      public Rectangle WindowLocation
      {
         get;
         set;
      }
   }
}
