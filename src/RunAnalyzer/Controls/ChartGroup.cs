/*
 * Plots a run as three stacked chart areas (pace, elevation and heart rate) that share one x axis
 * of distance or elapsed time, with style and marker pickers tied to the program configuration.
 * The constructor fills the pickers and hooks mouse tracking only in run mode. Initialize must
 * then run once to apply styling, subscribe to configuration changes, create the tooltip and
 * choose the x axis kind. OnRunChanged rebuilds the series from the run's segments, and
 * HandleMouseMove maps the pointer back to the nearest segment. Series and areas are addressed by
 * index 0 to 2, in the order the designer adds them.
 */
namespace RunAnalyzer.Controls
{
    using Core;
    using Core.Controls;
    using Core.Extensions;
    using Extensions;
    using Models;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    public partial class ChartGroup : DataDrivenControlBase
    {
        private static Font LargeFont { get; } = new("Segoe UI", 13F, FontStyle.Bold);

        /// <summary>
        /// Keeps the exact InitializeStyle delegate subscribed to both configuration events so
        /// Dispose can remove that same instance; it stays null until Initialize runs, and Dispose
        /// checks for that.
        /// </summary>
        private Action? _initializeStyle;

        public ChartGroup() : base("Move the mouse within chart area to see information about that distance")
        {
            InitializeComponent();

            if (Constants.IsRunMode)
            {
                Configuration.ChartTypes.Enum(type => _chartStyle.Items.Add(type));
                // Selections write straight into the shared configuration; InitializeStyle later
                // sets the combo boxes back from it.
                _chartStyle.SelectedIndexChanged += (s, e) => Program.Configuration.ChartType = (SeriesChartType)_chartStyle.SelectedItem;
                Configuration.ChartMarkers.Enum(type => _chartMarkers.Items.Add(type));
                _chartMarkers.SelectedIndexChanged += (s, e) => Program.Configuration.ChartMarker = (MarkerStyle)_chartMarkers.SelectedItem;
                // Outside run mode no mouse handler is attached, so the tooltip, which Initialize
                // creates, is never used from here.
                _chart.MouseMove += (s, e) => HandleMouseMove(e.Location);
            }
        }

        private void CopyToClipboard(object? sender, EventArgs e)
        {
            Rectangle controlRect = _chart.ClientRectangle;

            // The copied image leaves off the rightmost 8 pixels of the chart.
            controlRect.Width -= 8;

            _chart.CopyToClipboard(controlRect);
        }

        private void HandleMouseMove(Point point)
        {
            RunBase? data = RunOrExtract;

            if (data != null)
            {
                HitTestResult hit = _chart.HitTest(point.X, point.Y);

                switch (hit.ChartElementType)
                {
                    case ChartElementType.PlottingArea:
                    case ChartElementType.Gridlines:
                    case ChartElementType.DataPoint:
                        RunSegment? segment;
                        // Elevation and heart rate align with the Pace area, so area 0's axis
                        // converts the pointer's pixel x into a data value for every area.
                        double value = _chart.ChartAreas[0].AxisX.PixelPositionToValue(point.X);

                        if (XAxisIsTime)
                        {
                            // Only hours, minutes and seconds are kept, matching OnRunChanged,
                            // which stores elapsed time as a time of day; a pointer at 00:42:15
                            // looks for the segment nearest 42 min 15 s.
                            DateTime dateTime = DateTime.FromOADate(value);

                            segment = data.Segments.FindNearestElapsedTime(new TimeSpan(dateTime.Hour, dateTime.Minute, dateTime.Second));
                        }
                        else
                        {
                            // With metric on, the axis shows kilometres, so the value goes back to
                            // miles before it is compared with segment distances.
                            if (Program.Configuration.MetricSystem)
                                value = MathEx.KilometersToMiles(value);

                            segment = data.Segments.FindNearestTotalDistance(value);
                        }

                        if (segment != null)
                        {
                            // Moving every area's cursor draws one vertical line through all
                            // three; width 1 shows it again after the hiding step at the end.
                            _chart.ChartAreas.Enum(area =>
                            {
                                area.CursorX.SetCursorPixelPosition(point, true);
                                area.CursorX.LineWidth = 1;
                            });

                            // This section sets the "TipFirst" element to use with the segment's ToToolTipText() option
                            RunSegment.ToolTipFirsts tipFirst = RunSegment.ToolTipFirsts.Pace;

                            // The tooltip leads with the value of the area under the pointer; any
                            // other area starts with pace.
                            if (ReferenceEquals(hit.ChartArea, _chart.ChartAreas[1]))
                                tipFirst = RunSegment.ToolTipFirsts.Elevation;
                            else if (ReferenceEquals(hit.ChartArea, _chart.ChartAreas[2]))
                                tipFirst = RunSegment.ToolTipFirsts.HeartRate;

                            ToolTip.Show(segment.ToToolTipText(tipFirst));

                            // Returning here skips the hiding steps below.
                            return;
                        }

                        break;
                }
            }
            else
            {
                ToolTip.Hide();

                return;
            }

            // Reached when the pointer is not over plot content or no segment matched; a cursor
            // width of 0 hides the lines.
            ToolTip.Hide();

            _chart.ChartAreas.Enum(area => area.CursorX.LineWidth = 0);
        }

        /// <summary>
        /// Passing false switches the x axis to elapsed time. ToolTip is null until this runs.
        /// </summary>
        public void Initialize(bool forDistance = true)
        {
            void InitializeStyle()
            {
                // Set styling options
                _chart.Series.Enum(series => {
                    series.ChartType = Program.Configuration.ChartType;
                    series.MarkerStyle = Program.Configuration.ChartMarker;
                    series.MarkerSize = 4;
                });

                _chart.ChartAreas.Enum((area, index) =>
                {
                    area.ShadowOffset = 6;
                    // Only the pace axis includes zero; elevation and heart rate scale to their
                    // own data range.
                    area.AxisY.IsStartedFromZero = (index == 0);
                    area.AxisY.TitleFont = LargeFont;
                    area.CursorX.Interval = 0;
                    // Turns on the drag selection that raises SelectionRangeChanged, which enables
                    // the reset button.
                    area.CursorX.IsUserEnabled = area.CursorX.IsUserSelectionEnabled = true;
                    area.AxisX.ScrollBar.ButtonStyle = ScrollBarButtonStyles.None;
                    area.AxisX.ScrollBar.BackColor = Color.Transparent;
                });

                // Keeps the pickers in step when the configuration changes elsewhere.
                _chartStyle.SelectedItem = Program.Configuration.ChartType;
                _chartMarkers.SelectedItem = Program.Configuration.ChartMarker;
            }

            InitializeStyle();

            // Each call adds these handlers again, so Initialize should run once per control;
            // Dispose detaches them.
            Program.Configuration.ChartTypeChanged += _initializeStyle = InitializeStyle;
            Program.Configuration.ChartMarkerChanged += _initializeStyle;

            ToolTip = new ToolTipController(_chart, "Point Information");

            if (!forDistance)
            {
                XAxisIsTime = true;
                DefaultStatusMessage = "Move the mouse within chart area to see information about that point in time";
                _chart.ChartAreas.Enum((area, index) =>
                {
                    area.AxisX.IsStartedFromZero = true;

                    // The designer hides x labels on the upper two areas, so only the bottom one
                    // needs the time format.
                    if (index == 2)
                        area.AxisX.LabelStyle.Format = "HH:mm:ss";
                });

                _chart.Series.Enum(series => series.XValueType = ChartValueType.DateTime);
            }

            _chart.SelectionRangeChanged += (s, e) => _zoomResetButton.Enabled = true;
        }

        /// <summary>
        /// Points are unit-converted as they are added, so a unit change must rebuild them.
        /// </summary>
        protected override void OnMetricSystemChanged() => OnRunChanged();

        protected override void OnRunChanged()
        {
            // Locally cache data series and reset points
            SeriesCollection series = _chart.Series;
            DataPointCollection pacePoints = series[0].Points;
            DataPointCollection elevPoints = series[1].Points;
            DataPointCollection hrPoints = series[2].Points;

            pacePoints.Clear();
            elevPoints.Clear();
            hrPoints.Clear();

            // Old zoom ranges may not fit the new data.
            ResetZoom();

            // Load chart data
            RunBase? run = RunOrExtract;

            if (run != null)
            {
                Program.ActiveForm.ShowWaitCursor(() =>
                {
                    _chart.Visible = false;

                    run.Segments.Enum(s => {
                        object xValue = s.TotalDistance.ConvertDistance();

                        if (XAxisIsTime)
                        {
                            TimeSpan elapsed = s.TotalElapsed;

                            // Elapsed time becomes a time of day on a fixed date; 1:05:30 elapsed
                            // plots at 01:05:30.
                            xValue = new DateTime(1, 1, 1, elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
                        }

                        // Pace is plotted as minutes, so a pace of 8:30 becomes 8.5.
                        pacePoints.AddXY(xValue, s.Pace.ConvertPace().TotalMinutes);
                        elevPoints.AddXY(xValue, s.Elevation.ConvertElevation());
                        hrPoints.AddXY(xValue, s.HeartRate);
                    });
                    
                    _chart.Visible = true;
                }, false);
            }
        }

        protected override void OnRunExtractChanged() => OnRunChanged();

        private void ResetZoom()
        {
            _zoomResetButton.Enabled = false;
            // Only area 0 is reset; the other areas are aligned with it.
            _chart.ChartAreas[0].AxisX.ScaleView.ZoomReset();
        }

        private void ResetZoom(object? sender, EventArgs e) => ResetZoom();

        private ToolTipController ToolTip { get; set; } = null!;
        private bool XAxisIsTime { get; set; }
    }
}
