namespace RunAnalyzer.Controls
{
    using Core.Controls;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

partial class ChartGroup
{
    private System.ComponentModel.IContainer components = null;
    private ComboBox _chartStyle;
    private Chart _chart;
    private ComboBox _chartMarkers;
    private Button _zoomResetButton;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        if (disposing && _initializeStyle != null)
        {
            Program.Configuration.ChartTypeChanged -= _initializeStyle;
            Program.Configuration.ChartMarkerChanged -= _initializeStyle;
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
            ChartArea chartArea4 = new ChartArea();
            ChartArea chartArea5 = new ChartArea();
            ChartArea chartArea6 = new ChartArea();
            Series series4 = new Series();
            Series series5 = new Series();
            Series series6 = new Series();
            _zoomResetButton = new Button();
            _chartMarkers = new ComboBox();
            _chartStyle = new ComboBox();
            _chart = new Chart();
            GroupPanel controlsPanel = new GroupPanel();
            Label chartMarkerLabel = new Label();
            Label chartStyleLabel = new Label();
            Button copyToClipboardButton = new Button();
            controlsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_chart).BeginInit();
            SuspendLayout();
            // 
            // controlsPanel
            // 
            controlsPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            controlsPanel.BackColor = Color.White;
            controlsPanel.CausesValidation = false;
            controlsPanel.Controls.Add(_zoomResetButton);
            controlsPanel.Controls.Add(chartMarkerLabel);
            controlsPanel.Controls.Add(_chartMarkers);
            controlsPanel.Controls.Add(_chartStyle);
            controlsPanel.Controls.Add(chartStyleLabel);
            controlsPanel.Controls.Add(copyToClipboardButton);
            controlsPanel.ForeColor = Color.Black;
            controlsPanel.HeaderText = "Charting Options and Controls";
            controlsPanel.Location = new Point(-1, 546);
            controlsPanel.Name = "controlsPanel";
            controlsPanel.Size = new Size(728, 64);
            controlsPanel.TabIndex = 1;
            // 
            // _zoomResetButton
            // 
            _zoomResetButton.CausesValidation = false;
            _zoomResetButton.Enabled = false;
            _zoomResetButton.Location = new Point(331, 31);
            _zoomResetButton.Name = "_zoomResetButton";
            _zoomResetButton.Size = new Size(93, 25);
            _zoomResetButton.TabIndex = 5;
            _zoomResetButton.Text = "Reset Zoom";
            _zoomResetButton.UseVisualStyleBackColor = true;
            _zoomResetButton.Click += ResetZoom;
            // 
            // chartMarkerLabel
            // 
            chartMarkerLabel.AutoSize = true;
            chartMarkerLabel.BackColor = Color.Transparent;
            chartMarkerLabel.CausesValidation = false;
            chartMarkerLabel.Location = new Point(160, 35);
            chartMarkerLabel.Name = "chartMarkerLabel";
            chartMarkerLabel.Size = new Size(52, 15);
            chartMarkerLabel.TabIndex = 4;
            chartMarkerLabel.Text = "Markers:";
            // 
            // _chartMarkers
            // 
            _chartMarkers.CausesValidation = false;
            _chartMarkers.DropDownStyle = ComboBoxStyle.DropDownList;
            _chartMarkers.FormattingEnabled = true;
            _chartMarkers.IntegralHeight = false;
            _chartMarkers.Location = new Point(218, 32);
            _chartMarkers.Name = "_chartMarkers";
            _chartMarkers.Size = new Size(92, 23);
            _chartMarkers.TabIndex = 2;
            // 
            // _chartStyle
            // 
            _chartStyle.CausesValidation = false;
            _chartStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            _chartStyle.FormattingEnabled = true;
            _chartStyle.IntegralHeight = false;
            _chartStyle.Location = new Point(47, 32);
            _chartStyle.Name = "_chartStyle";
            _chartStyle.Size = new Size(92, 23);
            _chartStyle.TabIndex = 1;
            // 
            // chartStyleLabel
            // 
            chartStyleLabel.AutoSize = true;
            chartStyleLabel.BackColor = Color.Transparent;
            chartStyleLabel.CausesValidation = false;
            chartStyleLabel.Location = new Point(6, 35);
            chartStyleLabel.Name = "chartStyleLabel";
            chartStyleLabel.Size = new Size(35, 15);
            chartStyleLabel.TabIndex = 0;
            chartStyleLabel.Text = "Style:";
            // 
            // copyToClipboardButton
            // 
            copyToClipboardButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            copyToClipboardButton.CausesValidation = false;
            copyToClipboardButton.Location = new Point(445, 31);
            copyToClipboardButton.Name = "copyToClipboardButton";
            copyToClipboardButton.Size = new Size(277, 25);
            copyToClipboardButton.TabIndex = 3;
            copyToClipboardButton.Text = "Copy to Clipboard";
            copyToClipboardButton.UseVisualStyleBackColor = true;
            copyToClipboardButton.Click += CopyToClipboard;
            // 
            // _chart
            // 
            _chart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _chart.BackColor = Color.Transparent;
            _chart.BackSecondaryColor = Color.Gray;
            _chart.CausesValidation = false;
            chartArea4.AxisX.LabelStyle.Enabled = false;
            chartArea4.AxisX.MajorTickMark.Enabled = false;
            chartArea4.AxisY.Title = "Pace";
            chartArea4.Name = "Pace";
            chartArea5.AlignWithChartArea = "Pace";
            chartArea5.AxisX.LabelStyle.Enabled = false;
            chartArea5.AxisX.MajorTickMark.Enabled = false;
            chartArea5.AxisY.TextOrientation = TextOrientation.Rotated270;
            chartArea5.AxisY.Title = "Elevation";
            chartArea5.Name = "Elevation";
            chartArea6.AlignWithChartArea = "Pace";
            chartArea6.AxisX.LabelStyle.Format = "0.00";
            chartArea6.AxisY.TextOrientation = TextOrientation.Rotated270;
            chartArea6.AxisY.Title = "Heart Rate";
            chartArea6.Name = "HeartRate";
            _chart.ChartAreas.Add(chartArea4);
            _chart.ChartAreas.Add(chartArea5);
            _chart.ChartAreas.Add(chartArea6);
            _chart.Location = new Point(0, 0);
            _chart.Name = "_chart";
            _chart.Palette = ChartColorPalette.None;
            _chart.PaletteCustomColors = new[] { Color.FromArgb(240, 96, 148, 192), Color.FromArgb(240, 107, 188, 101), Color.FromArgb(240, 209, 101, 69) };
            series4.BorderColor = Color.FromArgb(38, 86, 142);
            series4.ChartArea = "Pace";
            series4.Name = "Pace";
            series4.ShadowColor = Color.Empty;
            series5.BorderColor = Color.FromArgb(20, 134, 19);
            series5.ChartArea = "Elevation";
            series5.Name = "Elevation";
            series6.BorderColor = Color.FromArgb(138, 32, 0);
            series6.ChartArea = "HeartRate";
            series6.Name = "HeartRate";
            _chart.Series.Add(series4);
            _chart.Series.Add(series5);
            _chart.Series.Add(series6);
            _chart.Size = new Size(726, 546);
            _chart.SuppressExceptions = true;
            _chart.TabIndex = 0;
            // 
            // ChartGroup
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = Color.Transparent;
            Controls.Add(controlsPanel);
            Controls.Add(_chart);
            Name = "ChartGroup";
            Size = new Size(726, 610);
            controlsPanel.ResumeLayout(false);
            controlsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_chart).EndInit();
            ResumeLayout(false);
    }
}
}
