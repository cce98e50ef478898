/*
 * A fixed-size about dialog whose labels, logo, button and checkbox take text and placement from
 * the form's resources; code sets only colors, borders, the logo image and the dialog style.
 */
using Core;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RunAnalyzer.Forms
{
	public class AboutForm : AboutFormBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _copyright;
		private System.Windows.Forms.Label _appTitleAndVersion;
		private System.Windows.Forms.PictureBox _logo;
		private System.Windows.Forms.Label _preReleaseLabel;
		private System.Windows.Forms.CheckBox _includePreRelease;
		private System.Windows.Forms.SaveFileDialog _saveFileDialog;

		public AboutForm()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout stays suspended until every control is added, so the panel and form each lay out
		/// once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
			Panel logoPanel = new System.Windows.Forms.Panel();
			this._copyright = new System.Windows.Forms.Label();
			this._appTitleAndVersion = new System.Windows.Forms.Label();
			this._logo = new System.Windows.Forms.PictureBox();
			Label _allRightsReserved = new System.Windows.Forms.Label();
			Core.Controls.WebLinkLabel webLinkLabel = new Core.Controls.WebLinkLabel();
			Button _updateButton = new System.Windows.Forms.Button();
			this._preReleaseLabel = new System.Windows.Forms.Label();
			this._includePreRelease = new System.Windows.Forms.CheckBox();
			this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			logoPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._logo)).BeginInit();
			SuspendLayout();
			// 
			// logoPanel
			// 
			resources.ApplyResources(logoPanel, "logoPanel");
			logoPanel.BackColor = System.Drawing.Color.White;
			logoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			logoPanel.CausesValidation = false;
			logoPanel.Controls.Add(_allRightsReserved);
			logoPanel.Controls.Add(this._copyright);
			logoPanel.Controls.Add(this._appTitleAndVersion);
			logoPanel.Controls.Add(this._logo);
			logoPanel.Name = "logoPanel";
			// 
			// _allRightsReserved
			// 
			_allRightsReserved.BackColor = System.Drawing.Color.Transparent;
			_allRightsReserved.CausesValidation = false;
			resources.ApplyResources(_allRightsReserved, "_allRightsReserved");
			_allRightsReserved.Name = "_allRightsReserved";
			// 
			// _copyright
			// 
			this._copyright.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._copyright, "_copyright");
			this._copyright.Name = "_copyright";
			// 
			// _appTitleAndVersion
			// 
			this._appTitleAndVersion.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._appTitleAndVersion, "_appTitleAndVersion");
			this._appTitleAndVersion.Name = "_appTitleAndVersion";
			//
			// _logo
			// 
			this._logo.Image = global::RunAnalyzer.Properties.Resources.MainIcon;
			resources.ApplyResources(this._logo, "_logo");
			this._logo.Name = "_logo";
			this._logo.TabStop = false;
			//
			// webLinkLabel
			//
			resources.ApplyResources(webLinkLabel, "webLinkLabel");
			webLinkLabel.BackColor = System.Drawing.Color.Transparent;
			webLinkLabel.Name = "webLinkLabel";
			webLinkLabel.TabStop = true;
			//
			// _updateButton
			//
			resources.ApplyResources(_updateButton, "_updateButton");
			_updateButton.Name = "_updateButton";
			// 
			// _preReleaseLabel
			// 
			this._preReleaseLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._preReleaseLabel, "_preReleaseLabel");
			this._preReleaseLabel.ForeColor = System.Drawing.Color.Red;
			this._preReleaseLabel.Name = "_preReleaseLabel";
			//
			// _includePreRelease
			// 
			resources.ApplyResources(this._includePreRelease, "_includePreRelease");
			_includePreRelease.BackColor = System.Drawing.Color.Transparent;
			_includePreRelease.Name = "_includePreRelease";
			_includePreRelease.UseVisualStyleBackColor = false;
			//
			// _saveFileDialog
			// 
			this._saveFileDialog.DefaultExt = "exe";
			resources.ApplyResources(this._saveFileDialog, "_saveFileDialog");
			//
			// AboutForm
			//
			resources.ApplyResources(this, "$this");
			Controls.Add(_includePreRelease);
			Controls.Add(_updateButton);
			Controls.Add(this._preReleaseLabel);
			Controls.Add(webLinkLabel);
			Controls.Add(logoPanel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = "AboutForm";
			ShowCancelButton = false;
			SizeGripStyle = SizeGripStyle.Hide;
			logoPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._logo)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
