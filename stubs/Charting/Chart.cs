// Plain stand-in for System.Windows.Forms.DataVisualization.Charting, which Mono does not implement (it
// throws NotImplementedException as soon as a ChartArea is added). It holds only what RunAnalyzer calls:
// the chart keeps the points it is given and paints each chart area's series as a plain line in its own
// band of the control, top to bottom. HitTest, PixelPositionToValue and the cursor line share that geometry.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { FastLine, Spline, SplineArea }
    public enum MarkerStyle { None, VerticalLine, Cross }
    public enum ChartElementType { Nothing, PlottingArea, Gridlines, DataPoint }
    public enum ChartValueType { Auto, DateTime }
    public enum TextOrientation { Auto, Rotated270 }
    public enum ChartColorPalette { None }
    public enum ScrollBarButtonStyles { None }

    public class Chart : Control, ISupportInitialize
    {
        private int? _selectionStart;

        public Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            ChartAreas = new(this);
            Series = new(this);
        }

        public ChartAreaCollection ChartAreas { get; }
        public SeriesCollection Series { get; }
        public Color BackSecondaryColor { get; set; }
        public ChartColorPalette Palette { get; set; }
        public Color[] PaletteCustomColors { get; set; } = [];
        public bool SuppressExceptions { get; set; }

        /// <summary>Raised when the user drags across a plotting area whose X cursor allows selection.</summary>
        public event EventHandler? SelectionRangeChanged;

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The plotting area under the given pixel, if any.</summary>
        public HitTestResult HitTest(int x, int y)
        {
            // This stub's HitTest only ever reports a plotting area or nothing. The library names
            // the element under the pixel, such as a data point, gridline or axis.
            ChartArea? area = ChartAreas.FirstOrDefault(a => a.PlotRectangle.Contains(x, y));

            return new HitTestResult { ChartArea = area, ChartElementType = area == null ? ChartElementType.Nothing : ChartElementType.PlottingArea };
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _selectionStart = HitTest(e.X, e.Y).ChartArea?.CursorX.IsUserSelectionEnabled == true ? e.X : null;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // This stub raises SelectionRangeChanged with EventArgs.Empty as soon as the button is
            // released somewhere else. The library passes CursorEventArgs, which carry the
            // selection's start and end.
            if (_selectionStart is int start && start != e.X)
                SelectionRangeChanged?.Invoke(this, EventArgs.Empty);
            _selectionStart = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            foreach (ChartArea area in ChartAreas)
            {
                Rectangle r = area.PlotRectangle;
                g.DrawRectangle(Pens.LightGray, r);

                GraphicsState state = g.Save();
                g.TranslateTransform(4, r.Top + r.Height / 2f);
                g.RotateTransform(-90);
                using (StringFormat format = new() { Alignment = StringAlignment.Center })
                using (Brush brush = new SolidBrush(ForeColor))
                    g.DrawString(area.AxisY.Title, area.AxisY.TitleFont, brush, 0, 0, format);
                g.Restore(state);

                // The area's ranges, read once for its series and its cursor line.
                (double xMin, double xMax) = area.Range(area.AxisX);
                (double yMin, double yMax) = area.Range(area.AxisY);

                // ChartType and MarkerStyle are ignored here, so every series is drawn as a
                // straight line two pixels wide. The library draws Spline as a curve and
                // SplineArea as a curve filled beneath.
                foreach (Series series in Series.Where(s => s.ChartArea == area.Name && s.Points.X.Count > 1))
                {
                    int index = Series.IndexOf(series);
                    Color color = PaletteCustomColors.Length > 0 ? PaletteCustomColors[index % PaletteCustomColors.Length] : series.BorderColor;
                    PointF[] points = series.Points.X.Select((x, i) => new PointF(
                        (float)(r.Left + (x - xMin) / (xMax - xMin) * r.Width),
                        (float)(r.Bottom - (series.Points.Y[i] - yMin) / (yMax - yMin) * r.Height))).ToArray();

                    using Pen pen = new(color, 2);
                    g.DrawLines(pen, points);
                }

                if (area.CursorX.LineWidth > 0 && !double.IsNaN(area.CursorX.Position))
                {
                    float x = (float)(r.Left + (area.CursorX.Position - xMin) / (xMax - xMin) * r.Width);

                    using Pen pen = new(Color.Red, area.CursorX.LineWidth);
                    g.DrawLine(pen, x, r.Top, x, r.Bottom);
                }
            }
        }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        private readonly Chart _chart;

        internal ChartAreaCollection(Chart chart) => _chart = chart;

        protected override void InsertItem(int index, ChartArea item)
        {
            item.Chart = _chart;
            base.InsertItem(index, item);
            _chart.Invalidate();
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        private readonly Chart _chart;

        internal SeriesCollection(Chart chart) => _chart = chart;

        protected override void InsertItem(int index, Series item)
        {
            item.Points.Changed = _chart.Invalidate;
            base.InsertItem(index, item);
            _chart.Invalidate();
        }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public ChartArea? ChartArea { get; internal set; }
    }

    public class ChartArea
    {
        internal Chart? Chart;

        public ChartArea()
        {
            AxisX = new(this, true);
            AxisY = new(this, false);
            CursorX = new(this);
        }

        public string Name { get; set; } = "";
        public string AlignWithChartArea { get; set; } = "";
        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Cursor CursorX { get; }
        public int ShadowOffset { get; set; }

        /// <summary>This area's band of the chart (areas stack top to bottom), less room for the axis title.</summary>
        internal Rectangle PlotRectangle
        {
            get
            {
                if (Chart == null)
                    return Rectangle.Empty;

                Size size = Chart.ClientSize;
                int band = size.Height / Chart.ChartAreas.Count, top = Chart.ChartAreas.IndexOf(this) * band;

                return new Rectangle(40, top + 6, Math.Max(size.Width - 50, 1), Math.Max(band - 12, 1));
            }
        }

        /// <summary>The value range of the given axis over this area's points.</summary>
        internal (double Min, double Max) Range(Axis axis)
        {
            IEnumerable<double> values = Chart?.Series.Where(s => s.ChartArea == Name)
                .SelectMany(s => axis == AxisX ? s.Points.X : s.Points.Y).DefaultIfEmpty(0) ?? [0];
            double min = values.Min(), max = values.Max();

            if (axis.IsStartedFromZero)
            {
                min = Math.Min(min, 0);
                max = Math.Max(max, 0);
            }

            return (min, max > min ? max : min + 1);
        }
    }

    public class Axis
    {
        private readonly ChartArea _area;
        private readonly bool _isX;

        internal Axis(ChartArea area, bool isX)
        {
            _area = area;
            _isX = isX;
        }

        /// <summary>
        /// No axis labels or tick marks are ever drawn in this stub, whatever their Enabled or
        /// Format says. Only the Y axis title is painted.
        /// </summary>
        public LabelStyle LabelStyle { get; } = new();
        public TickMark MajorTickMark { get; } = new();
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = Control.DefaultFont;
        public TextOrientation TextOrientation { get; set; }
        public bool IsStartedFromZero { get; set; } = true;
        public AxisScrollBar ScrollBar { get; } = new();
        public AxisScaleView ScaleView { get; } = new();

        /// <summary>The axis value at a pixel of the chart, on a straight line across the plotting area.</summary>
        public double PixelPositionToValue(double position)
        {
            Rectangle r = _area.PlotRectangle;
            (double min, double max) = _area.Range(this);
            double fraction = _isX ? (position - r.Left) / r.Width : (r.Bottom - position) / r.Height;

            return min + fraction * (max - min);
        }
    }

    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public string Format { get; set; } = "";
    }

    public class TickMark
    {
        public bool Enabled { get; set; } = true;
    }

    public class AxisScrollBar
    {
        public ScrollBarButtonStyles ButtonStyle { get; set; }
        public Color BackColor { get; set; }
    }

    public class AxisScaleView
    {
        /// <summary>The stand-in keeps no zoom, so the full range is always shown.</summary>
        public void ZoomReset() { }
    }

    public class Cursor
    {
        private readonly ChartArea _area;
        private int _lineWidth = 1;

        internal Cursor(ChartArea area) => _area = area;

        /// <summary>The X value the cursor line stands at; NaN until it is placed.</summary>
        internal double Position { get; private set; } = double.NaN;

        public int LineWidth
        {
            get => _lineWidth;
            set
            {
                _lineWidth = value;
                _area.Chart?.Invalidate();
            }
        }

        public double Interval { get; set; } = 1;
        /// <summary>
        /// In this stub IsUserEnabled is only stored, so a click does not move the cursor line. The
        /// library moves an enabled cursor to where the user clicks.
        /// </summary>
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }

        public void SetCursorPixelPosition(PointF point, bool roundToBoundary)
        {
            double value = _area.AxisX.PixelPositionToValue(point.X);

            Position = roundToBoundary && Interval > 0 ? Math.Round(value / Interval) * Interval : value;
            _area.Chart?.Invalidate();
        }
    }

    public class Series
    {
        public string Name { get; set; } = "";
        public string ChartArea { get; set; } = "";
        public Color BorderColor { get; set; }
        public Color ShadowColor { get; set; }
        public SeriesChartType ChartType { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public ChartValueType XValueType { get; set; }
        public DataPointCollection Points { get; } = new();
    }

    public class DataPointCollection
    {
        internal readonly List<double> X = [], Y = [];
        internal Action? Changed;

        /// <summary>Adds a point; a DateTime X value is kept as an OLE Automation date.</summary>
        public void AddXY(object xValue, object yValue)
        {
            X.Add(xValue is DateTime date ? date.ToOADate() : Convert.ToDouble(xValue));
            Y.Add(Convert.ToDouble(yValue));
            Changed?.Invoke();
        }

        public void Clear()
        {
            X.Clear();
            Y.Clear();
            Changed?.Invoke();
        }
    }
}
