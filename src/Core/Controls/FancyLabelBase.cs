/*
 * Base for labels with a fixed look: transparent, borderless, centered text, a shared Verdana font
 * and a vertical gradient background. The constructor sets the underlying Label properties through
 * base once. The public overrides then return those fixed values and discard assignments, so
 * neither the designer nor callers can change the appearance. Subclasses choose only the text
 * color, the two gradient colors and the font size.
 */
using Core.Extensions;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Core.Controls
{
   public class FancyLabelBase : Label
   {
      #region Hiders

      /// <summary>
      /// Each hider keeps its property out of the designer and serialization and ignores
      /// assignments. The value set by the constructor therefore stays in force.
      /// </summary>
      [DefaultValue(true),
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public new bool AutoEllipsis
      {
         get => base.AutoEllipsis;
         set { }
      }

      [DefaultValue(typeof(Color), "Transparent"),
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override Color BackColor
      {
         get => Color.Transparent;
         set { }
      }

      [DefaultValue(typeof(BorderStyle), "None"),
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override BorderStyle BorderStyle
      {
         get => BorderStyle.None;
         set { }
      }

      [DefaultValue(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public new bool CausesValidation
      {
         get => base.CausesValidation;
         set { }
      }

      [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override Font Font
      {
         // The font is not stored per instance. Every label shares one of two static pixel-sized
         // fonts, chosen by UseLargeFont.
         get => (UseLargeFont ? SharedFontLarge : SharedFontSmall);
         set { }
      }

      [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override Color ForeColor
      {
         // Only the constructor's foreColor reaches base.ForeColor, because the setter below
         // discards every value.
         get => base.ForeColor;
         set { }
      }

      [DefaultValue(typeof(ContentAlignment), "MiddleCenter"),
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override ContentAlignment TextAlign
      {
         get => ContentAlignment.MiddleCenter;
         set { }
      }

      [DefaultValue(true),
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public new bool UseCompatibleTextRendering
      {
         get => base.UseCompatibleTextRendering;
         set { }
      }

      #endregion

      public static readonly Font SharedFontLarge = new("Verdana", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
      public static readonly Font SharedFontSmall = new("Verdana", 11F, FontStyle.Regular, GraphicsUnit.Pixel);

      /// <summary>
      /// Assigns through base because the public setters discard values. The gradient colors and
      /// font choice are fixed for the control's lifetime.
      /// </summary>
      public FancyLabelBase(Color foreColor, Color backFillStart, Color backFillStop, bool useLargeFont)
         => (base.AutoEllipsis, base.BackColor, base.BorderStyle, base.CausesValidation, base.ForeColor, base.TextAlign, base.UseCompatibleTextRendering, BackFillStart, BackFillStop, UseLargeFont) = (true, Color.Transparent, BorderStyle.None, false, foreColor, ContentAlignment.MiddleCenter, true, backFillStart, backFillStop, useLargeFont);

      private Color BackFillStart { get; }
      private Color BackFillStop { get; }
      private bool UseLargeFont { get; }

      protected override void OnPaintBackground(PaintEventArgs e)
      {
         // Paints a top-to-bottom gradient from BackFillStart to BackFillStop over the whole
         // client area, in place of a solid back color. The brush is disposed after each paint.
         var rc = ClientRectangle;
         using var fill = new LinearGradientBrush(rc, BackFillStart, BackFillStop, LinearGradientMode.Vertical);
         e.Graphics.FillRectangle(fill, rc);
      }
   }
}
