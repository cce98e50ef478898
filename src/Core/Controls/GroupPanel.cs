/*
 * Panel with a gradient header label docked on top and a white-to-light-gray vertical gradient
 * background. HeaderText reads and writes the header label's text.
 */
using Core.Extensions;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Core.Controls
{
   public partial class GroupPanel : Panel
   {
      private LargeLabel _header;

      public GroupPanel()
      {
         this.InitializeComponent();
         // With AllPaintingInWmPaint the background is painted during WM_PAINT instead of a
         // separate erase step, so the gradient below is drawn together with the content.
         SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      }

      [Browsable(false)]
      public LargeLabel Header => _header;

      [Browsable(true)]
      public string HeaderText
      {
         get => _header.Text;
         set => _header.Text = value;
      }

      protected override void OnPaintBackground(PaintEventArgs e)
      {
         var rc = ClientRectangle;
         using var fill = new LinearGradientBrush(rc, Color.White, Color.LightGray, LinearGradientMode.Vertical);
         e.Graphics.FillRectangle(fill, rc);
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
   }
}
