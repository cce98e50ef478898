using System.Drawing;
using System.Windows.Forms;

namespace Core.Controls
{
   public partial class GroupPanel
   {
      #region Designer

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this._header = new LargeLabel();
         this.SuspendLayout();
         // 
         // _header
         // 
         this._header.Dock = DockStyle.Top;
         this._header.Location = new Point(0, 0);
         this._header.Name = "_header";
         this._header.Size = new Size(298, 25);
         this._header.TabIndex = 0;
         // 
         // GroupPanel
         // 
         this.BackColor = Color.White;
         this.CausesValidation = false;
         this.Controls.Add(this._header);
         this.ForeColor = Color.Black;
         this.Name = "GroupPanel";
         this.Size = new Size(298, 198);
         this.ResumeLayout(false);
      }

      #endregion

      #endregion
   }
}
