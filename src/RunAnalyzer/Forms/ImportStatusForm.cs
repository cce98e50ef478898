using Core;
using Core.Controls;
using Core.Forms;
using RunAnalyzer.Data;
using RunAnalyzer.Importers;
using RunAnalyzer.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RunAnalyzer.Forms
{
    // This form has special processing - when the form is shown after import has been initiated
    // in an OnLoad handler, we are directly importing data before asking for end user viewing / actions
    public class ImportStatusForm : ModalForm
    {
        #region Private Variables

        private IContainer components = null;
        private PictureBox _logo;
        private GroupPanel _statusPanel;
        private Label _status;
    
        #endregion

        #region Public Methods

        /// <summary>
        /// Used directly only by the Windows Forms Designer. Importer stays null here, so OnLoad
        /// must return before touching it when not in run mode.
        /// </summary>
        public ImportStatusForm()
        {
            // Necessary for Windows Forms Designer support
            InitializeComponent();
        }

        /// <summary>
        /// The importer must not be null because its Name is read at once. The form sets
        /// Importer.Cancelled and reports the result through DialogResult.
        /// </summary>
        public ImportStatusForm(ImporterBase importer) : this()
        {
            // Appends to the designer text "Importing Run Data from ", so the header ends with the
            // importer's name.
            _statusPanel.HeaderText += importer.Name;

            // Every service has their own image
            if (importer is FitbitImporter)
                _logo.Image = Properties.Resources.Fitbit;

            // This chain is separate from the Fitbit check above. When nothing matches, the logo
            // set by the designer is kept.
            if (importer is RunAnalyzerImporter)
                _logo.Image = Properties.Resources.MainIcon;
            else if (importer is FileImporter fileImporter && fileImporter.DataSourceID == DataSourceIDs.Garmin)
                _logo.Image = Properties.Resources.Garmin;

            // Capture import instance
            Importer = importer;

            // Wire up cancel button to set cancelled flag on import
            CancelButton.Click += (s, e) => Importer.Cancelled = true;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Set once in the constructor. It stays null when the parameterless constructor is used.
        /// </summary>
        private ImporterBase Importer { get; }

        #endregion

        #region Private Methods

        // The default behavior in Forms is to wait to show a form until it has been initialized
        // (which, in this case, isn't ready since we are going to be actively importing data before
        // the form is initialized with needed data) in the OnLoad event handler. We need to delay
        // initialization and show the form directly, then we wire in Importer events and execute the
        // import operation...
        protected override void OnLoad(EventArgs e)
        {
            // Define status message changed handler
            void SetStatus(string value)
            {
                // Import runs on the UI thread, and this is the only place the shown code pumps
                // messages. A Cancel click can only reach the handler that sets Importer.Cancelled
                // during one of these status updates.
                _status.Text = value;

                // Since this operation is managing a long running process, the application 
                // doesn't have a chance to process form paint messages. We'll manually refresh
                // the form when status message is changed, to show status update...
                _status.Refresh();

                // Since form refresh is manually managed, we need to manually process form messages
                Application.DoEvents();
            }

            // Define run import handler
            void SetStatusRun(Run run) =>
                SetStatus($"Imported Activity on {Database.ToDateTimeDisplay(run.StartTime)}");

            // Define error handler
            void SetStatusError(string error, Exception ex) => SetStatus(error);
            
            // Initialize form content
            base.OnLoad(e);

            // In designer mode there is no importer to run, so the import and the DialogResult
            // assignment are skipped.
            if (!Constants.IsRunMode)
                return;
            
            // Initialize import progress indicators
            SetStatus($"{Importer.Name} {_status.Text}");

            // Bring logo to front
            _logo.BringToFront();

            // Make sure form is shown before long running operation is initiated
            // (form initialization for the modal case is delayed using OnLoad handler)
            EnsureVisible();

            // Attach to importer events
            Importer.Imported += SetStatusRun;
            // Only the error text is shown. The exception is ignored.
            Importer.Errors.Added += SetStatusError;

            // Begin import process
            bool imported = Importer.Import();

            // Detach from importer events
            Importer.Imported -= SetStatusRun;
            // Detaching keeps any later events from the same importer from updating this form's
            // controls once it has closed.
            Importer.Errors.Added -= SetStatusError;

            // Populate dialog result so modal operator knows import status
            DialogResult = Importer.Cancelled ? DialogResult.Cancel : 
                imported ? DialogResult.OK : DialogResult.Abort;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer adds components that need it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportStatusForm));
            this._status = new System.Windows.Forms.Label();
            this._statusPanel = new Core.Controls.GroupPanel();
            this._logo = new System.Windows.Forms.PictureBox();
            this._statusPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._logo)).BeginInit();
            this.SuspendLayout();
            // 
            // _status
            // 
            this._status.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._status.BackColor = System.Drawing.Color.Transparent;
            this._status.CausesValidation = false;
            this._status.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this._status.ForeColor = System.Drawing.Color.Black;
            this._status.Location = new System.Drawing.Point(6, 44);
            this._status.Name = "_status";
            this._status.Size = new System.Drawing.Size(796, 83);
            this._status.TabIndex = 0;
            this._status.Text = "Import Initializing...";
            this._status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _statusPanel
            // 
            this._statusPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._statusPanel.BackColor = System.Drawing.Color.White;
            this._statusPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._statusPanel.CausesValidation = false;
            this._statusPanel.Controls.Add(this._status);
            this._statusPanel.Controls.Add(this._logo);
            this._statusPanel.ForeColor = System.Drawing.Color.Black;
            this._statusPanel.HeaderText = "Importing Run Data from ";
            this._statusPanel.Location = new System.Drawing.Point(13, 12);
            this._statusPanel.Name = "_statusPanel";
            this._statusPanel.Size = new System.Drawing.Size(812, 140);
            this._statusPanel.TabIndex = 0;
            // 
            // _logo
            // 
            this._logo.Image = Properties.Resources.ASICS;
            this._logo.Location = new System.Drawing.Point(6, 9);
            this._logo.Name = "_logo";
            this._logo.Size = new System.Drawing.Size(29, 29);
            this._logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._logo.TabIndex = 2147483647;
            this._logo.TabStop = false;
            // 
            // ImportStatusForm
            // 
            this.ClientSize = new System.Drawing.Size(837, 207);
            this.Controls.Add(this._statusPanel);
            this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportStatusForm";
            this.ShowIcon = true;
            this.ShowOkButton = false;
            this.Text = "Import Status";
            this._statusPanel.ResumeLayout(false);
            this._statusPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._logo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
