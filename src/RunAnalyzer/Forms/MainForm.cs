/*
 * Hosts the run tree and run details views above a status strip of link labels that open, import
 * and export run databases, switch units and show the about form. The constructor restores the
 * saved window bounds from Program.Configuration and subscribes to Program.StatusChanged and
 * Configuration.MetricSystemChanged. OnLoad reopens the last database file, and OnClosing writes
 * the bounds back for the next start. Each database action checks Program.ActiveDatabase first.
 * OpenDatabase(string) replaces the active database, retitles the form, and then either offers an
 * import or clears the active run.
 */
using Core;
using Core.Controls;
using Core.Data;
using Core.Extensions;
using Core.Forms;
using RunAnalyzer.Controls;
using RunAnalyzer.Data;
using RunAnalyzer.Models;
using System;
using System.IO;
using System.Windows.Forms;

namespace RunAnalyzer.Forms
{
    public class MainForm : BaseForm
    {
        #region Private Variables

        private System.ComponentModel.IContainer components = null;
        
        #endregion

        #region Public Methods

        public MainForm()
        {
            // Necessary for Windows Forms Designer support
            InitializeComponent();

            // When Constants.IsRunMode is false, the constructor stops right after
            // InitializeComponent, so the form keeps its designed title and size and subscribes to
            // no Program or Configuration events.
            if (!Constants.IsRunMode)
                return;

            // Apply application name to the form title
            Text = AppInfo.Title;

            // Apply initial form size as a minimum for future resizes
            MinimumSize = Size;

            // Define reference to configuration
            Configuration configuration = Program.Configuration;

            // Apply persistent main form size and position.
            if (configuration.WindowLocation.IsValid())
            {
                // InitializeComponent sets StartPosition to CenterScreen, which would override the
                // restored Location when the form is shown; Manual keeps the saved position.
                StartPosition = FormStartPosition.Manual;
                    
                Location = configuration.WindowLocation.Location;
                // MinimumSize was already set to the designed size, so a saved size smaller than
                // that is raised to the minimum.
                Size = configuration.WindowLocation.Size;
            }

            // Suspending layout during resize operations pretty dramatically improves
            // UI performance, since rendering is deferred until the resize is complete
            ResizeBegin += (s, e) => SuspendLayout();
            // Each ResizeBegin suspends layout once and each ResizeEnd resumes it once, so the two
            // stay balanced and the layout is done a single time at the end of the drag.
            ResizeEnd += (s, e) => ResumeLayout();

            // Show current program operation in the status label
            Program.StatusChanged += () => _status.Text = $" {Program.Status}";

            // Define handler to change _unitsButton icon display for the current metric system setting
            Action updateUnitsImage = () =>
                _unitsButton.Image = configuration.MetricSystem ?
                    Properties.Resources.MetricSystem : Properties.Resources.ImperialSystem;

            // Wire up metric system changes to change _unitsButton icon display
            configuration.MetricSystemChanged += updateUnitsImage;

            // Initialize proper units display icon
            updateUnitsImage();
        }

        #endregion

        #region Private Methods

        #region Event Handlers

        private void ImportData(object sender, EventArgs e)
        {
            // Importing needs a target database, so the import form is never opened without one.
            if (Program.ActiveDatabase == null)
            {
                ShowError("You need to open or create a database file before importing run data.");

                return;
            }

            Program.UseForm(new ImportDataForm(), true);
        }

        private void ExportData(object sender, EventArgs e)
        {
            if (Program.ActiveDatabase == null)
            {
                ShowError("You need to open or create a database file before exporting run data.");

                return;
            }
        
            // An open but empty database gets its own message, because there is nothing to export.
            if (!Program.ActiveDatabase.HasRuns)
            {
                ShowError("The current database does not have any runs to export.");

                return;
            }
            
            Program.UseForm(new ExportDataForm(), true);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Save main form size and position
            Program.Configuration.WindowLocation = new System.Drawing.Rectangle(Location, Size);

            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!Constants.IsRunMode)
                return;

            // The form is made visible before OpenDatabase runs, because OpenDatabase can show a
            // message box and the import form over it.
            EnsureVisible();

            // Open last viewed database file (if one exists)
            if (Program.Configuration.DatabaseFile != null)
                OpenDatabase(Program.Configuration.DatabaseFile);
        }

        private void OpenDatabase(object sender, EventArgs e)
        {
            if (Program.ActiveDatabase != null)
            {
                // Pre-selects the folder and file name of the current database, so the dialog
                // opens where the user last worked.
                _openDbFileDialog.InitialDirectory = Path.GetDirectoryName(Program.ActiveDatabase.FileName);
                _openDbFileDialog.FileName = Path.GetFileName(Program.ActiveDatabase.FileName);
            }

            if (_openDbFileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            // Choosing the file that is already open does nothing. The ?. returns null when no
            // database is open, so the comparison is false and the chosen file is opened.
            if (string.Equals(Program.ActiveDatabase?.FileName, _openDbFileDialog.FileName, StringComparison.OrdinalIgnoreCase))
                return;

            OpenDatabase(_openDbFileDialog.FileName);
        }

        #endregion
        
        private void OpenDatabase(string fileName)
        {
            try
            {
                this.ShowWaitCursor(() =>
                    {
                        // If the Database constructor throws, this assignment never happens and
                        // the catch block reports the error, so the previous database and title
                        // stay in place.
                        Program.ActiveDatabase = new Database(fileName);

                        Text = $"{AppInfo.Title} - {fileName}";

                        if (!Program.ActiveDatabase.HasRuns)
                        {
                            DialogResult result =
                                this.ShowMessageBox($"You have opened a database of run information, but nothing has been imported into it. If you do not import any data {AppInfo.Title} will have nothing to display. Would you like to import your run data now?",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            // ImportData checks Program.ActiveDatabase again, and this passes
                            // because the new database was assigned above.
                            if (result == DialogResult.Yes)
                                ImportData(this, null);
                        }
                        else
                        {
                            Program.SetActiveRun(null);
                        }
                    }, false
                );
            }
            catch (Exception ex)
            {
                this.ShowException(ex, "The run database file could not be created or opened.");
            }
        }

        private void ShowAbout(object sender, EventArgs e)
        {
            Program.UseForm(new AboutForm(), true);
        }

        /// <summary>
        /// Only the configuration value changes here; the MetricSystemChanged handler wired in the
        /// constructor swaps the _unitsButton icon.
        /// </summary>
        private void UseMetricSystem(object sender, EventArgs e) => Program.Configuration.MetricSystem = true;

        private void UseImperialSystem(object sender, EventArgs e) => Program.Configuration.MetricSystem = false;

        /// <summary>
        /// Clicking the button part of the split button opens the same drop-down as its arrow, so
        /// both parts lead to the unit choice.
        /// </summary>
        private void ShowUnitsDropDown(object sender, EventArgs e) => _unitsButton.ShowDropDown();

        #endregion

        #region Windows Form Designer generated code
        private System.Windows.Forms.ToolStripStatusLabel _status;
        private System.Windows.Forms.ToolStripSplitButton _unitsButton;
        private System.Windows.Forms.OpenFileDialog _openDbFileDialog;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.StatusStrip statusStrip = new System.Windows.Forms.StatusStrip();
            System.Windows.Forms.ToolStripStatusLabel openDatabase = new System.Windows.Forms.ToolStripStatusLabel();
            System.Windows.Forms.ToolStripStatusLabel importData = new System.Windows.Forms.ToolStripStatusLabel();
            System.Windows.Forms.ToolStripStatusLabel exportData = new System.Windows.Forms.ToolStripStatusLabel();
            _unitsButton = new System.Windows.Forms.ToolStripSplitButton();
            System.Windows.Forms.ToolStripMenuItem imperialSystemMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem metricSystemMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripStatusLabel aboutStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            _status = new System.Windows.Forms.ToolStripStatusLabel();
            RunTree runTree = new RunTree();
            _openDbFileDialog = new System.Windows.Forms.OpenFileDialog();
            RunDetails runDetails = new RunDetails();
            statusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // statusStrip
            // 
            statusStrip.AllowMerge = false;
            statusStrip.AutoSize = false;
            statusStrip.BackColor = System.Drawing.Color.Silver;
            statusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { openDatabase, importData, exportData, _unitsButton, aboutStatusLabel, _status });
            statusStrip.Location = new System.Drawing.Point(0, 717);
            statusStrip.Name = "statusStrip";
            statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            statusStrip.ShowItemToolTips = true;
            statusStrip.Size = new System.Drawing.Size(978, 22);
            statusStrip.TabIndex = 1;
            statusStrip.TabStop = true;
            statusStrip.Text = "Test";
            // 
            // openDatabase
            // 
            openDatabase.ActiveLinkColor = System.Drawing.Color.Blue;
            openDatabase.Image = Properties.Resources.FolderOpen;
            openDatabase.IsLink = true;
            openDatabase.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            openDatabase.Name = "openDatabase";
            openDatabase.Size = new System.Drawing.Size(112, 17);
            openDatabase.Text = "Open Database...";
            openDatabase.ToolTipText = "Open or Create a Run Database File";
            openDatabase.Click += OpenDatabase;
            // 
            // importData
            // 
            importData.ActiveLinkColor = System.Drawing.Color.Blue;
            importData.Image = Properties.Resources.Import;
            importData.IsLink = true;
            importData.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            importData.Name = "importData";
            importData.Size = new System.Drawing.Size(68, 17);
            importData.Text = "Import...";
            importData.ToolTipText = "Import Run Data from Other Applications or Services";
            importData.Click += ImportData;
            // 
            // exportData
            // 
            exportData.ActiveLinkColor = System.Drawing.Color.Blue;
            exportData.Image = Properties.Resources.Export;
            exportData.IsLink = true;
            exportData.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            exportData.Name = "exportData";
            exportData.Size = new System.Drawing.Size(66, 17);
            exportData.Text = "Export...";
            exportData.ToolTipText = "Export Run Data to Import Into Other Applications or Services";
            exportData.Click += ExportData;
            // 
            // _unitsButton
            // 
            _unitsButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { imperialSystemMenuItem, metricSystemMenuItem });
            _unitsButton.Image = (System.Drawing.Image)resources.GetObject("_unitsButton.Image");
            _unitsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            _unitsButton.Name = "_unitsButton";
            _unitsButton.Size = new System.Drawing.Size(66, 20);
            _unitsButton.Text = "Units";
            _unitsButton.ToolTipText = "Choose Between Imperial (Miles/Feet) and Metric (Kilometers/Meters) System Units of Measurement";
            _unitsButton.ButtonClick += ShowUnitsDropDown;
            // 
            // imperialSystemMenuItem
            // 
            imperialSystemMenuItem.Image = Properties.Resources.ImperialSystem;
            imperialSystemMenuItem.Name = "imperialSystemMenuItem";
            imperialSystemMenuItem.Size = new System.Drawing.Size(158, 22);
            imperialSystemMenuItem.Text = "Imperial System";
            imperialSystemMenuItem.Click += UseImperialSystem;
            // 
            // metricSystemMenuItem
            // 
            metricSystemMenuItem.Image = Properties.Resources.MetricSystem;
            metricSystemMenuItem.Name = "metricSystemMenuItem";
            metricSystemMenuItem.Size = new System.Drawing.Size(158, 22);
            metricSystemMenuItem.Text = "Metric System";
            metricSystemMenuItem.Click += UseMetricSystem;
            // 
            // aboutStatusLabel
            // 
            aboutStatusLabel.ActiveLinkColor = System.Drawing.Color.Blue;
            aboutStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            aboutStatusLabel.Image = Properties.Resources.Run;
            aboutStatusLabel.IsLink = true;
            aboutStatusLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            aboutStatusLabel.LinkColor = System.Drawing.Color.Blue;
            aboutStatusLabel.Name = "aboutStatusLabel";
            aboutStatusLabel.Size = new System.Drawing.Size(130, 17);
            aboutStatusLabel.Text = "About && Upgrade...";
            aboutStatusLabel.ToolTipText = "Show Application Version, Copyright, and Check for Software Updates";
            aboutStatusLabel.Click += ShowAbout;
            // 
            // _status
            // 
            _status.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            _status.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            _status.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            _status.Name = "_status";
            _status.Size = new System.Drawing.Size(490, 17);
            _status.Spring = true;
            _status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // runTree
            // 
            runTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left));
            runTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            runTree.CausesValidation = false;
            runTree.Location = new System.Drawing.Point(6, 6);
            runTree.Name = "runTree";
            runTree.Size = new System.Drawing.Size(240, 705);
            runTree.TabIndex = 2;
            // 
            // _openDbFileDialog
            // 
            _openDbFileDialog.CheckFileExists = false;
            _openDbFileDialog.DefaultExt = "RunDB";
            _openDbFileDialog.FileName = "MyRuns.RunDB";
            _openDbFileDialog.Filter = "Run Database Files|*.RunDB";
            _openDbFileDialog.Title = "Choose Run Database File";
            // 
            // runDetails
            // 
            runDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            runDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            runDetails.CausesValidation = false;
            runDetails.Location = new System.Drawing.Point(252, 6);
            runDetails.Name = "runDetails";
            runDetails.Size = new System.Drawing.Size(720, 705);
            runDetails.TabIndex = 5;
            // 
            // MainForm
            // 
            ClientSize = new System.Drawing.Size(978, 739);
            Controls.Add(runDetails);
            Controls.Add(runTree);
            Controls.Add(statusStrip);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "MainForm";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
