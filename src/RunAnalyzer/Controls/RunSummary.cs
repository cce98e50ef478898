/*
 * A WinForms user control that shows summary statistics for the current run or for a set of
 * extracted segments, grouped into basic info, pace, speed, cadence, heart rate, elevation and
 * notes panels. OnRunChanged clears every value label through ClearLabels and then refills it from
 * RunOrExtract, and it runs again whenever the run, the extract or the metric system changes. Each
 * minimum and maximum label is tagged with the RunSegment where that extreme occurred. Hovering
 * over a tagged label shows a tooltip, and clicking it asks the enclosing RunDetails to show that
 * segment. Name and notes can be edited only for full Run objects.
 */
using Core;
using Core.Controls;
using Core.Extensions;
using Core.Forms;
using Core.Patterns;
using RunAnalyzer.Data;
using RunAnalyzer.Extensions;
using RunAnalyzer.Forms;
using RunAnalyzer.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RunAnalyzer.Controls
{
#pragma warning disable 1591

	public class RunSummary : DataDrivenControlBase
	{
        private IContainer components = null;
        private GroupPanel pacePanel;
        private Label _startTime;
        private Label _stopTime;
        private Label _time;
        private Label _distance;
        private Label _paceAverage;
        private Label _caloriesBurned;
        private Label _elevationDescent;
        private Label _heartRateMin;
        private LinkLabel _notes;
        private Label _elevationClimb;
        private Label _heartRateMax;
        private Label _heartRateAverage;
        private LinkLabel _name;
        private Label _paceFastest;
        private Label _paceSlowest;
        private GroupPanel speedPanel;
        private Label _speedFastest;
        private Label _speedSlowest;
        private Label _speedAverage;
        private GroupPanel heartRatePanel;
        private GroupPanel elevationPanel;
        private WebLinkLabel _elevationHighest;
        private WebLinkLabel _elevationLowest;
        private Label _elevationAverage;
        private GroupPanel cadencePanel;
        private Label _cadenceMax;
        private Label _cadenceAverage;
        private Label _cadenceMin;

		public RunSummary() : base("View run summary information and edit run name and notes")
		{
			InitializeComponent();
			// The Labels array is built only in run mode. It lists every value label that
			// ClearLabels resets, including the name and notes link labels and both elevation
			// WebLinkLabels.
			if (Constants.IsRunMode)
			{
				Labels = new Label[] { _cadenceAverage, _cadenceMax, _cadenceMin, _caloriesBurned, _distance, _elevationAverage, _elevationLowest, _elevationHighest,
					_elevationClimb, _elevationDescent, _heartRateAverage, _heartRateMax, _heartRateMin, _name, _notes, _paceAverage, _paceFastest, _paceSlowest,
					_speedAverage, _speedSlowest, _speedFastest, _startTime, _stopTime, _time };
			}
		}

        private void ClearLabels()
        {
			// Each label is set back to black text, no segment tag and the NA placeholder, so any
			// label that OnRunChanged does not refill still shows NA.
			Labels.Enum((l) =>
			{
				l.ForeColor = Color.Black;
				l.Tag = null;
				l.Text = Constants.NA;
			});
			// Browser launch is switched off on both elevation point labels so a link left over
			// from an earlier run cannot open.
			_elevationHighest.AutoLaunchBrowser = _elevationLowest.AutoLaunchBrowser = false;
			// Any open tooltip is hidden because the segment tags it described have just been
			// removed.
			HandleLabelMouseLeave(this, null);
		}

		private void CopyToClipboard(object sender, EventArgs e)
		{
			ClipboardManager.Copy(RunOrExtract.ToString());
		}

		private void EditNameAndNotes(object sender, EventArgs e)
		{
			// Only a full Run carries a name and notes. Once the edit form returns, both labels
			// are refreshed from Run so the edited values appear.
			if (RunOrExtract is Run)
			{
				Program.UseForm(new EditRunNameAndNotesForm(), true);
				_name.Text = Run.FormatName();
                _notes.Text = Run.Notes;
            }
			else
			{
				BaseForm.ShowError(this, "Run name, notes, and calories only apply to full runs, not to the extracted segments you have selected.");
			}
        }

        private void HandleLabelMouseClick(object sender, MouseEventArgs e)
		{
			// Only labels that TagLabel gave a segment respond to a click. Untagged labels ignore
			// it.
			if (((Label)sender).Tag is RunSegment segment)
			{
                var parent = Parent;
                // The loop walks up the parent chain until it reaches a RunDetails ancestor, so
                // this control is expected to sit somewhere inside one.
                while (parent is not RunDetails)
				{
					parent = parent.Parent;
				}
				(parent as RunDetails).ShowRunSegment(segment);
			}
		}

		private void HandleLabelMouseEnter(object sender, EventArgs e)
		{
			var label = (Label)sender;
			if (label.Tag is RunSegment segment)
			{
				// A new tooltip controller is created on each hover. HandleLabelMouseLeave hides
				// it and drops the reference.
				ToolTip = new ToolTipController(label, "Segment Information");
				ToolTip.Show(segment.ToToolTipText(RunSegment.ToolTipFirsts.Pace));
			}
		}

		private void HandleLabelMouseLeave(object sender, EventArgs e)
		{
			if (ToolTip != null)
			{
				ToolTip.Hide();
				ToolTip = null;
			}
		}

		private Label[] Labels { get; }

		protected override void OnMetricSystemChanged()
		{
			// A change of units reformats every value by rerunning the full refresh.
			OnRunChanged();
		}

		protected override void OnRunChanged()
		{
			// Blue text marks a label with a segment tag, which can be clicked and hovered. Black
			// text marks a plain value.
			void TagLabel(Label label, string text, RunSegment segment)
			{
				label.Text = text;
				label.Tag = segment;
				label.ForeColor = segment != null ? Color.Blue : Color.Black;
			}

			void AddElevationPoint(WebLinkLabel label, RunSegment segment)
			{
				// When there is no segment, an elevation of 0 is formatted and no link is set.
				var elevation = segment != null ? segment.Elevation : 0;
				var location = segment != null ? segment.Location : null;
                var elevationText = elevation.FormatElevation();

                if (location != null)
                {
                    label.AutoLaunchBrowser = true;
					label.Text = $"{elevationText} ({location})";
					// The map search link is built from the location's latitude and longitude, and
					// label clicks then open it in the browser.
					label.Url = $"https://www.google.com/maps/search/?api=1&query={location.Latitude.Value},{location.Longitude.Value}";
                }
                else
                {
                    label.AutoLaunchBrowser = false;
                    label.Text = elevationText;
                    label.Url = null;
                }
            }

			// RunOrExtract is read once here, and all the labels below are filled from that single
			// object.
			var runOrExtract = RunOrExtract;
			ClearLabels();
			if (runOrExtract != null)
			{
                _cadenceAverage.Text = runOrExtract.Cadence.FormatCadence();
                TagLabel(_cadenceMax, runOrExtract.CadenceMax.FormatCadence(), runOrExtract.CadenceMaxSegment);
                TagLabel(_cadenceMin, runOrExtract.CadenceMin.FormatCadence(), runOrExtract.CadenceMinSegment);
                _distance.Text = runOrExtract.Distance.FormatDistance();
				_elevationAverage.Text = runOrExtract.Elevation.FormatElevation();
				_elevationClimb.Text = runOrExtract.ElevationClimb.FormatElevationChange();
				_elevationDescent.Text = runOrExtract.ElevationDescent.FormatElevationChange();
                AddElevationPoint(_elevationLowest, runOrExtract.ElevationLowestSegment);
                AddElevationPoint(_elevationHighest, runOrExtract.ElevationHighestSegment);
                _heartRateAverage.Text = runOrExtract.HeartRate.FormatHeartRate();
                TagLabel(_heartRateMax, runOrExtract.HeartRateMax.FormatHeartRate(), runOrExtract.HeartRateMaxSegment);
                TagLabel(_heartRateMin, runOrExtract.HeartRateMin.FormatHeartRate(), runOrExtract.HeartRateMinSegment);
                _paceAverage.Text = runOrExtract.Pace.FormatPace(expandRelevantUnitsOfTime: true);
                // Fastest pace is paired with the maximum-speed segment and slowest pace with the
                // minimum-speed segment, because a higher speed gives a shorter time per distance.
                TagLabel(_paceFastest, runOrExtract.PaceFastest.FormatPace(expandRelevantUnitsOfTime: true), runOrExtract.SpeedMaxSegment);
                TagLabel(_paceSlowest, runOrExtract.PaceSlowest.FormatPace(expandRelevantUnitsOfTime: true), runOrExtract.SpeedMinSegment);
                _speedAverage.Text = runOrExtract.Speed.FormatSpeed();
				TagLabel(_speedSlowest, runOrExtract.SpeedMin.FormatSpeed(), runOrExtract.SpeedMinSegment);
				TagLabel(_speedFastest, runOrExtract.SpeedMax.FormatSpeed(), runOrExtract.SpeedMaxSegment);
				_startTime.Text = Database.ToDateTimeDisplay(runOrExtract.StartTime);
				_stopTime.Text = Database.ToDateTimeDisplay(runOrExtract.StopTime);
				// Hours are included only from 60 minutes upward. For example, 45 minutes passes
				// false and 75 minutes passes true.
				_time.Text = runOrExtract.Time.FormatTime(runOrExtract.Time.TotalMinutes >= 60);
				// Paused time is appended only when it is nonzero, for example "(Paused 3:10)".
				if (runOrExtract.PausedTime != TimeSpan.Zero)
				{
					_time.Text += " (Paused " + runOrExtract.PausedTime.FormatTime(false) + ")";
				}
				if (runOrExtract is Run run)
				{
					_caloriesBurned.Text = run.CaloriesBurned.ToString();
					_name.Text = run.FormatName();
                    _notes.Text = run.Notes;
                }
				else
                {
                    // Extracted segments have no calories or notes of their own, so those labels
                    // show NA and the name shows a fixed description.
                    _caloriesBurned.Text = _notes.Text = Constants.NA;
                    _name.Text = "Extracted Run Segments (Partial Run)";
                }
			}
		}

		protected override void OnRunExtractChanged()
		{
			OnRunChanged();
		}

		private void ShowReport(object sender, EventArgs e)
		{
			var text = RunOrExtract.ToString();
			// The report text is shown in a Yes/No box and copied to the clipboard only when the
			// user answers Yes.
			if (BaseForm.ShowMessageBox(this, text + Constants.DoubleCrLf + "Would you like to copy this information to the Windows clipboard?",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				ClipboardManager.Copy(text);
			}
		}

		private ToolTipController ToolTip { get; set; }

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer components container is disposed only on an explicit Dispose call, not
			// during finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._name = new System.Windows.Forms.LinkLabel();
			this._distance = new System.Windows.Forms.Label();
			this._caloriesBurned = new System.Windows.Forms.Label();
			this._time = new System.Windows.Forms.Label();
			this._stopTime = new System.Windows.Forms.Label();
			this._startTime = new System.Windows.Forms.Label();
			this._notes = new System.Windows.Forms.LinkLabel();
			this._paceAverage = new System.Windows.Forms.Label();
			this._elevationDescent = new System.Windows.Forms.Label();
			this.pacePanel = new Core.Controls.GroupPanel();
			this._paceFastest = new System.Windows.Forms.Label();
			this._paceSlowest = new System.Windows.Forms.Label();
			this._elevationClimb = new System.Windows.Forms.Label();
			this._heartRateAverage = new System.Windows.Forms.Label();
			this._heartRateMax = new System.Windows.Forms.Label();
			this._heartRateMin = new System.Windows.Forms.Label();
			this.speedPanel = new Core.Controls.GroupPanel();
			this._speedFastest = new System.Windows.Forms.Label();
			this._speedSlowest = new System.Windows.Forms.Label();
			this._speedAverage = new System.Windows.Forms.Label();
			this.heartRatePanel = new Core.Controls.GroupPanel();
			this.elevationPanel = new Core.Controls.GroupPanel();
			this._elevationAverage = new System.Windows.Forms.Label();
			this._elevationHighest = new Core.Controls.WebLinkLabel();
			this._elevationLowest = new Core.Controls.WebLinkLabel();
			this.cadencePanel = new Core.Controls.GroupPanel();
			this._cadenceMax = new System.Windows.Forms.Label();
			this._cadenceAverage = new System.Windows.Forms.Label();
			this._cadenceMin = new System.Windows.Forms.Label();
			Label elevationDescentLabel;
			Label elevationClimbLabel;
			Label distanceLabel;
			Label paceAverageLabel;
			Label totalTimeLabel;
			Label stopTimeLabel;
			Label startTimeLabel;
			Label heartRateMinLabel;
			Label heartRateMaxLabel;
			Label heartRateAverageLabel;
			Label caloriesLabel;
			Label nameLabel;
			GroupPanel basicPanel;
			GroupPanel notesPanel;
			Label paceSlowestLabel;
			Label paceFastestLabel;
			Label speedFastestLabel;
			Label speedSlowestLabel;
			Label speedAverageLabel;
			Label elevationLowestLabel;
			Label elevationHighestLabel;
			GroupPanel controlsPanel;
			Button showReportButton;
			Button editNameAndNotesButton;
			Button copyToClipboardButton;
			Label elevationAverageLabel;
			Label cadenceMaxLabel;
			Label cadenceAverageLabel;
			Label cadenceMinLabel;
			elevationDescentLabel = new System.Windows.Forms.Label();
			elevationClimbLabel = new System.Windows.Forms.Label();
			distanceLabel = new System.Windows.Forms.Label();
			paceAverageLabel = new System.Windows.Forms.Label();
			totalTimeLabel = new System.Windows.Forms.Label();
			stopTimeLabel = new System.Windows.Forms.Label();
			startTimeLabel = new System.Windows.Forms.Label();
			heartRateMinLabel = new System.Windows.Forms.Label();
			heartRateMaxLabel = new System.Windows.Forms.Label();
			heartRateAverageLabel = new System.Windows.Forms.Label();
			caloriesLabel = new System.Windows.Forms.Label();
			nameLabel = new System.Windows.Forms.Label();
			basicPanel = new Core.Controls.GroupPanel();
			notesPanel = new Core.Controls.GroupPanel();
			paceSlowestLabel = new System.Windows.Forms.Label();
			paceFastestLabel = new System.Windows.Forms.Label();
			speedFastestLabel = new System.Windows.Forms.Label();
			speedSlowestLabel = new System.Windows.Forms.Label();
			speedAverageLabel = new System.Windows.Forms.Label();
			elevationLowestLabel = new System.Windows.Forms.Label();
			elevationHighestLabel = new System.Windows.Forms.Label();
			controlsPanel = new Core.Controls.GroupPanel();
			showReportButton = new System.Windows.Forms.Button();
			editNameAndNotesButton = new System.Windows.Forms.Button();
			copyToClipboardButton = new System.Windows.Forms.Button();
			elevationAverageLabel = new System.Windows.Forms.Label();
			cadenceMaxLabel = new System.Windows.Forms.Label();
			cadenceAverageLabel = new System.Windows.Forms.Label();
			cadenceMinLabel = new System.Windows.Forms.Label();
			basicPanel.SuspendLayout();
			notesPanel.SuspendLayout();
			controlsPanel.SuspendLayout();
			this.pacePanel.SuspendLayout();
			this.speedPanel.SuspendLayout();
			this.heartRatePanel.SuspendLayout();
			this.elevationPanel.SuspendLayout();
			this.cadencePanel.SuspendLayout();
			this.SuspendLayout();
			//
			// elevationDescentLabel
			//
			elevationDescentLabel.BackColor = System.Drawing.Color.Transparent;
			elevationDescentLabel.CausesValidation = false;
			elevationDescentLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			elevationDescentLabel.Location = new System.Drawing.Point(6, 51);
			elevationDescentLabel.Name = "elevationDescentLabel";
			elevationDescentLabel.Size = new System.Drawing.Size(86, 15);
			elevationDescentLabel.TabIndex = 2;
			elevationDescentLabel.Text = "Descent:";
			elevationDescentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// elevationClimbLabel
			//
			elevationClimbLabel.BackColor = System.Drawing.Color.Transparent;
			elevationClimbLabel.CausesValidation = false;
			elevationClimbLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			elevationClimbLabel.Location = new System.Drawing.Point(6, 31);
			elevationClimbLabel.Name = "elevationClimbLabel";
			elevationClimbLabel.Size = new System.Drawing.Size(86, 15);
			elevationClimbLabel.TabIndex = 0;
			elevationClimbLabel.Text = "Climb:";
			elevationClimbLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// distanceLabel
			//
			distanceLabel.BackColor = System.Drawing.Color.Transparent;
			distanceLabel.CausesValidation = false;
			distanceLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			distanceLabel.Location = new System.Drawing.Point(6, 109);
			distanceLabel.Name = "distanceLabel";
			distanceLabel.Size = new System.Drawing.Size(98, 15);
			distanceLabel.TabIndex = 8;
			distanceLabel.Text = "Distance:";
			distanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// paceAverageLabel
			//
			paceAverageLabel.BackColor = System.Drawing.Color.Transparent;
			paceAverageLabel.CausesValidation = false;
			paceAverageLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			paceAverageLabel.Location = new System.Drawing.Point(6, 31);
			paceAverageLabel.Name = "paceAverageLabel";
			paceAverageLabel.Size = new System.Drawing.Size(66, 15);
			paceAverageLabel.TabIndex = 0;
			paceAverageLabel.Text = "Average:";
			paceAverageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// totalTimeLabel
			//
			totalTimeLabel.BackColor = System.Drawing.Color.Transparent;
			totalTimeLabel.CausesValidation = false;
			totalTimeLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			totalTimeLabel.Location = new System.Drawing.Point(6, 89);
			totalTimeLabel.Name = "totalTimeLabel";
			totalTimeLabel.Size = new System.Drawing.Size(98, 15);
			totalTimeLabel.TabIndex = 6;
			totalTimeLabel.Text = "Total Time:";
			totalTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// stopTimeLabel
			//
			stopTimeLabel.BackColor = System.Drawing.Color.Transparent;
			stopTimeLabel.CausesValidation = false;
			stopTimeLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			stopTimeLabel.Location = new System.Drawing.Point(6, 69);
			stopTimeLabel.Name = "stopTimeLabel";
			stopTimeLabel.Size = new System.Drawing.Size(98, 15);
			stopTimeLabel.TabIndex = 4;
			stopTimeLabel.Text = "Stop Time:";
			stopTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// startTimeLabel
			//
			startTimeLabel.BackColor = System.Drawing.Color.Transparent;
			startTimeLabel.CausesValidation = false;
			startTimeLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			startTimeLabel.Location = new System.Drawing.Point(6, 49);
			startTimeLabel.Name = "startTimeLabel";
			startTimeLabel.Size = new System.Drawing.Size(98, 15);
			startTimeLabel.TabIndex = 2;
			startTimeLabel.Text = "Start Time:";
			startTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// heartRateMinLabel
			//
			heartRateMinLabel.BackColor = System.Drawing.Color.Transparent;
			heartRateMinLabel.CausesValidation = false;
			heartRateMinLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			heartRateMinLabel.Location = new System.Drawing.Point(6, 51);
			heartRateMinLabel.Name = "heartRateMinLabel";
			heartRateMinLabel.Size = new System.Drawing.Size(66, 15);
			heartRateMinLabel.TabIndex = 2;
			heartRateMinLabel.Text = "Minimum:";
			heartRateMinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// heartRateMaxLabel
			//
			heartRateMaxLabel.BackColor = System.Drawing.Color.Transparent;
			heartRateMaxLabel.CausesValidation = false;
			heartRateMaxLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			heartRateMaxLabel.Location = new System.Drawing.Point(6, 71);
			heartRateMaxLabel.Name = "heartRateMaxLabel";
			heartRateMaxLabel.Size = new System.Drawing.Size(66, 15);
			heartRateMaxLabel.TabIndex = 4;
			heartRateMaxLabel.Text = "Maximum:";
			heartRateMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// heartRateAverageLabel
			//
			heartRateAverageLabel.BackColor = System.Drawing.Color.Transparent;
			heartRateAverageLabel.CausesValidation = false;
			heartRateAverageLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			heartRateAverageLabel.Location = new System.Drawing.Point(6, 31);
			heartRateAverageLabel.Name = "heartRateAverageLabel";
			heartRateAverageLabel.Size = new System.Drawing.Size(66, 15);
			heartRateAverageLabel.TabIndex = 0;
			heartRateAverageLabel.Text = "Average:";
			heartRateAverageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// caloriesLabel
			//
			caloriesLabel.BackColor = System.Drawing.Color.Transparent;
			caloriesLabel.CausesValidation = false;
			caloriesLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			caloriesLabel.Location = new System.Drawing.Point(6, 129);
			caloriesLabel.Name = "caloriesLabel";
			caloriesLabel.Size = new System.Drawing.Size(98, 15);
			caloriesLabel.TabIndex = 10;
			caloriesLabel.Text = "Calories Burned:";
			caloriesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// nameLabel
			//
			nameLabel.BackColor = System.Drawing.Color.Transparent;
			nameLabel.CausesValidation = false;
			nameLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			nameLabel.Location = new System.Drawing.Point(6, 31);
			nameLabel.Name = "nameLabel";
			nameLabel.Size = new System.Drawing.Size(98, 15);
			nameLabel.TabIndex = 0;
			nameLabel.Text = "Name:";
			nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// basicPanel
			//
			basicPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			basicPanel.BackColor = System.Drawing.Color.White;
			basicPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			basicPanel.CausesValidation = false;
			basicPanel.Controls.Add(this._name);
			basicPanel.Controls.Add(nameLabel);
			basicPanel.Controls.Add(startTimeLabel);
			basicPanel.Controls.Add(stopTimeLabel);
			basicPanel.Controls.Add(this._distance);
			basicPanel.Controls.Add(this._caloriesBurned);
			basicPanel.Controls.Add(totalTimeLabel);
			basicPanel.Controls.Add(caloriesLabel);
			basicPanel.Controls.Add(this._time);
			basicPanel.Controls.Add(this._stopTime);
			basicPanel.Controls.Add(this._startTime);
			basicPanel.Controls.Add(distanceLabel);
			basicPanel.ForeColor = System.Drawing.Color.Black;
			basicPanel.HeaderText = "Basic Information";
			basicPanel.Location = new System.Drawing.Point(3, 3);
			basicPanel.Name = "basicPanel";
			basicPanel.Size = new System.Drawing.Size(720, 149);
			basicPanel.TabIndex = 0;
			basicPanel.Click += new System.EventHandler(this.EditNameAndNotes);
			//
			// _name
			//
			this._name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._name.BackColor = System.Drawing.Color.Transparent;
			this._name.CausesValidation = false;
			this._name.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._name.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._name.Location = new System.Drawing.Point(110, 31);
			this._name.Name = "_name";
			this._name.Size = new System.Drawing.Size(602, 15);
			this._name.TabIndex = 1;
			this._name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._name.Click += new System.EventHandler(this.EditNameAndNotes);
			//
			// _distance
			//
			this._distance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._distance.BackColor = System.Drawing.Color.Transparent;
			this._distance.CausesValidation = false;
			this._distance.Location = new System.Drawing.Point(110, 109);
			this._distance.Name = "_distance";
			this._distance.Size = new System.Drawing.Size(602, 15);
			this._distance.TabIndex = 9;
			this._distance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _caloriesBurned
			//
			this._caloriesBurned.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._caloriesBurned.BackColor = System.Drawing.Color.Transparent;
			this._caloriesBurned.CausesValidation = false;
			this._caloriesBurned.Location = new System.Drawing.Point(110, 129);
			this._caloriesBurned.Name = "_caloriesBurned";
			this._caloriesBurned.Size = new System.Drawing.Size(602, 15);
			this._caloriesBurned.TabIndex = 11;
			this._caloriesBurned.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _time
			//
			this._time.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._time.BackColor = System.Drawing.Color.Transparent;
			this._time.CausesValidation = false;
			this._time.Location = new System.Drawing.Point(110, 89);
			this._time.Name = "_time";
			this._time.Size = new System.Drawing.Size(602, 15);
			this._time.TabIndex = 7;
			this._time.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _stopTime
			//
			this._stopTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._stopTime.BackColor = System.Drawing.Color.Transparent;
			this._stopTime.CausesValidation = false;
			this._stopTime.Location = new System.Drawing.Point(110, 69);
			this._stopTime.Name = "_stopTime";
			this._stopTime.Size = new System.Drawing.Size(602, 15);
			this._stopTime.TabIndex = 5;
			this._stopTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _startTime
			//
			this._startTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._startTime.BackColor = System.Drawing.Color.Transparent;
			this._startTime.CausesValidation = false;
			this._startTime.Location = new System.Drawing.Point(110, 49);
			this._startTime.Name = "_startTime";
			this._startTime.Size = new System.Drawing.Size(602, 15);
			this._startTime.TabIndex = 3;
			this._startTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// notesPanel
			//
			notesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			notesPanel.BackColor = System.Drawing.Color.White;
			notesPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			notesPanel.CausesValidation = false;
			notesPanel.Controls.Add(this._notes);
			notesPanel.ForeColor = System.Drawing.Color.Black;
			notesPanel.HeaderText = "Notes";
			notesPanel.Location = new System.Drawing.Point(4, 394);
			notesPanel.Name = "notesPanel";
			notesPanel.Size = new System.Drawing.Size(720, 131);
			notesPanel.TabIndex = 4;
			notesPanel.Click += new System.EventHandler(this.EditNameAndNotes);
			//
			// _notes
			//
			this._notes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._notes.BackColor = System.Drawing.Color.Transparent;
			this._notes.CausesValidation = false;
			this._notes.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._notes.Location = new System.Drawing.Point(6, 31);
			this._notes.Name = "_notes";
			this._notes.Size = new System.Drawing.Size(706, 92);
			this._notes.TabIndex = 0;
			this._notes.Click += new System.EventHandler(this.EditNameAndNotes);
			//
			// paceSlowestLabel
			//
			paceSlowestLabel.BackColor = System.Drawing.Color.Transparent;
			paceSlowestLabel.CausesValidation = false;
			paceSlowestLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			paceSlowestLabel.Location = new System.Drawing.Point(6, 51);
			paceSlowestLabel.Name = "paceSlowestLabel";
			paceSlowestLabel.Size = new System.Drawing.Size(66, 15);
			paceSlowestLabel.TabIndex = 2;
			paceSlowestLabel.Text = "Slowest:";
			paceSlowestLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// paceFastestLabel
			//
			paceFastestLabel.BackColor = System.Drawing.Color.Transparent;
			paceFastestLabel.CausesValidation = false;
			paceFastestLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			paceFastestLabel.Location = new System.Drawing.Point(6, 71);
			paceFastestLabel.Name = "paceFastestLabel";
			paceFastestLabel.Size = new System.Drawing.Size(66, 15);
			paceFastestLabel.TabIndex = 4;
			paceFastestLabel.Text = "Fastest:";
			paceFastestLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// speedFastestLabel
			//
			speedFastestLabel.BackColor = System.Drawing.Color.Transparent;
			speedFastestLabel.CausesValidation = false;
			speedFastestLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			speedFastestLabel.Location = new System.Drawing.Point(6, 71);
			speedFastestLabel.Name = "speedFastestLabel";
			speedFastestLabel.Size = new System.Drawing.Size(66, 15);
			speedFastestLabel.TabIndex = 4;
			speedFastestLabel.Text = "Fastest:";
			speedFastestLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// speedSlowestLabel
			//
			speedSlowestLabel.BackColor = System.Drawing.Color.Transparent;
			speedSlowestLabel.CausesValidation = false;
			speedSlowestLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			speedSlowestLabel.Location = new System.Drawing.Point(6, 51);
			speedSlowestLabel.Name = "speedSlowestLabel";
			speedSlowestLabel.Size = new System.Drawing.Size(66, 15);
			speedSlowestLabel.TabIndex = 2;
			speedSlowestLabel.Text = "Slowest:";
			speedSlowestLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// speedAverageLabel
			//
			speedAverageLabel.BackColor = System.Drawing.Color.Transparent;
			speedAverageLabel.CausesValidation = false;
			speedAverageLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			speedAverageLabel.Location = new System.Drawing.Point(6, 31);
			speedAverageLabel.Name = "speedAverageLabel";
			speedAverageLabel.Size = new System.Drawing.Size(66, 15);
			speedAverageLabel.TabIndex = 0;
			speedAverageLabel.Text = "Average:";
			speedAverageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// elevationLowestLabel
			//
			elevationLowestLabel.BackColor = System.Drawing.Color.Transparent;
			elevationLowestLabel.CausesValidation = false;
			elevationLowestLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			elevationLowestLabel.Location = new System.Drawing.Point(6, 93);
			elevationLowestLabel.Name = "elevationLowestLabel";
			elevationLowestLabel.Size = new System.Drawing.Size(86, 15);
			elevationLowestLabel.TabIndex = 6;
			elevationLowestLabel.Text = "Lowest Point:";
			elevationLowestLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// elevationHighestLabel
			//
			elevationHighestLabel.BackColor = System.Drawing.Color.Transparent;
			elevationHighestLabel.CausesValidation = false;
			elevationHighestLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			elevationHighestLabel.Location = new System.Drawing.Point(6, 113);
			elevationHighestLabel.Name = "elevationHighestLabel";
			elevationHighestLabel.Size = new System.Drawing.Size(86, 15);
			elevationHighestLabel.TabIndex = 8;
			elevationHighestLabel.Text = "Highest Point:";
			elevationHighestLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// controlsPanel
			//
			controlsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			controlsPanel.BackColor = System.Drawing.Color.White;
			controlsPanel.CausesValidation = false;
			controlsPanel.Controls.Add(showReportButton);
			controlsPanel.Controls.Add(editNameAndNotesButton);
			controlsPanel.Controls.Add(copyToClipboardButton);
			controlsPanel.ForeColor = System.Drawing.Color.Black;
			controlsPanel.HeaderText = "Summary Controls";
			controlsPanel.Location = new System.Drawing.Point(-1, 546);
			controlsPanel.Name = "controlsPanel";
			controlsPanel.Size = new System.Drawing.Size(728, 64);
			controlsPanel.TabIndex = 6;
			//
			// showReportButton
			//
			showReportButton.CausesValidation = false;
			showReportButton.Location = new System.Drawing.Point(237, 31);
			showReportButton.Name = "showReportButton";
			showReportButton.Size = new System.Drawing.Size(221, 25);
			showReportButton.TabIndex = 1;
			showReportButton.Text = "Show Report...";
			showReportButton.UseVisualStyleBackColor = true;
			showReportButton.Click += new System.EventHandler(this.ShowReport);
			//
			// editNameAndNotesButton
			//
			editNameAndNotesButton.CausesValidation = false;
			editNameAndNotesButton.Location = new System.Drawing.Point(10, 31);
			editNameAndNotesButton.Name = "editNameAndNotesButton";
			editNameAndNotesButton.Size = new System.Drawing.Size(221, 25);
			editNameAndNotesButton.TabIndex = 0;
			editNameAndNotesButton.Text = "Edit Run Name and Notes...";
			editNameAndNotesButton.UseVisualStyleBackColor = true;
			editNameAndNotesButton.Click += new System.EventHandler(this.EditNameAndNotes);
			//
			// copyToClipboardButton
			//
			copyToClipboardButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			copyToClipboardButton.CausesValidation = false;
			copyToClipboardButton.Location = new System.Drawing.Point(464, 31);
			copyToClipboardButton.Name = "copyToClipboardButton";
			copyToClipboardButton.Size = new System.Drawing.Size(256, 25);
			copyToClipboardButton.TabIndex = 2;
			copyToClipboardButton.Text = "Copy to Clipboard";
			copyToClipboardButton.UseVisualStyleBackColor = true;
			copyToClipboardButton.Click += new System.EventHandler(this.CopyToClipboard);
			//
			// elevationAverageLabel
			//
			elevationAverageLabel.BackColor = System.Drawing.Color.Transparent;
			elevationAverageLabel.CausesValidation = false;
			elevationAverageLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			elevationAverageLabel.Location = new System.Drawing.Point(6, 71);
			elevationAverageLabel.Name = "elevationAverageLabel";
			elevationAverageLabel.Size = new System.Drawing.Size(86, 15);
			elevationAverageLabel.TabIndex = 4;
			elevationAverageLabel.Text = "Average:";
			elevationAverageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// cadenceMaxLabel
			//
			cadenceMaxLabel.BackColor = System.Drawing.Color.Transparent;
			cadenceMaxLabel.CausesValidation = false;
			cadenceMaxLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			cadenceMaxLabel.Location = new System.Drawing.Point(6, 71);
			cadenceMaxLabel.Name = "cadenceMaxLabel";
			cadenceMaxLabel.Size = new System.Drawing.Size(66, 15);
			cadenceMaxLabel.TabIndex = 4;
			cadenceMaxLabel.Text = "Maximum:";
			cadenceMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// cadenceAverageLabel
			//
			cadenceAverageLabel.BackColor = System.Drawing.Color.Transparent;
			cadenceAverageLabel.CausesValidation = false;
			cadenceAverageLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			cadenceAverageLabel.Location = new System.Drawing.Point(6, 31);
			cadenceAverageLabel.Name = "cadenceAverageLabel";
			cadenceAverageLabel.Size = new System.Drawing.Size(66, 15);
			cadenceAverageLabel.TabIndex = 0;
			cadenceAverageLabel.Text = "Average:";
			cadenceAverageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// cadenceMinLabel
			//
			cadenceMinLabel.BackColor = System.Drawing.Color.Transparent;
			cadenceMinLabel.CausesValidation = false;
			cadenceMinLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			cadenceMinLabel.Location = new System.Drawing.Point(6, 51);
			cadenceMinLabel.Name = "cadenceMinLabel";
			cadenceMinLabel.Size = new System.Drawing.Size(66, 15);
			cadenceMinLabel.TabIndex = 2;
			cadenceMinLabel.Text = "Minimum:";
			cadenceMinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// _paceAverage
			//
			this._paceAverage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._paceAverage.BackColor = System.Drawing.Color.Transparent;
			this._paceAverage.CausesValidation = false;
			this._paceAverage.Location = new System.Drawing.Point(78, 31);
			this._paceAverage.Name = "_paceAverage";
			this._paceAverage.Size = new System.Drawing.Size(89, 15);
			this._paceAverage.TabIndex = 1;
			this._paceAverage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _elevationDescent
			//
			this._elevationDescent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._elevationDescent.BackColor = System.Drawing.Color.Transparent;
			this._elevationDescent.CausesValidation = false;
			this._elevationDescent.Location = new System.Drawing.Point(95, 51);
			this._elevationDescent.Name = "_elevationDescent";
			this._elevationDescent.Size = new System.Drawing.Size(614, 15);
			this._elevationDescent.TabIndex = 3;
			this._elevationDescent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// pacePanel
			//
			this.pacePanel.BackColor = System.Drawing.Color.White;
			this.pacePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pacePanel.CausesValidation = false;
			this.pacePanel.Controls.Add(this._paceFastest);
			this.pacePanel.Controls.Add(paceFastestLabel);
			this.pacePanel.Controls.Add(this._paceSlowest);
			this.pacePanel.Controls.Add(paceSlowestLabel);
			this.pacePanel.Controls.Add(this._paceAverage);
			this.pacePanel.Controls.Add(paceAverageLabel);
			this.pacePanel.ForeColor = System.Drawing.Color.Black;
			this.pacePanel.HeaderText = "Pace";
			this.pacePanel.Location = new System.Drawing.Point(3, 158);
			this.pacePanel.Name = "pacePanel";
			this.pacePanel.Size = new System.Drawing.Size(175, 92);
			this.pacePanel.TabIndex = 1;
			//
			// _paceFastest
			//
			this._paceFastest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._paceFastest.BackColor = System.Drawing.Color.Transparent;
			this._paceFastest.CausesValidation = false;
			this._paceFastest.Location = new System.Drawing.Point(78, 71);
			this._paceFastest.Name = "_paceFastest";
			this._paceFastest.Size = new System.Drawing.Size(89, 15);
			this._paceFastest.TabIndex = 5;
			this._paceFastest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._paceFastest.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleLabelMouseClick);
			this._paceFastest.MouseEnter += new System.EventHandler(this.HandleLabelMouseEnter);
			this._paceFastest.MouseLeave += new System.EventHandler(this.HandleLabelMouseLeave);
			//
			// _paceSlowest
			//
			this._paceSlowest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._paceSlowest.BackColor = System.Drawing.Color.Transparent;
			this._paceSlowest.CausesValidation = false;
			this._paceSlowest.Location = new System.Drawing.Point(78, 51);
			this._paceSlowest.Name = "_paceSlowest";
			this._paceSlowest.Size = new System.Drawing.Size(89, 15);
			this._paceSlowest.TabIndex = 3;
			this._paceSlowest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._paceSlowest.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleLabelMouseClick);
			this._paceSlowest.MouseEnter += new System.EventHandler(this.HandleLabelMouseEnter);
			this._paceSlowest.MouseLeave += new System.EventHandler(this.HandleLabelMouseLeave);
			//
			// _elevationClimb
			//
			this._elevationClimb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._elevationClimb.BackColor = System.Drawing.Color.Transparent;
			this._elevationClimb.CausesValidation = false;
			this._elevationClimb.Location = new System.Drawing.Point(95, 31);
			this._elevationClimb.Name = "_elevationClimb";
			this._elevationClimb.Size = new System.Drawing.Size(614, 15);
			this._elevationClimb.TabIndex = 1;
			this._elevationClimb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _heartRateAverage
			//
			this._heartRateAverage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._heartRateAverage.BackColor = System.Drawing.Color.Transparent;
			this._heartRateAverage.CausesValidation = false;
			this._heartRateAverage.Location = new System.Drawing.Point(78, 31);
			this._heartRateAverage.Name = "_heartRateAverage";
			this._heartRateAverage.Size = new System.Drawing.Size(91, 15);
			this._heartRateAverage.TabIndex = 1;
			this._heartRateAverage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _heartRateMax
			//
			this._heartRateMax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._heartRateMax.BackColor = System.Drawing.Color.Transparent;
			this._heartRateMax.CausesValidation = false;
			this._heartRateMax.Location = new System.Drawing.Point(78, 71);
			this._heartRateMax.Name = "_heartRateMax";
			this._heartRateMax.Size = new System.Drawing.Size(91, 15);
			this._heartRateMax.TabIndex = 5;
			this._heartRateMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._heartRateMax.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleLabelMouseClick);
			this._heartRateMax.MouseEnter += new System.EventHandler(this.HandleLabelMouseEnter);
			this._heartRateMax.MouseLeave += new System.EventHandler(this.HandleLabelMouseLeave);
			//
			// _heartRateMin
			//
			this._heartRateMin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._heartRateMin.BackColor = System.Drawing.Color.Transparent;
			this._heartRateMin.CausesValidation = false;
			this._heartRateMin.Location = new System.Drawing.Point(78, 51);
			this._heartRateMin.Name = "_heartRateMin";
			this._heartRateMin.Size = new System.Drawing.Size(91, 15);
			this._heartRateMin.TabIndex = 3;
			this._heartRateMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._heartRateMin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleLabelMouseClick);
			this._heartRateMin.MouseEnter += new System.EventHandler(this.HandleLabelMouseEnter);
			this._heartRateMin.MouseLeave += new System.EventHandler(this.HandleLabelMouseLeave);
			//
			// speedPanel
			//
			this.speedPanel.BackColor = System.Drawing.Color.White;
			this.speedPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.speedPanel.CausesValidation = false;
			this.speedPanel.Controls.Add(this._speedFastest);
			this.speedPanel.Controls.Add(speedFastestLabel);
			this.speedPanel.Controls.Add(this._speedSlowest);
			this.speedPanel.Controls.Add(speedSlowestLabel);
			this.speedPanel.Controls.Add(this._speedAverage);
			this.speedPanel.Controls.Add(speedAverageLabel);
			this.speedPanel.ForeColor = System.Drawing.Color.Black;
			this.speedPanel.HeaderText = "Speed";
			this.speedPanel.Location = new System.Drawing.Point(184, 158);
			this.speedPanel.Name = "speedPanel";
			this.speedPanel.Size = new System.Drawing.Size(175, 92);
			this.speedPanel.TabIndex = 2;
			//
			// _speedFastest
			//
			this._speedFastest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._speedFastest.BackColor = System.Drawing.Color.Transparent;
			this._speedFastest.CausesValidation = false;
			this._speedFastest.Location = new System.Drawing.Point(78, 71);
			this._speedFastest.Name = "_speedFastest";
			this._speedFastest.Size = new System.Drawing.Size(89, 15);
			this._speedFastest.TabIndex = 5;
			this._speedFastest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._speedFastest.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleLabelMouseClick);
			this._speedFastest.MouseEnter += new System.EventHandler(this.HandleLabelMouseEnter);
			this._speedFastest.MouseLeave += new System.EventHandler(this.HandleLabelMouseLeave);
			//
			// _speedSlowest
			//
			this._speedSlowest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._speedSlowest.BackColor = System.Drawing.Color.Transparent;
			this._speedSlowest.CausesValidation = false;
			this._speedSlowest.Location = new System.Drawing.Point(78, 51);
			this._speedSlowest.Name = "_speedSlowest";
			this._speedSlowest.Size = new System.Drawing.Size(89, 15);
			this._speedSlowest.TabIndex = 3;
			this._speedSlowest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._speedSlowest.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleLabelMouseClick);
			this._speedSlowest.MouseEnter += new System.EventHandler(this.HandleLabelMouseEnter);
			this._speedSlowest.MouseLeave += new System.EventHandler(this.HandleLabelMouseLeave);
			//
			// _speedAverage
			//
			this._speedAverage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._speedAverage.BackColor = System.Drawing.Color.Transparent;
			this._speedAverage.CausesValidation = false;
			this._speedAverage.Location = new System.Drawing.Point(78, 31);
			this._speedAverage.Name = "_speedAverage";
			this._speedAverage.Size = new System.Drawing.Size(89, 15);
			this._speedAverage.TabIndex = 1;
			this._speedAverage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// heartRatePanel
			//
			this.heartRatePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.heartRatePanel.BackColor = System.Drawing.Color.White;
			this.heartRatePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.heartRatePanel.CausesValidation = false;
			this.heartRatePanel.Controls.Add(heartRateMaxLabel);
			this.heartRatePanel.Controls.Add(heartRateAverageLabel);
			this.heartRatePanel.Controls.Add(this._heartRateMax);
			this.heartRatePanel.Controls.Add(this._heartRateAverage);
			this.heartRatePanel.Controls.Add(heartRateMinLabel);
			this.heartRatePanel.Controls.Add(this._heartRateMin);
			this.heartRatePanel.ForeColor = System.Drawing.Color.Black;
			this.heartRatePanel.HeaderText = "Heart Rate";
			this.heartRatePanel.Location = new System.Drawing.Point(546, 158);
			this.heartRatePanel.Name = "heartRatePanel";
			this.heartRatePanel.Size = new System.Drawing.Size(177, 92);
			this.heartRatePanel.TabIndex = 3;
			//
			// elevationPanel
			//
			this.elevationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.elevationPanel.BackColor = System.Drawing.Color.White;
			this.elevationPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.elevationPanel.CausesValidation = false;
			this.elevationPanel.Controls.Add(this._elevationAverage);
			this.elevationPanel.Controls.Add(elevationAverageLabel);
			this.elevationPanel.Controls.Add(elevationHighestLabel);
			this.elevationPanel.Controls.Add(this._elevationHighest);
			this.elevationPanel.Controls.Add(elevationLowestLabel);
			this.elevationPanel.Controls.Add(this._elevationLowest);
			this.elevationPanel.Controls.Add(this._elevationClimb);
			this.elevationPanel.Controls.Add(elevationClimbLabel);
			this.elevationPanel.Controls.Add(elevationDescentLabel);
			this.elevationPanel.Controls.Add(this._elevationDescent);
			this.elevationPanel.ForeColor = System.Drawing.Color.Black;
			this.elevationPanel.HeaderText = "Elevation";
			this.elevationPanel.Location = new System.Drawing.Point(4, 256);
			this.elevationPanel.Name = "elevationPanel";
			this.elevationPanel.Size = new System.Drawing.Size(720, 132);
			this.elevationPanel.TabIndex = 5;
			//
			// _elevationAverage
			//
			this._elevationAverage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._elevationAverage.BackColor = System.Drawing.Color.Transparent;
			this._elevationAverage.CausesValidation = false;
			this._elevationAverage.Location = new System.Drawing.Point(95, 71);
			this._elevationAverage.Name = "_elevationAverage";
			this._elevationAverage.Size = new System.Drawing.Size(614, 15);
			this._elevationAverage.TabIndex = 5;
			this._elevationAverage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _elevationHighest
			//
			this._elevationHighest.AutoEllipsis = true;
			this._elevationHighest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._elevationHighest.BackColor = System.Drawing.Color.Transparent;
			this._elevationHighest.CausesValidation = false;
			this._elevationHighest.Location = new System.Drawing.Point(95, 113);
			this._elevationHighest.Name = "_elevationHighest";
			this._elevationHighest.Size = new System.Drawing.Size(614, 15);
			this._elevationHighest.TabIndex = 9;
			this._elevationHighest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _elevationLowest
			//
			this._elevationLowest.AutoEllipsis = true;
			this._elevationLowest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._elevationLowest.BackColor = System.Drawing.Color.Transparent;
			this._elevationLowest.CausesValidation = false;
			this._elevationLowest.Location = new System.Drawing.Point(95, 93);
			this._elevationLowest.Name = "_elevationLowest";
			this._elevationLowest.Size = new System.Drawing.Size(614, 15);
			this._elevationLowest.TabIndex = 7;
			this._elevationLowest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cadencePanel
			//
			this.cadencePanel.BackColor = System.Drawing.Color.White;
			this.cadencePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cadencePanel.CausesValidation = false;
			this.cadencePanel.Controls.Add(cadenceMaxLabel);
			this.cadencePanel.Controls.Add(cadenceAverageLabel);
			this.cadencePanel.Controls.Add(this._cadenceMax);
			this.cadencePanel.Controls.Add(this._cadenceAverage);
			this.cadencePanel.Controls.Add(cadenceMinLabel);
			this.cadencePanel.Controls.Add(this._cadenceMin);
			this.cadencePanel.ForeColor = System.Drawing.Color.Black;
			this.cadencePanel.HeaderText = "Cadence";
			this.cadencePanel.Location = new System.Drawing.Point(365, 158);
			this.cadencePanel.Name = "cadencePanel";
			this.cadencePanel.Size = new System.Drawing.Size(175, 92);
			this.cadencePanel.TabIndex = 7;
			//
			// _cadenceMax
			//
			this._cadenceMax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._cadenceMax.BackColor = System.Drawing.Color.Transparent;
			this._cadenceMax.CausesValidation = false;
			this._cadenceMax.Location = new System.Drawing.Point(78, 71);
			this._cadenceMax.Name = "_cadenceMax";
			this._cadenceMax.Size = new System.Drawing.Size(85, 15);
			this._cadenceMax.TabIndex = 5;
			this._cadenceMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cadenceMax.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleLabelMouseClick);
			this._cadenceMax.MouseEnter += new System.EventHandler(this.HandleLabelMouseEnter);
			this._cadenceMax.MouseLeave += new System.EventHandler(this.HandleLabelMouseLeave);
			//
			// _cadenceAverage
			//
			this._cadenceAverage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._cadenceAverage.BackColor = System.Drawing.Color.Transparent;
			this._cadenceAverage.CausesValidation = false;
			this._cadenceAverage.Location = new System.Drawing.Point(78, 31);
			this._cadenceAverage.Name = "_cadenceAverage";
			this._cadenceAverage.Size = new System.Drawing.Size(85, 15);
			this._cadenceAverage.TabIndex = 1;
			this._cadenceAverage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _cadenceMin
			//
			this._cadenceMin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this._cadenceMin.BackColor = System.Drawing.Color.Transparent;
			this._cadenceMin.CausesValidation = false;
			this._cadenceMin.Location = new System.Drawing.Point(78, 51);
			this._cadenceMin.Name = "_cadenceMin";
			this._cadenceMin.Size = new System.Drawing.Size(85, 15);
			this._cadenceMin.TabIndex = 3;
			this._cadenceMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cadenceMin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleLabelMouseClick);
			this._cadenceMin.MouseEnter += new System.EventHandler(this.HandleLabelMouseEnter);
			this._cadenceMin.MouseLeave += new System.EventHandler(this.HandleLabelMouseLeave);
			//
			// RunSummary
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.cadencePanel);
			this.Controls.Add(controlsPanel);
			this.Controls.Add(this.elevationPanel);
			this.Controls.Add(notesPanel);
			this.Controls.Add(this.heartRatePanel);
			this.Controls.Add(this.speedPanel);
			this.Controls.Add(basicPanel);
			this.Controls.Add(this.pacePanel);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "RunSummary";
			this.Size = new System.Drawing.Size(726, 610);
			basicPanel.ResumeLayout(false);
			notesPanel.ResumeLayout(false);
			controlsPanel.ResumeLayout(false);
			this.pacePanel.ResumeLayout(false);
			this.speedPanel.ResumeLayout(false);
			this.heartRatePanel.ResumeLayout(false);
			this.elevationPanel.ResumeLayout(false);
			this.cadencePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion 
	}
}
