/*
 * A dialog for exporting stored runs to a ZIP file or a folder. OnLoad bounds the date pickers to
 * the days of the first and last runs. Export checks the range and the chosen sources, asks for a
 * destination, and disables the panel while Database.Export runs. A callback passed to
 * Database.Export pumps window messages now and then, so a Cancel click is seen, and reports
 * whether to go on.
 */
using Core;
using Core.Forms;
using RunAnalyzer.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace RunAnalyzer.Forms
{
	public class ExportDataForm : ModalForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DateTimePicker _stopDate;
		private System.Windows.Forms.DateTimePicker _startDate;
		private System.Windows.Forms.CheckBox _runKeeper;
		private System.Windows.Forms.CheckBox _garmin;
		private System.Windows.Forms.CheckBox _fitbit;
		private System.Windows.Forms.SaveFileDialog _saveFileDialog;
		private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog;
		private Core.Controls.GroupPanel _groupPanel;

		public ExportDataForm()
		{
			InitializeComponent();
		}

		private void AllDates(object sender, EventArgs e)
		{
			// Resets the dates to the first and the last run's day.
			_startDate.Value = Program.ActiveDatabase.FirstRun.StartTime.Date;
			_stopDate.Value = Program.ActiveDatabase.LastRun.StartTime.Date;
		}

		private void Export(bool useZipFile)
		{
			// Stop and start are compared as full values, so equal days are allowed and yield a
			// one-day range.
			if (_stopDate.Value < _startDate.Value)
			{
				base.ShowError("The stop date for exporting data cannot be before the start date.");
			}
			else
			{
				// Sources are added in Fitbit, Garmin, RunKeeper order; with none checked nothing
				// is exported and an error is shown.
				List<DataSourceIDs> sources = new List<DataSourceIDs>();
				if (_fitbit.Checked) { sources.Add(DataSourceIDs.Fitbit); }
				if (_garmin.Checked) { sources.Add(DataSourceIDs.Garmin); }
				if (_runKeeper.Checked) { sources.Add(DataSourceIDs.RunKeeper); }

				if (sources.Count > 0)
				{
					// Stays null when the user cancels the file or folder dialog, so the export is
					// skipped without a message.
					string fileOrFolder = null;

					if (useZipFile)
					{
						if (_saveFileDialog.ShowDialog(this) == DialogResult.OK)
						{
							fileOrFolder = _saveFileDialog.FileName;
						}
					}
					else if (_folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
					{
						fileOrFolder = _folderBrowserDialog.SelectedPath;
					}

					if (fileOrFolder != null)
					{
						try
						{
							int waitCount = 0;
							this.ShowWaitCursor(() =>
							{
								_groupPanel.Enabled = false;
								// Repaints now so the disabled panel shows before the export
								// occupies the UI thread.
								Refresh();
								Program.ActiveDatabase.Export
								(
									fileOrFolder,
									useZipFile,
									_startDate.Value,
									_stopDate.Value,
									sources,
									() =>
									{
										// Messages are pumped only on every fifth call: the
										// pre-increment makes calls 5, 10, 15 run DoEvents,
										// keeping the form responsive at little cost.
										if (++waitCount % 5 == 0)
										{
											Application.DoEvents();
										}

										// Returns false once the form's DialogResult has become
										// Cancel, which is how a cancel reaches the running
										// export.
										return DialogResult != DialogResult.Cancel;
									}
								);
								_groupPanel.Enabled = true;
							});
							// A cancel during the export stays a cancel.
							if (DialogResult != DialogResult.Cancel)
								DialogResult = DialogResult.OK;
						}
						catch (Exception ex)
						{
							// Enabled again, so the user can retry.
							_groupPanel.Enabled = true;
							ShowException(ex, "Failed to export data.");
						}
					}
				}
				else
				{
					base.ShowError("At least one original data source must be checked.");
				}
			}
		}

		private void ExportFolder(object sender, EventArgs e)
		{
			Export(false);
		}

		private void ExportZip(object sender, EventArgs e)
		{
			Export(true);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (Constants.IsRunMode)
			{
				Database database = Program.ActiveDatabase;
				// The start picker cannot go before the first run's day and the stop picker cannot
				// go past the last run's day; both start at those bounds.
				_startDate.MinDate = _startDate.Value = database.FirstRun.StartTime.Date;
				_stopDate.Value = _stopDate.MaxDate = database.LastRun.StartTime.Date;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Label orLabel;
			Button exportDirectoryButton;
			Button exportZipButton;
			Label exportLabel;
			Button allDatesButton;
			Label stopDateLabel;
			Label startDateLabel;
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportDataForm));
			this._groupPanel = new Core.Controls.GroupPanel();
			this._runKeeper = new System.Windows.Forms.CheckBox();
			this._garmin = new System.Windows.Forms.CheckBox();
			this._fitbit = new System.Windows.Forms.CheckBox();
			orLabel = new System.Windows.Forms.Label();
			exportDirectoryButton = new System.Windows.Forms.Button();
			exportZipButton = new System.Windows.Forms.Button();
			exportLabel = new System.Windows.Forms.Label();
			allDatesButton = new System.Windows.Forms.Button();
			this._stopDate = new System.Windows.Forms.DateTimePicker();
			stopDateLabel = new System.Windows.Forms.Label();
			this._startDate = new System.Windows.Forms.DateTimePicker();
			startDateLabel = new System.Windows.Forms.Label();
			this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this._groupPanel.SuspendLayout();
			SuspendLayout();

			// Set up the group panel.
			this._groupPanel.BackColor = System.Drawing.Color.White;
			this._groupPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._groupPanel.CausesValidation = false;
			this._groupPanel.Controls.Add(orLabel);
			this._groupPanel.Controls.Add(exportDirectoryButton);
			this._groupPanel.Controls.Add(exportZipButton);
			this._groupPanel.Controls.Add(this._runKeeper);
			this._groupPanel.Controls.Add(this._garmin);
			this._groupPanel.Controls.Add(this._fitbit);
			this._groupPanel.Controls.Add(exportLabel);
			this._groupPanel.Controls.Add(allDatesButton);
			this._groupPanel.Controls.Add(this._stopDate);
			this._groupPanel.Controls.Add(stopDateLabel);
			this._groupPanel.Controls.Add(this._startDate);
			this._groupPanel.Controls.Add(startDateLabel);
			this._groupPanel.ForeColor = System.Drawing.Color.Black;
			this._groupPanel.HeaderText = "Choose the Start and Stop Dates for Runs to Export and Other Options";
			this._groupPanel.Location = new System.Drawing.Point(13, 12);
			this._groupPanel.Name = "_groupPanel";
			this._groupPanel.Size = new System.Drawing.Size(714, 177);
			this._groupPanel.TabIndex = 0;
			//
			// _runKeeper
			//
			this._runKeeper.AutoSize = true;
			this._runKeeper.BackColor = System.Drawing.Color.Transparent;
			this._runKeeper.CausesValidation = false;
			this._runKeeper.Checked = true;
			this._runKeeper.CheckState = System.Windows.Forms.CheckState.Checked;
			this._runKeeper.Location = new System.Drawing.Point(279, 116);
			this._runKeeper.Name = "_runKeeper";
			this._runKeeper.Size = new System.Drawing.Size(83, 19);
			this._runKeeper.TabIndex = 8;
			this._runKeeper.Text = "RunKeeper";
			this._runKeeper.UseVisualStyleBackColor = false;
			//
			// _garmin
			//
			this._garmin.AutoSize = true;
			this._garmin.BackColor = System.Drawing.Color.Transparent;
			this._garmin.CausesValidation = false;
			this._garmin.Checked = true;
			this._garmin.CheckState = System.Windows.Forms.CheckState.Checked;
			this._garmin.Location = new System.Drawing.Point(279, 91);
			this._garmin.Name = "_garmin";
			this._garmin.Size = new System.Drawing.Size(113, 19);
			this._garmin.TabIndex = 7;
			this._garmin.Text = "Garmin Connect";
			this._garmin.UseVisualStyleBackColor = false;
			//
			// _fitbit
			//
			this._fitbit.AutoSize = true;
			this._fitbit.BackColor = System.Drawing.Color.Transparent;
			this._fitbit.CausesValidation = false;
			this._fitbit.Checked = true;
			this._fitbit.CheckState = System.Windows.Forms.CheckState.Checked;
			this._fitbit.Location = new System.Drawing.Point(279, 66);
			this._fitbit.Name = "_fitbit";
			this._fitbit.Size = new System.Drawing.Size(53, 19);
			this._fitbit.TabIndex = 6;
			this._fitbit.Text = "Fitbit";
			this._fitbit.UseVisualStyleBackColor = false;
			// 
			// orLabel
			// 
			orLabel.BackColor = System.Drawing.Color.Transparent;
			orLabel.CausesValidation = false;
			orLabel.ForeColor = System.Drawing.Color.Black;
			orLabel.Location = new System.Drawing.Point(338, 141);
			orLabel.Name = "orLabel";
			orLabel.Size = new System.Drawing.Size(28, 25);
			orLabel.TabIndex = 11;
			orLabel.Text = "or";
			orLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// exportZipButton
			// 
			exportZipButton.CausesValidation = false;
			exportZipButton.Location = new System.Drawing.Point(6, 141);
			exportZipButton.Name = "exportZipButton";
			exportZipButton.Size = new System.Drawing.Size(332, 25);
			exportZipButton.TabIndex = 10;
			exportZipButton.Text = "Choose Output ZIP File and Export Data...";
			exportZipButton.UseVisualStyleBackColor = true;
			exportZipButton.Click += ExportZip;
			// 
			// exportDirectoryButton
			// 
			exportDirectoryButton.CausesValidation = false;
			exportDirectoryButton.Location = new System.Drawing.Point(368, 141);
			exportDirectoryButton.Name = "exportDirectoryButton";
			exportDirectoryButton.Size = new System.Drawing.Size(336, 25);
			exportDirectoryButton.TabIndex = 12;
			exportDirectoryButton.Text = "Choose Output Folder and Export Data...";
			exportDirectoryButton.UseVisualStyleBackColor = true;
			exportDirectoryButton.Click += ExportFolder;
			// 
			// exportLabel
			// 
			exportLabel.BackColor = System.Drawing.Color.Transparent;
			exportLabel.CausesValidation = false;
			exportLabel.ForeColor = System.Drawing.Color.Black;
			exportLabel.Location = new System.Drawing.Point(6, 66);
			exportLabel.Name = "exportLabel";
			exportLabel.Size = new System.Drawing.Size(267, 19);
			exportLabel.TabIndex = 5;
			exportLabel.Text = "Export Data Originally Imported From:";
			exportLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// allDatesButton
			// 
			allDatesButton.CausesValidation = false;
			allDatesButton.Location = new System.Drawing.Point(279, 32);
			allDatesButton.Name = "allDatesButton";
			allDatesButton.Size = new System.Drawing.Size(47, 23);
			allDatesButton.TabIndex = 2;
			allDatesButton.Text = "ALL";
			allDatesButton.UseVisualStyleBackColor = true;
			allDatesButton.Click += AllDates;
			// 
			// _stopDate
			// 
			this._stopDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._stopDate.CalendarMonthBackground = System.Drawing.Color.White;
			this._stopDate.CalendarTitleForeColor = System.Drawing.Color.Black;
			this._stopDate.CausesValidation = false;
			this._stopDate.Location = new System.Drawing.Point(504, 32);
			this._stopDate.Name = "_stopDate";
			this._stopDate.Size = new System.Drawing.Size(200, 23);
			this._stopDate.TabIndex = 4;
			// 
			// stopDateLabel
			// 
			stopDateLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			stopDateLabel.AutoSize = true;
			stopDateLabel.BackColor = System.Drawing.Color.Transparent;
			stopDateLabel.CausesValidation = false;
			stopDateLabel.ForeColor = System.Drawing.Color.Black;
			stopDateLabel.Location = new System.Drawing.Point(437, 36);
			stopDateLabel.Name = "stopDateLabel";
			stopDateLabel.Size = new System.Drawing.Size(61, 15);
			stopDateLabel.TabIndex = 3;
			stopDateLabel.Text = "Stop Date:";
			stopDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _startDate
			// 
			this._startDate.CalendarMonthBackground = System.Drawing.Color.White;
			this._startDate.CalendarTitleForeColor = System.Drawing.Color.Black;
			this._startDate.CausesValidation = false;
			this._startDate.Location = new System.Drawing.Point(73, 32);
			this._startDate.Name = "_startDate";
			this._startDate.Size = new System.Drawing.Size(200, 23);
			this._startDate.TabIndex = 1;
			// 
			// startDateLabel
			// 
			startDateLabel.AutoSize = true;
			startDateLabel.BackColor = System.Drawing.Color.Transparent;
			startDateLabel.CausesValidation = false;
			startDateLabel.ForeColor = System.Drawing.Color.Black;
			startDateLabel.Location = new System.Drawing.Point(6, 36);
			startDateLabel.Name = "startDateLabel";
			startDateLabel.Size = new System.Drawing.Size(61, 15);
			startDateLabel.TabIndex = 0;
			startDateLabel.Text = "Start Date:";
			startDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// saveFileDialog
			// 
			this._saveFileDialog.DefaultExt = "zip";
			this._saveFileDialog.FileName = "ExportedRuns.zip";
			this._saveFileDialog.Filter = "ZIP Files|*.zip";
			this._saveFileDialog.Title = "Choose Output ZIP File";
			// 
			// folderBrowserDialog
			// 
			this._folderBrowserDialog.Description = "Choose Folder to Contain Exported Run Files";
			this._folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyDocuments;
			//
			// ExportDataForm
			//
			ClientSize = new System.Drawing.Size(739, 243);
			Controls.Add(this._groupPanel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Name = "ExportDataForm";
			ShowIcon = true;
			ShowOkButton = false;
			Text = "Export Run Data";
			this._groupPanel.ResumeLayout(false);
			this._groupPanel.PerformLayout();
			ResumeLayout(false);
		}
	}
}
