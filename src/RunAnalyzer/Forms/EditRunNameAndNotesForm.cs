/*
 * A modal dialog for the active run's name and notes. The constructor fills both boxes from the
 * database's active run, and closing with OK writes the trimmed-or-raw text back through
 * UpdateRun.
 */
using Core;
using Core.Forms;
using RunAnalyzer.Extensions;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RunAnalyzer.Forms
{
	public class EditRunNameAndNotesForm : ModalForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox _name;
		private System.Windows.Forms.TextBox _notes;

		public EditRunNameAndNotesForm()
		{
			InitializeComponent();

			// The boxes are filled only when Constants.IsRunMode is true; otherwise they stay
			// empty.
			if (Constants.IsRunMode)
			{
				Models.Run run = Program.ActiveDatabase.ActiveRun;
				_name.Text = run.FormatName();
				_notes.Text = run.Notes;
			}
		}

		/// <summary>
		/// Invoked when the form is closing.  Update the database if the user hit OK.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				try
				{
					// The active run is read again at close, not kept from construction.
					Models.Run run = Program.ActiveDatabase.ActiveRun;
					run.Name = GetText(_name, true);
					run.Notes = GetText(_notes, true);
					Program.ActiveDatabase.UpdateRun(run);
				}
				catch (Exception ex)
				{
					ShowException(ex, ex.Message);
					// Cancelling the close keeps the dialog open with the user's edits when saving
					// throws.
					e.Cancel = true;
				}
			}

			base.OnClosing(e);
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
			Core.Controls.GroupPanel namePanel = new Core.Controls.GroupPanel();
			Label instructions = new System.Windows.Forms.Label();
			Core.Controls.GroupPanel notesPanel = new Core.Controls.GroupPanel();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EditRunNameAndNotesForm));
			this._name = new System.Windows.Forms.TextBox();
			this._notes = new System.Windows.Forms.TextBox();
			namePanel.SuspendLayout();
			notesPanel.SuspendLayout();
			SuspendLayout();
			// 
			// namePanel
			// 
			namePanel.BackColor = System.Drawing.Color.White;
			namePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			namePanel.CausesValidation = false;
			namePanel.Controls.Add(this._name);
			namePanel.Controls.Add(instructions);
			namePanel.ForeColor = System.Drawing.Color.Black;
			namePanel.HeaderText = "Enter a Name for this Run";
			namePanel.Location = new System.Drawing.Point(12, 12);
			namePanel.Name = "namePanel";
			namePanel.Size = new System.Drawing.Size(600, 79);
			namePanel.TabIndex = 0;
			// 
			// _name
			// 
			this._name.BackColor = System.Drawing.Color.White;
			this._name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._name.CausesValidation = false;
			this._name.ForeColor = System.Drawing.Color.Black;
			this._name.Location = new System.Drawing.Point(6, 31);
			this._name.Name = "_name";
			this._name.Size = new System.Drawing.Size(586, 23);
			this._name.TabIndex = 0;
			// 
			// instructions
			// 
			instructions.BackColor = System.Drawing.Color.Transparent;
			instructions.CausesValidation = false;
			instructions.ForeColor = System.Drawing.Color.Red;
			instructions.Location = new System.Drawing.Point(6, 58);
			instructions.Name = "instructions";
			instructions.Size = new System.Drawing.Size(586, 15);
			instructions.TabIndex = 1;
			instructions.Text = "You may enter a name for this run. If left empty, the run will be named based on the time of day it happened.";
			// 
			// notesPanel
			// 
			notesPanel.BackColor = System.Drawing.Color.White;
			notesPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			notesPanel.CausesValidation = false;
			notesPanel.Controls.Add(this._notes);
			notesPanel.ForeColor = System.Drawing.Color.Black;
			notesPanel.HeaderText = "Notes About this Run";
			notesPanel.Location = new System.Drawing.Point(12, 97);
			notesPanel.Name = "notesPanel";
			notesPanel.Size = new System.Drawing.Size(600, 135);
			notesPanel.TabIndex = 1;
			// 
			// _notes
			// 
			this._notes.AcceptsReturn = true;
			this._notes.BackColor = System.Drawing.Color.White;
			this._notes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._notes.CausesValidation = false;
			this._notes.ForeColor = System.Drawing.Color.Black;
			this._notes.Location = new System.Drawing.Point(6, 31);
			this._notes.Multiline = true;
			this._notes.Name = "_notes";
			this._notes.Size = new System.Drawing.Size(586, 94);
			this._notes.TabIndex = 0;
			//
			// EditRunNameAndNotesForm
			//
			ClientSize = new System.Drawing.Size(624, 287);
			Controls.Add(notesPanel);
			Controls.Add(namePanel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Name = "EditRunNameAndNotesForm";
			ShowIcon = true;
			Text = "Edit Run Information";
			namePanel.ResumeLayout(false);
			namePanel.PerformLayout();
			notesPanel.ResumeLayout(false);
			notesPanel.PerformLayout();
			ResumeLayout(false);
		}
	}
}
