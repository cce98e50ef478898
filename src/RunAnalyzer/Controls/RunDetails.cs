using RunAnalyzer.Models;
using RunAnalyzer.Properties;

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Core;
using Core.Controls;
using Core.DragDrop;
using Core.Drawing;
using Core.Extensions;

namespace RunAnalyzer.Controls
{
    /// <summary>
    /// Shows one at a time the summary, the charts by distance and by time, and the map of the
    /// active run or extract; the active tab is kept in Configuration.Tab.
    /// </summary>
    public class RunDetails : DataDrivenControlBase
    {
        private const int MapTab = 3;

        private TabStrip _tabs;
        private RunSummary _summary;
        private ChartGroup _distanceCharts;
        private ChartGroup _timeCharts;
        private PictureBox _map;

        public RunDetails()
        {
            InitializeComponent();

            if (Constants.IsRunMode)
            {
                _distanceCharts.Initialize(true);
                _timeCharts.Initialize(false);
                ToolTip = new ToolTipController(_map, "Segment Information");

                _map.VisibleChanged += (s, e) =>
                {
                    if (_map.Visible)
                        Program.Status = "Drag a rectangle around route markers to select segments, or click to show the whole run";

                    ShowMap();
                };
                _map.SizeChanged += (s, e) => ShowMap();
                _map.MouseMove += HandleMapMouseMove;
                _map.MouseDown += HandleMapMouseDown;
                _map.Paint += PaintMap;

                _tabs.SetAutoControls([_summary, _distanceCharts, _timeCharts, _map]);
                _tabs.ActiveTab = Program.Configuration.Tab;
                _tabs.ActiveTabChanged += t => Program.Configuration.Tab = t.ActiveTab;
            }
        }

        private void HandleMapMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Map != null)
            {
                ToolTip.Hide();

                var rubberband = new Rubberband(_map, new(e.Location));

                // Releasing the button disposes the rubberband with Cancel false.
                rubberband.Disposed += _ =>
                {
                    _map.Invalidate();

                    if (!rubberband.Cancel)
                        SelectSegments(rubberband.LastRectangle);
                };
            }
        }

        private void HandleMapMouseMove(object sender, MouseEventArgs e)
        {
            // While a button is down the rubberband is being dragged.
            if (e.Button != MouseButtons.None)
                return;

            var marker = Map?.GetRectangleAt(e.Location);
            // Away from the markers, the segment marked by ShowRunSegment keeps its tip.
            var segment = marker.HasValue ? RunOrExtract.Segments.FindLocation(marker.Value.Key) : MarkedSegment;

            if (segment != null)
                ToolTip.Show(segment.ToToolTipText());
            else ToolTip.Hide();
        }

        protected override void OnRunChanged()
        {
            MarkedSegment = null;
            ShowMap();
        }

        protected override void OnRunExtractChanged() => OnRunChanged();

        private void PaintMap(object sender, PaintEventArgs e)
        {
            // The reason goes below the "map not available" image.
            if (MapError != null)
                TextRenderer.DrawText(e.Graphics, MapError, Font, _map.ClientRectangle, ForeColor,
                    TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);

            if (Map != null && MarkedSegment != null)
            {
                var marker = new Rectangle(0, 0, 12, 12).CenterAt(Map.GetPixelLocation(MarkedSegment.Location));

                using (var brush = new SolidBrush(Program.Configuration.RunSegmentHighlightColor))
                    e.Graphics.FillRectangle(brush, marker);

                e.Graphics.DrawRectangle(Pens.Black, marker);
            }
        }

        /// <summary>
        /// A click without a drag goes back to the whole run; a drag makes the first through the last
        /// segment of the markers it touches the active extract.
        /// </summary>
        private void SelectSegments(Rectangle area)
        {
            if (!area.IsValid())
            {
                Database.ActiveRunExtract = null;
                return;
            }

            // Run.Extract needs the run's own segments, which an extract's segments point back to.
            var selected = Map.Rectangles.Where(pair => pair.Value.IntersectsWith(area))
                .Select(pair => RunOrExtract.Segments.FindLocation(pair.Key))
                .OrderBy(s => s.TotalElapsed)
                .Select(s => s.OriginalSegment ?? s)
                .ToList();

            if (selected.Count > 1)
                Database.ActiveRunExtract = Run.Extract(selected[0], selected[selected.Count - 1]);
        }

        /// <summary>
        /// Loads the map of the shown run or extract at the view's size, only while the map tab
        /// shows.
        /// </summary>
        private void ShowMap()
        {
            // The segments own (and dispose) their cached images, so none is kept past a change.
            Map = null;
            MapError = null;
            _map.Image = null;

            var data = RunOrExtract;

            if (_map.Visible && data != null)
            {
                Exception exception = null;

                Program.ActiveForm.ShowWaitCursor(() => Map = data.Segments.GetMap(_map.ClientSize, out exception));
                MapError = exception?.Message;
                _map.Image = Map?.Image ?? Resources.MapNotAvailable;
            }
        }

        /// <summary>
        /// Turns to the map and marks the segment, with its tip.
        /// </summary>
        public void ShowRunSegment(RunSegment segment)
        {
            MarkedSegment = segment;
            _tabs.ActiveTab = MapTab;
            ToolTip.Show(segment.ToToolTipText());
        }

        private MapImage Map { get; set; }
        private string MapError { get; set; }
        private RunSegment MarkedSegment { get; set; }
        private ToolTipController ToolTip { get; }

        private void InitializeComponent()
        {
            _tabs = new TabStrip();
            _summary = new RunSummary();
            _distanceCharts = new ChartGroup();
            _timeCharts = new ChartGroup();
            _map = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)_map).BeginInit();
            SuspendLayout();
            // 
            // _tabs
            // 
            _tabs.Dock = DockStyle.Top;
            _tabs.Name = "_tabs";
            _tabs.TabIndex = 0;
            _tabs.Tabs = new string[] { "Summary", "Distance Charts", "Time Charts", "Map" };
            // 
            // _summary
            // 
            _summary.Dock = DockStyle.Fill;
            _summary.Name = "_summary";
            _summary.TabIndex = 1;
            // 
            // _distanceCharts
            // 
            _distanceCharts.Dock = DockStyle.Fill;
            _distanceCharts.Name = "_distanceCharts";
            _distanceCharts.TabIndex = 2;
            // 
            // _timeCharts
            // 
            _timeCharts.Dock = DockStyle.Fill;
            _timeCharts.Name = "_timeCharts";
            _timeCharts.TabIndex = 3;
            // 
            // _map
            // 
            _map.BackColor = Color.White;
            _map.Dock = DockStyle.Fill;
            _map.Name = "_map";
            _map.SizeMode = PictureBoxSizeMode.CenterImage;
            _map.TabStop = false;
            // 
            // RunDetails
            // 
            // Fill controls first: the strip, added last, docks first.
            Controls.Add(_map);
            Controls.Add(_timeCharts);
            Controls.Add(_distanceCharts);
            Controls.Add(_summary);
            Controls.Add(_tabs);
            Name = "RunDetails";
            Size = new Size(720, 705);
            ((System.ComponentModel.ISupportInitialize)_map).EndInit();
            ResumeLayout(false);
        }
    }
}
