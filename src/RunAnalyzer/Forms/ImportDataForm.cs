/*
 * Lets the user choose a data source, a date range and import options, then imports runs into the
 * active database. Each source button builds an importer and passes it to Import. Import checks
 * the dates, gets online authorization when the importer needs it, copies the form's options onto
 * the importer and runs it through ImportStatusForm. OnLoad stacks the source panels under the tab
 * strip and restores the last source and options from Program.Configuration. OnClosing stores the
 * options back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core;
using Core.Controls;
using Core.Forms;
using Core.Networking;
using Core.Extensions;
using RunAnalyzer.Data;
using RunAnalyzer.Importers;
using RunAnalyzer.Models;

namespace RunAnalyzer.Forms
{
	public class ImportDataForm : ModalForm
	{
		#region Private Fields

		private IContainer components;
		private OpenFileDialog _openRunKeeperFileDialog;
		private DateTimePicker _stopDate;
		private DateTimePicker _startDate;
		private CheckBox _includeNonRunningActivities;
		private OpenFileDialog _openRunAnalyzerFileDialog;
		/// <summary>
		/// Tab indexes 0 to 3 follow the order of the Tabs array set in InitializeComponent; OnLoad
		/// and its tab handler map these indexes to data source IDs, so reordering tabs means
		/// updating both.
		/// </summary>
		private TabStrip _tabStrip;
		private GroupPanel _tabPanel;
		private Panel _runAnalyzerPanel;
		private Panel _runKeeperPanel;
		private Panel _fitbitPanel;
		private Panel _garminPanel;
		/// <summary>
		/// Multiselect is on, so ImportGarminData passes FileNames, every chosen file, rather than
		/// a single FileName.
		/// </summary>
		private OpenFileDialog _openTcxGpxFileDialog;
		private Button filesButton;
		private CheckBox _allowUpdates;

		#endregion

		#region Constructor

		public ImportDataForm()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Only moves the start back to RunBase.MinStartTime, which OnLoad also sets as the
		/// picker's MinDate; the stop date is left as it is.
		/// </summary>
		private void AllDates(object sender, EventArgs e)
		{
			this._startDate.Value = RunBase.MinStartTime;
		}
		private void DownloadGarminData(object sender, EventArgs e)
		{
			new WebRequestor("https://connect.garmin.com/modern/activities").LaunchBrowser();
		}
		private void DownloadGarminDataHowTo(object sender, EventArgs e)
		{
			new WebRequestor("https://support.garmin.com/en-US/?faq=W1TvTPW8JZ6LfJSfK512Q8").LaunchBrowser();
		}
		private void DownloadRunKeeperData(object sender, EventArgs e)
		{
			new WebRequestor("https://runkeeper.com/exportData").LaunchBrowser();
		}
		/// <summary>
		/// Takes ownership of the importer and disposes it before returning, including when the
		/// dates are rejected or authorization is declined.
		/// </summary>
		private void Import(ImporterBase importer)
		{
			if (this._stopDate.Value < this._startDate.Value)
			{
				this.ShowError("The stop date for importing data cannot be before the start date.");
				importer?.Dispose();
				return;
			}

			// get/update the authorization
			if (importer.Authorizer != null)
			{
				if (this.ShowMessageBox($"The {importer.Name} importer requires online authorization from you to access your data. {AppInfo.Title} will now open {importer.Name} in your web browser so that you can complete this authorization. Once this is finished, you may continue importing your data. Would you like to do this now?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Any result other than OK from the authorization wait form drops the
					// importer, so the import block below is skipped.
					if (Program.UseForm(new OAuthAuthorizerWaitForm("Waiting for " + importer.Name + " Authorization", importer.Authorizer), true) != DialogResult.OK)
					{
						importer?.Dispose();
						importer = null;
					}
				}
				else
				{
					importer?.Dispose();
					importer = null;
				}
			}

			// import the data
			if (importer != null)
			{
				try
				{
					this.ShowWaitCursor(() =>
					{
						// Access is requested before the options are copied and before the status
						// form runs the import.
						importer.Authorizer?.RequestAccess(true);
						importer.DateRange = (this._startDate.Value, this._stopDate.Value);
						importer.IncludeNonRunningActivities = this._includeNonRunningActivities.Checked;
						importer.AllowUpdates = this._allowUpdates.Checked;

						// show the status form
						DialogResult result = Program.UseForm(new ImportStatusForm(importer), true);
						// An OK result with zero imports is turned into an Errors entry: with no
						// duplicates the data had nothing new, otherwise everything was already
						// imported. A cancelled import clears its errors, so ShowErrors shows
						// nothing.
						if (result == DialogResult.OK)
						{
							if (importer.ImportCount == 0)
							{
								if (importer.DuplicateCount == 0)
									importer.Errors.Add("The requested " + importer.Name + " data does not contain any new activity information.");
								else
									importer.Errors.Add("All activity information in the " + importer.Name + " data was previously imported and was skipped.");
							}
							else if (Program.ActiveDatabase.ActiveRun == null)
								Program.SetActiveRun(null);
						}
						else if (result == DialogResult.Cancel)
							importer.Errors.Clear();
					});
				}
				catch (Exception exception)
				{
					// an exception was thrown down the line somewhere
					importer.Errors.Add(exception);
				}

				// show errors from the import process, if any
				this.ShowErrors(importer.Errors);
				// Reached only when an importer ran, so rejected dates or declined authorization
				// leave the form open for another try.
				this.DialogResult = DialogResult.OK;
			}

			// dispose of the importer
			importer?.Dispose();
			importer = null;
		}
		private void ImportFitbitData(object sender, EventArgs e)
		{
			this.Import(new FitbitImporter());
		}
		private void ImportGarminData(object sender, EventArgs e)
		{
			if (this._openTcxGpxFileDialog.ShowDialog(this) == DialogResult.OK)
				this.Import(new FileImporter(this._openTcxGpxFileDialog.FileNames, DataSourceIDs.Garmin));
		}
		private void ImportRunAnalyzerData(object sender, EventArgs e)
		{
			// The chosen path is compared with the open database's file name ignoring case, and a
			// match is refused before any Database is opened on it.
			if (this._openRunAnalyzerFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// check to see if attempting to import from same db as currently opened one
				if (this._openRunAnalyzerFileDialog.FileName.Equals(Program.ActiveDatabase.FileName, StringComparison.OrdinalIgnoreCase))
				{
					this.ShowError("The selected database to import from is the same as the currently opened one. Please choose a different database file.");
					return;
				}

				// do import
				this.ShowWaitCursor(() =>
				{
					try
					{
						// A failure while opening the chosen file as a Database is reported by the
						// catch below, and Import never runs.
						this.Import(new RunAnalyzerImporter(new Database(this._openRunAnalyzerFileDialog.FileName)));
					}
					catch (Exception exception)
					{
						this.ShowException(exception, "The run database file could not opened.");
					}
				});
			}
		}
		private void ImportRunKeeperData(object sender, EventArgs e)
		{
			if (this._openRunKeeperFileDialog.ShowDialog(this) == DialogResult.OK)
				this.Import(new RunKeeperImporter(this._openRunKeeperFileDialog.FileName));
		}
		/// <summary>
		/// Saves both option check boxes so OnLoad can restore them the next time the form opens.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// remember last options
			Program.Configuration.ImportNonRunningActivities = this._includeNonRunningActivities.Checked;
			Program.Configuration.ImportAllowUpdates = this._allowUpdates.Checked;

			// base
			base.OnClosing(e);
		}
		protected override void OnLoad(EventArgs e)
		{
			// base
			base.OnLoad(e);
			if (Constants.IsRunMode)
			{
				// set locations/etc of panes for switching
				Panel[] panels = { this._fitbitPanel, this._garminPanel, this._runKeeperPanel, this._runAnalyzerPanel };
				// Every source panel is moved to the RunKeeper panel's location so they overlap,
				// and SetAutoControls receives them in the same order as the tab names.
				panels.Enum(c => c.Location = this._runKeeperPanel.Location);
				this._tabStrip.SetAutoControls(panels);

				// set default values
				this._startDate.MinDate = RunBase.MinStartTime;
				// Value gets today's date first, then MaxDate takes the same value, so the stop
				// date defaults to today and cannot go past it.
				this._stopDate.MaxDate = this._stopDate.Value = DateTime.Now.Date;

				// set callback to change start date based on import source
				this._tabStrip.ActiveTabChanged += ts =>
				{
					// update last importer ID
					Program.Configuration.LastImporter = ts.ActiveTab switch
					{
						0 => DataSourceIDs.Fitbit,
						1 => DataSourceIDs.Garmin,
						2 => DataSourceIDs.RunKeeper,
						_ => DataSourceIDs.Unknown,
					};

					// update start date
					DateTime lastImported = Program.ActiveDatabase.GetLastImportedRunTime(Program.Configuration.LastImporter);
					// Starts on the day after the last imported run: a run at 18:30 on day D gives
					// midnight of day D+1. When the last time equals RunBase.MinStartTime, no day
					// is added.
					this._startDate.Value = lastImported.AddDays(lastImported == RunBase.MinStartTime ? 0 : 1).Date;
				};

				// set the active tab last importer used
				switch (Program.Configuration.LastImporter)
				{
					// Maps the stored source back to a tab. Unknown is stored while the last tab
					// (index 3) is active, and it and any other value fall to tab 0.
					case DataSourceIDs.Garmin: this._tabStrip.ActiveTab = 1; break;
					case DataSourceIDs.RunKeeper: this._tabStrip.ActiveTab = 2; break;
					default: this._tabStrip.ActiveTab = 0; break;
				}

				// last run options used
				this._includeNonRunningActivities.Checked = Program.Configuration.ImportNonRunningActivities;
				this._allowUpdates.Checked = Program.Configuration.ImportAllowUpdates;
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout. The panel locations set here are replaced in OnLoad, and the source
		/// buttons' Click events are wired to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportDataForm));
			Core.Controls.GroupPanel dateRangePanel = new Core.Controls.GroupPanel();
			this._allowUpdates = new System.Windows.Forms.CheckBox();
			System.Windows.Forms.Button allDatesButton = new System.Windows.Forms.Button();
			this._includeNonRunningActivities = new System.Windows.Forms.CheckBox();
			this._stopDate = new System.Windows.Forms.DateTimePicker();
			System.Windows.Forms.Label stopDateLabel = new System.Windows.Forms.Label();
			this._startDate = new System.Windows.Forms.DateTimePicker();
			System.Windows.Forms.Label startDateLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label importInstructions = new System.Windows.Forms.Label();
			this.filesButton = new System.Windows.Forms.Button();
			this._runAnalyzerPanel = new System.Windows.Forms.Panel();
			System.Windows.Forms.PictureBox runAnalyzerLogo = new System.Windows.Forms.PictureBox();
			System.Windows.Forms.Label runAnalyzerInstructions = new System.Windows.Forms.Label();
			System.Windows.Forms.Button runAnalyzerChooseFileButton = new System.Windows.Forms.Button();
			this._runKeeperPanel = new System.Windows.Forms.Panel();
			System.Windows.Forms.Button runKeeperExportButton = new System.Windows.Forms.Button();
			System.Windows.Forms.PictureBox runKeeperLogo = new System.Windows.Forms.PictureBox();
			System.Windows.Forms.Button runKeeperChooseFileButton = new System.Windows.Forms.Button();
			System.Windows.Forms.Label runKeeperInstructions2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label runKeeperInstructions1 = new System.Windows.Forms.Label();
			this._fitbitPanel = new System.Windows.Forms.Panel();
			System.Windows.Forms.PictureBox fitbitLogo = new System.Windows.Forms.PictureBox();
			System.Windows.Forms.Label fitbitInstruction = new System.Windows.Forms.Label();
			System.Windows.Forms.Button fitbitAuthorizeButton = new System.Windows.Forms.Button();
			this._tabPanel = new Core.Controls.GroupPanel();
			this._garminPanel = new System.Windows.Forms.Panel();
			System.Windows.Forms.Button garminLearnHowButton = new System.Windows.Forms.Button();
			System.Windows.Forms.PictureBox garminLogo = new System.Windows.Forms.PictureBox();
			System.Windows.Forms.Label garminInstructions2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Button garminExportButton = new System.Windows.Forms.Button();
			System.Windows.Forms.Label garminInstructions = new System.Windows.Forms.Label();
			System.Windows.Forms.Button garminChooseFileButton = new System.Windows.Forms.Button();
			this._tabStrip = new Core.Controls.TabStrip();
			this._openRunKeeperFileDialog = new System.Windows.Forms.OpenFileDialog();
			this._openRunAnalyzerFileDialog = new System.Windows.Forms.OpenFileDialog();
			this._openTcxGpxFileDialog = new System.Windows.Forms.OpenFileDialog();
			dateRangePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(runAnalyzerLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(runKeeperLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(fitbitLogo)).BeginInit();
			this._tabPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(garminLogo)).BeginInit();
			this._runAnalyzerPanel.SuspendLayout();
			this._runKeeperPanel.SuspendLayout();
			this._fitbitPanel.SuspendLayout();
			this._garminPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// runKeeperLogo
			// 
			runKeeperLogo.Image = global::RunAnalyzer.Properties.Resources.ASICS;
			runKeeperLogo.Location = new System.Drawing.Point(0, 0);
			runKeeperLogo.Name = "runKeeperLogo";
			runKeeperLogo.Size = new System.Drawing.Size(32, 32);
			runKeeperLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			runKeeperLogo.TabIndex = int.MaxValue;
			runKeeperLogo.TabStop = false;
			// 
			// runKeeperInstructions2
			// 
			runKeeperInstructions2.AutoSize = true;
			runKeeperInstructions2.BackColor = System.Drawing.Color.Transparent;
			runKeeperInstructions2.CausesValidation = false;
			runKeeperInstructions2.ForeColor = System.Drawing.Color.Black;
			runKeeperInstructions2.Location = new System.Drawing.Point(326, 42);
			runKeeperInstructions2.Name = "runKeeperInstructions2";
			runKeeperInstructions2.Size = new System.Drawing.Size(54, 15);
			runKeeperInstructions2.TabIndex = 2;
			runKeeperInstructions2.Text = "and then";
			// 
			// dateRangePanel
			// 
			dateRangePanel.BackColor = System.Drawing.Color.White;
			dateRangePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			dateRangePanel.CausesValidation = false;
			dateRangePanel.Controls.Add(this._allowUpdates);
			dateRangePanel.Controls.Add(allDatesButton);
			dateRangePanel.Controls.Add(this._includeNonRunningActivities);
			dateRangePanel.Controls.Add(this._stopDate);
			dateRangePanel.Controls.Add(stopDateLabel);
			dateRangePanel.Controls.Add(this._startDate);
			dateRangePanel.Controls.Add(startDateLabel);
			dateRangePanel.Controls.Add(importInstructions);
			dateRangePanel.Controls.Add(this.filesButton);
			dateRangePanel.ForeColor = System.Drawing.Color.Black;
			dateRangePanel.HeaderText = "Choose the Start and Stop Dates for Runs to Import and Other Options";
			dateRangePanel.Location = new System.Drawing.Point(13, 12);
			dateRangePanel.Name = "dateRangePanel";
			dateRangePanel.Size = new System.Drawing.Size(714, 129);
			dateRangePanel.TabIndex = 0;
			// 
			// _allowUpdates
			// 
			this._allowUpdates.AutoSize = true;
			this._allowUpdates.BackColor = System.Drawing.Color.Transparent;
			this._allowUpdates.CausesValidation = false;
			this._allowUpdates.Location = new System.Drawing.Point(317, 104);
			this._allowUpdates.Name = "_allowUpdates";
			this._allowUpdates.Size = new System.Drawing.Size(281, 19);
			this._allowUpdates.TabIndex = 7;
			this._allowUpdates.Text = "Allow Updates to Existing Runs (Re-Importation)";
			this._allowUpdates.UseVisualStyleBackColor = false;
			// 
			// allDatesButton
			// 
			allDatesButton.CausesValidation = false;
			allDatesButton.Location = new System.Drawing.Point(274, 66);
			allDatesButton.Name = "allDatesButton";
			allDatesButton.Size = new System.Drawing.Size(47, 23);
			allDatesButton.TabIndex = 3;
			allDatesButton.Text = "ALL";
			allDatesButton.UseVisualStyleBackColor = true;
			allDatesButton.Click += new System.EventHandler(this.AllDates);
			// 
			// _includeNonRunningActivities
			// 
			this._includeNonRunningActivities.AutoSize = true;
			this._includeNonRunningActivities.BackColor = System.Drawing.Color.Transparent;
			this._includeNonRunningActivities.CausesValidation = false;
			this._includeNonRunningActivities.Location = new System.Drawing.Point(6, 104);
			this._includeNonRunningActivities.Name = "_includeNonRunningActivities";
			this._includeNonRunningActivities.Size = new System.Drawing.Size(305, 19);
			this._includeNonRunningActivities.TabIndex = 6;
			this._includeNonRunningActivities.Text = "Include Non-Running Activities (In Addition to Runs)";
			this._includeNonRunningActivities.UseVisualStyleBackColor = false;
			// 
			// _stopDate
			// 
			this._stopDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._stopDate.CalendarMonthBackground = System.Drawing.Color.White;
			this._stopDate.CalendarTitleForeColor = System.Drawing.Color.Black;
			this._stopDate.CausesValidation = false;
			this._stopDate.Location = new System.Drawing.Point(504, 66);
			this._stopDate.Name = "_stopDate";
			this._stopDate.Size = new System.Drawing.Size(200, 23);
			this._stopDate.TabIndex = 5;
			// 
			// stopDateLabel
			// 
			stopDateLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			stopDateLabel.AutoSize = true;
			stopDateLabel.BackColor = System.Drawing.Color.Transparent;
			stopDateLabel.CausesValidation = false;
			stopDateLabel.ForeColor = System.Drawing.Color.Black;
			stopDateLabel.Location = new System.Drawing.Point(437, 70);
			stopDateLabel.Name = "stopDateLabel";
			stopDateLabel.Size = new System.Drawing.Size(61, 15);
			stopDateLabel.TabIndex = 4;
			stopDateLabel.Text = "Stop Date:";
			stopDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _startDate
			// 
			this._startDate.CalendarMonthBackground = System.Drawing.Color.White;
			this._startDate.CalendarTitleForeColor = System.Drawing.Color.Black;
			this._startDate.CausesValidation = false;
			this._startDate.Location = new System.Drawing.Point(73, 66);
			this._startDate.Name = "_startDate";
			this._startDate.Size = new System.Drawing.Size(200, 23);
			this._startDate.TabIndex = 2;
			// 
			// startDateLabel
			// 
			startDateLabel.AutoSize = true;
			startDateLabel.BackColor = System.Drawing.Color.Transparent;
			startDateLabel.CausesValidation = false;
			startDateLabel.ForeColor = System.Drawing.Color.Black;
			startDateLabel.Location = new System.Drawing.Point(6, 70);
			startDateLabel.Name = "startDateLabel";
			startDateLabel.Size = new System.Drawing.Size(61, 15);
			startDateLabel.TabIndex = 1;
			startDateLabel.Text = "Start Date:";
			startDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// importInstructions
			// 
			importInstructions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			importInstructions.BackColor = System.Drawing.Color.Transparent;
			importInstructions.CausesValidation = false;
			importInstructions.ForeColor = System.Drawing.Color.Red;
			importInstructions.Location = new System.Drawing.Point(6, 32);
			importInstructions.Name = "importInstructions";
			importInstructions.Size = new System.Drawing.Size(698, 30);
			importInstructions.TabIndex = 0;
			importInstructions.Text = "Some services only allow you to import 1-3 months of data per day. When this is the" +
    " case, or when you only want to import runs between a start and stop date, those" +
    " dates can be specified below.";
			// 
			// filesButton
			// 
			this.filesButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.filesButton.CausesValidation = false;
			this.filesButton.Location = new System.Drawing.Point(804, 83);
			this.filesButton.Name = "filesButton";
			this.filesButton.Size = new System.Drawing.Size(314, 25);
			this.filesButton.TabIndex = 3;
			this.filesButton.Text = "Import Run Data from Downloaded File(s)...";
			this.filesButton.UseVisualStyleBackColor = true;
			// 
			// _runAnalyzerPanel
			// 
			this._runAnalyzerPanel.BackColor = System.Drawing.Color.Transparent;
			this._runAnalyzerPanel.CausesValidation = false;
			this._runAnalyzerPanel.Controls.Add(runAnalyzerLogo);
			this._runAnalyzerPanel.Controls.Add(runAnalyzerInstructions);
			this._runAnalyzerPanel.Controls.Add(runAnalyzerChooseFileButton);
			this._runAnalyzerPanel.Location = new System.Drawing.Point(6, 195);
			this._runAnalyzerPanel.Name = "_runAnalyzerPanel";
			this._runAnalyzerPanel.Size = new System.Drawing.Size(698, 62);
			this._runAnalyzerPanel.TabIndex = 3;
			// 
			// runAnalyzerLogo
			// 
			runAnalyzerLogo.Image = global::RunAnalyzer.Properties.Resources.MainIcon;
			runAnalyzerLogo.Location = new System.Drawing.Point(0, 0);
			runAnalyzerLogo.Name = "runAnalyzerLogo";
			runAnalyzerLogo.Size = new System.Drawing.Size(32, 32);
			runAnalyzerLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			runAnalyzerLogo.TabIndex = int.MaxValue;
			runAnalyzerLogo.TabStop = false;
			// 
			// runAnalyzerChooseFileButton
			// 
			runAnalyzerChooseFileButton.CausesValidation = false;
			runAnalyzerChooseFileButton.Location = new System.Drawing.Point(166, 37);
			runAnalyzerChooseFileButton.Name = "runAnalyzerChooseFileButton";
			runAnalyzerChooseFileButton.Size = new System.Drawing.Size(365, 25);
			runAnalyzerChooseFileButton.TabIndex = 1;
			runAnalyzerChooseFileButton.Text = "Import Run Data from RunAnalyzer Database...";
			runAnalyzerChooseFileButton.UseVisualStyleBackColor = true;
			runAnalyzerChooseFileButton.Click += new System.EventHandler(this.ImportRunAnalyzerData);
			// 
			// runAnalyzerInstructions
			// 
			runAnalyzerInstructions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			runAnalyzerInstructions.BackColor = System.Drawing.Color.Transparent;
			runAnalyzerInstructions.CausesValidation = false;
			runAnalyzerInstructions.ForeColor = System.Drawing.Color.Red;
			runAnalyzerInstructions.Location = new System.Drawing.Point(38, 0);
			runAnalyzerInstructions.Name = "runAnalyzerInstructions";
			runAnalyzerInstructions.Size = new System.Drawing.Size(653, 32);
			runAnalyzerInstructions.TabIndex = 0;
			runAnalyzerInstructions.Text = "You can import runs from another RunAnalyzer database. This will merge the data fr" +
    "om the other database into the current one.";
			// 
			// _runKeeperPanel
			// 
			this._runKeeperPanel.BackColor = System.Drawing.Color.Transparent;
			this._runKeeperPanel.CausesValidation = false;
			this._runKeeperPanel.Controls.Add(runKeeperExportButton);
			this._runKeeperPanel.Controls.Add(runKeeperLogo);
			this._runKeeperPanel.Controls.Add(runKeeperChooseFileButton);
			this._runKeeperPanel.Controls.Add(runKeeperInstructions2);
			this._runKeeperPanel.Controls.Add(runKeeperInstructions1);
			this._runKeeperPanel.Location = new System.Drawing.Point(6, 59);
			this._runKeeperPanel.Name = "_runKeeperPanel";
			this._runKeeperPanel.Size = new System.Drawing.Size(698, 62);
			this._runKeeperPanel.TabIndex = 1;
			// 
			// runKeeperExportButton
			// 
			runKeeperExportButton.CausesValidation = false;
			runKeeperExportButton.Location = new System.Drawing.Point(8, 37);
			runKeeperExportButton.Name = "runKeeperExportButton";
			runKeeperExportButton.Size = new System.Drawing.Size(312, 25);
			runKeeperExportButton.TabIndex = 1;
			runKeeperExportButton.Text = "Export and Run Data from RunKeeper.com";
			runKeeperExportButton.UseVisualStyleBackColor = true;
			runKeeperExportButton.Click += new System.EventHandler(this.DownloadRunKeeperData);
			// 
			// runKeeperChooseFileButton
			// 
			runKeeperChooseFileButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			runKeeperChooseFileButton.CausesValidation = false;
			runKeeperChooseFileButton.Location = new System.Drawing.Point(390, 37);
			runKeeperChooseFileButton.Name = "runKeeperChooseFileButton";
			runKeeperChooseFileButton.Size = new System.Drawing.Size(301, 25);
			runKeeperChooseFileButton.TabIndex = 3;
			runKeeperChooseFileButton.Text = "Import Run Data from Downloaded File...";
			runKeeperChooseFileButton.UseVisualStyleBackColor = true;
			runKeeperChooseFileButton.Click += new System.EventHandler(this.ImportRunKeeperData);
			// 
			// runKeeperInstructions1
			// 
			runKeeperInstructions1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			runKeeperInstructions1.BackColor = System.Drawing.Color.Transparent;
			runKeeperInstructions1.CausesValidation = false;
			runKeeperInstructions1.ForeColor = System.Drawing.Color.Red;
			runKeeperInstructions1.Location = new System.Drawing.Point(35, 0);
			runKeeperInstructions1.Name = "runKeeperInstructions1";
			runKeeperInstructions1.Size = new System.Drawing.Size(656, 32);
			runKeeperInstructions1.TabIndex = 0;
			runKeeperInstructions1.Text = resources.GetString("runKeeperInstructions1.Text");
			// 
			// _fitbitPanel
			// 
			this._fitbitPanel.BackColor = System.Drawing.Color.Transparent;
			this._fitbitPanel.CausesValidation = false;
			this._fitbitPanel.Controls.Add(fitbitLogo);
			this._fitbitPanel.Controls.Add(fitbitInstruction);
			this._fitbitPanel.Controls.Add(fitbitAuthorizeButton);
			this._fitbitPanel.Location = new System.Drawing.Point(6, 127);
			this._fitbitPanel.Name = "_fitbitPanel";
			this._fitbitPanel.Size = new System.Drawing.Size(698, 62);
			this._fitbitPanel.TabIndex = 2;
			// 
			// fitbitLogo
			// 
			fitbitLogo.Image = global::RunAnalyzer.Properties.Resources.Fitbit;
			fitbitLogo.Location = new System.Drawing.Point(0, 0);
			fitbitLogo.Name = "fitbitLogo";
			fitbitLogo.Size = new System.Drawing.Size(32, 32);
			fitbitLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			fitbitLogo.TabIndex = int.MaxValue;
			fitbitLogo.TabStop = false;
			// 
			// fitbitInstruction
			// 
			fitbitInstruction.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			fitbitInstruction.BackColor = System.Drawing.Color.Transparent;
			fitbitInstruction.CausesValidation = false;
			fitbitInstruction.ForeColor = System.Drawing.Color.Red;
			fitbitInstruction.Location = new System.Drawing.Point(38, 0);
			fitbitInstruction.Name = "fitbitInstruction";
			fitbitInstruction.Size = new System.Drawing.Size(653, 32);
			fitbitInstruction.TabIndex = 0;
			fitbitInstruction.Text = resources.GetString("fitbitInstruction.Text");
			// 
			// fitbitAuthorizeButton
			// 
			fitbitAuthorizeButton.CausesValidation = false;
			fitbitAuthorizeButton.Location = new System.Drawing.Point(166, 37);
			fitbitAuthorizeButton.Name = "fitbitAuthorizeButton";
			fitbitAuthorizeButton.Size = new System.Drawing.Size(366, 25);
			fitbitAuthorizeButton.TabIndex = 1;
			fitbitAuthorizeButton.Text = "Authorize RunAnalyzer to Read Your Fitbit Information...";
			fitbitAuthorizeButton.UseVisualStyleBackColor = true;
			fitbitAuthorizeButton.Click += new System.EventHandler(this.ImportFitbitData);
			// 
			// _tabPanel
			// 
			this._tabPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this._tabPanel.BackColor = System.Drawing.Color.White;
			this._tabPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tabPanel.CausesValidation = false;
			this._tabPanel.Controls.Add(this._garminPanel);
			this._tabPanel.Controls.Add(this._runKeeperPanel);
			this._tabPanel.Controls.Add(this._tabStrip);
			this._tabPanel.Controls.Add(this._runAnalyzerPanel);
			this._tabPanel.Controls.Add(this._fitbitPanel);
			this._tabPanel.ForeColor = System.Drawing.Color.Black;
			this._tabPanel.HeaderText = "Choose the Source of Your Run Data";
			this._tabPanel.Location = new System.Drawing.Point(13, 147);
			this._tabPanel.Name = "_tabPanel";
			this._tabPanel.Size = new System.Drawing.Size(714, 130);
			this._tabPanel.TabIndex = 1;
			// 
			// _garminPanel
			// 
			this._garminPanel.BackColor = System.Drawing.Color.Transparent;
			this._garminPanel.CausesValidation = false;
			this._garminPanel.Controls.Add(garminLearnHowButton);
			this._garminPanel.Controls.Add(garminLogo);
			this._garminPanel.Controls.Add(garminInstructions2);
			this._garminPanel.Controls.Add(garminExportButton);
			this._garminPanel.Controls.Add(garminInstructions);
			this._garminPanel.Controls.Add(garminChooseFileButton);
			this._garminPanel.Location = new System.Drawing.Point(6, 263);
			this._garminPanel.Name = "_garminPanel";
			this._garminPanel.Size = new System.Drawing.Size(698, 62);
			this._garminPanel.TabIndex = 4;
			// 
			// garminLearnHowButton
			// 
			garminLearnHowButton.CausesValidation = false;
			garminLearnHowButton.Location = new System.Drawing.Point(8, 37);
			garminLearnHowButton.Name = "garminLearnHowButton";
			garminLearnHowButton.Size = new System.Drawing.Size(77, 25);
			garminLearnHowButton.TabIndex = 1;
			garminLearnHowButton.Text = "Learn How";
			garminLearnHowButton.UseVisualStyleBackColor = true;
			garminLearnHowButton.Click += new System.EventHandler(this.DownloadGarminDataHowTo);
			// 
			// garminLogo
			// 
			garminLogo.Image = global::RunAnalyzer.Properties.Resources.Garmin;
			garminLogo.Location = new System.Drawing.Point(0, 0);
			garminLogo.Name = "garminLogo";
			garminLogo.Size = new System.Drawing.Size(32, 32);
			garminLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			garminLogo.TabIndex = 4;
			garminLogo.TabStop = false;
			// 
			// garminInstructions2
			// 
			garminInstructions2.AutoSize = true;
			garminInstructions2.BackColor = System.Drawing.Color.Transparent;
			garminInstructions2.CausesValidation = false;
			garminInstructions2.ForeColor = System.Drawing.Color.Black;
			garminInstructions2.Location = new System.Drawing.Point(326, 42);
			garminInstructions2.Name = "garminInstructions2";
			garminInstructions2.Size = new System.Drawing.Size(54, 15);
			garminInstructions2.TabIndex = 3;
			garminInstructions2.Text = "and then";
			// 
			// garminExportButton
			// 
			garminExportButton.CausesValidation = false;
			garminExportButton.Location = new System.Drawing.Point(91, 37);
			garminExportButton.Name = "garminExportButton";
			garminExportButton.Size = new System.Drawing.Size(229, 25);
			garminExportButton.TabIndex = 2;
			garminExportButton.Text = "Export Run from Garmin Connect";
			garminExportButton.UseVisualStyleBackColor = true;
			garminExportButton.Click += new System.EventHandler(this.DownloadGarminData);
			// 
			// garminInstructions
			// 
			garminInstructions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			garminInstructions.BackColor = System.Drawing.Color.Transparent;
			garminInstructions.CausesValidation = false;
			garminInstructions.ForeColor = System.Drawing.Color.Red;
			garminInstructions.Location = new System.Drawing.Point(38, 0);
			garminInstructions.Name = "garminInstructions";
			garminInstructions.Size = new System.Drawing.Size(653, 32);
			garminInstructions.TabIndex = 0;
			garminInstructions.Text = resources.GetString("garminInstructions.Text");
			// 
			// garminChooseFileButton
			// 
			garminChooseFileButton.CausesValidation = false;
			garminChooseFileButton.Location = new System.Drawing.Point(390, 37);
			garminChooseFileButton.Name = "garminChooseFileButton";
			garminChooseFileButton.Size = new System.Drawing.Size(301, 25);
			garminChooseFileButton.TabIndex = 4;
			garminChooseFileButton.Text = "Import Run Data from Downloaded File...";
			garminChooseFileButton.UseVisualStyleBackColor = true;
			garminChooseFileButton.Click += new System.EventHandler(this.ImportGarminData);
			// 
			// _tabStrip
			// 
			this._tabStrip.AutoControls = null;
			this._tabStrip.Location = new System.Drawing.Point(0, 26);
			this._tabStrip.MinimumSize = new System.Drawing.Size(300, 30);
			this._tabStrip.Name = "_tabStrip";
			this._tabStrip.Size = new System.Drawing.Size(714, 30);
			this._tabStrip.TabIndex = 0;
			this._tabStrip.Tabs = new string[] {
        "Fitbit",
        "Garmin Connect",
        "RunKeeper",
        "RunAnalyzer"};
			this._tabStrip.TabWidth = 170;
			// 
			// _openRunKeeperFileDialog
			// 
			this._openRunKeeperFileDialog.DefaultExt = "Zip";
			this._openRunKeeperFileDialog.FileName = "*.zip";
			this._openRunKeeperFileDialog.Filter = "ZIP Files|*.zip";
			this._openRunKeeperFileDialog.Title = "Choose Downloaded RunKeeper ZIP File";
			// 
			// _openRunAnalyzerFileDialog
			// 
			this._openRunAnalyzerFileDialog.DefaultExt = "RunDB";
			this._openRunAnalyzerFileDialog.FileName = "*.runDB";
			this._openRunAnalyzerFileDialog.Filter = "Run Databases|*.runDB";
			this._openRunAnalyzerFileDialog.Title = "Choose RunAnalyzer Database";
			// 
			// _openTcxGpxFileDialog
			// 
			this._openTcxGpxFileDialog.DefaultExt = "tcx";
			this._openTcxGpxFileDialog.FileName = "*.tcx";
			this._openTcxGpxFileDialog.Filter = "TCX File|*.tcx|GPX Files|*.gpx|All Files|*.*";
			this._openTcxGpxFileDialog.Multiselect = true;
			this._openTcxGpxFileDialog.Title = "Choose One or More TCX and/or GPX Files";
			// 
			// ImportDataForm
			// 
			this.ClientSize = new System.Drawing.Size(739, 331);
			this.Controls.Add(this._tabPanel);
			this.Controls.Add(dateRangePanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ImportDataForm";
			this.ShowIcon = true;
			this.ShowOkButton = false;
			this.Text = "Import Run Data";
			dateRangePanel.ResumeLayout(false);
			dateRangePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(runAnalyzerLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(runKeeperLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(fitbitLogo)).EndInit();
			this._tabPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(garminLogo)).EndInit();
			this._runAnalyzerPanel.ResumeLayout(false);
			this._runAnalyzerPanel.PerformLayout();
			this._runKeeperPanel.ResumeLayout(false);
			this._runKeeperPanel.PerformLayout();
			this._fitbitPanel.ResumeLayout(false);
			this._fitbitPanel.PerformLayout();
			this._garminPanel.ResumeLayout(false);
			this._garminPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
