/*
 * Draws a centered row of tab captions on a small gradient label and tracks one active tab, chosen
 * by left click or by setting ActiveTab. Tabs supplies the captions; each tab is TabWidth wide,
 * starts from TabLeft, and inactive tabs sit EdgeOffset pixels lower. At run time, AutoControls
 * names sibling controls in the parent, matched by index to tabs. Changing the active tab shows
 * only the matching control, focuses it if it is a tab stop, and raises ActiveTabChanged.
 */
using Core.Extensions;
using Core.Patterns;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Core.Controls
{
   public class TabStrip : SmallLabel
   {
      /// <summary>
      /// One shared format for every strip: captions are centered both ways and trimmed with an
      /// ellipsis at a word boundary.
      /// </summary>
      static TabStrip() => Format = new StringFormat(StringFormat.GenericTypographic) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisWord };

      private int _activeTab = -1;
      private int _edgeOffset = 4;
      private int _tabWidth = 150;

      public TabStrip() : base()
      {
         // Starts two tabs wide (300 pixels at the default TabWidth of 150) and 30 pixels high,
         // and that size also becomes the minimum size.
         base.Size = new(TabWidth * 2, 30);
         // ReSharper disable once VirtualMemberCallInConstructor
         MinimumSize = base.Size;
      }

      [DefaultValue(-1), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public int ActiveTab
      {
         get => _activeTab;
         set
         {
            // Clamped to -1..TabCount - 1; -1 means no tab is active.
            var tabRange = new CorrectedRange<int>(-1, TabCount - 1, value);
            // Only a real change of the clamped value updates auto controls, raises the event and
            // repaints. For example, setting 7 with three tabs clamps to 2.
            if (Utility.SetValue(ref _activeTab, tabRange.Value))
            {
               if (Constants.IsRunMode)
               {
                  // Auto controls are looked up through Parent.Controls, so they are switched only
                  // once the strip has a parent.
                  if (Parent is not null && AutoControls.IsValid())
                  {
                     AutoControls.Enum((name, index) =>
                     {
                        var ctl = GetAutoControl(name);
                        if (index == _activeTab)
                        {
                           ctl.Visible = true;
                           if (ctl.TabStop)
                              ctl.Focus();
                        }
                        else
                           ctl.Visible = false;
                     });
                  }
                  ActiveTabChanged?.Invoke(this);
               }
               Refresh();
            }
         }
      }

      public event Action<TabStrip>? ActiveTabChanged;

      public string[]? AutoControls { get; set; }

      [DefaultValue(false),
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override bool AutoSize
      {
         get => false;
         set { }
      }

      [DefaultValue(4)]
      public int EdgeOffset
      {
         get => _edgeOffset;
         set
         {
            // Kept within 2..8. The value is both the drop of inactive tabs and the size of each
            // tab's cut corners.
            var edgeRange = new CorrectedRange<int>(2, 8, value);
            if (Utility.SetValue(ref _edgeOffset, edgeRange.Value))
            {
               Refresh();
            }
         }
      }



      public Control? GetAutoControl(string name)
      {
         // Finds name in AutoControls and returns the parent's control at that index. The callback
         // returns false after a match, and the result stays null when no name matches.
         Control? result = null;
         AutoControls.Enum((testName, index) =>
         {
            if (testName == name)
            {
               result = Parent.Controls[AutoControls[index]];
            }
            return result is null;
         });
         return result;
      }

      /// <summary>
      /// Tab i starts at TabLeft + i * TabWidth. The active tab starts at y 0 and the others at
      /// EdgeOffset; for example, TabLeft 25 and width 150 put tab 1 at x 175.
      /// </summary>
      private Rectangle GetTabArea(int index) => new(TabLeft + (index * TabWidth), index == ActiveTab ? 0 : EdgeOffset, TabWidth, Height);

      public static StringFormat Format { get; }
      protected override void OnMouseClick(MouseEventArgs e)
      {
         if (e.Button == MouseButtons.Left)
         {
            // Hit-testing uses the same rectangles as painting. A click outside every tab leaves
            // ActiveTab unchanged.
            for (var ndx = 0; ndx < TabCount; ndx++)
            {
               if (GetTabArea(ndx).Contains(e.Location))
               {
                  ActiveTab = ndx;
                  break;
               }
            }
         }
         base.OnMouseClick(e);
      }

      protected override void OnPaintBackground(PaintEventArgs e)
      {
         // The base gradient is painted first, and the tab outlines and captions are drawn over
         // it.
         base.OnPaintBackground(e);
         if (TabCount > 0)
         {
            var g = e.Graphics;
            var rc = ClientRectangle;
            Tabs.Enum((name, index) =>
            {
               var rcTab = GetTabArea((int)index);
               // Tab outline with both top corners cut diagonally by EdgeOffset; the bottom edge
               // is left open.
               Point[] points =
               [
                  new Point(rcTab.Left, rcTab.Bottom),
                     new Point(rcTab.Left, rcTab.Top + EdgeOffset),
                     new Point(rcTab.Left + EdgeOffset, rcTab.Top),
                     new Point(rcTab.Left + TabWidth - EdgeOffset, rcTab.Top),
                     new Point(rcTab.Left + TabWidth, rcTab.Top + EdgeOffset),
                     new Point(rcTab.Left + TabWidth, rcTab.Bottom),
               ];
               g.DrawLines(Pens.Black, points);
               g.DrawString(name, index == ActiveTab ? SharedFontLarge : SharedFontSmall, Brushes.Black, rcTab, Format);
            });
            // The bottom line is drawn only on either side of the active tab, so that tab looks
            // open toward the area below.
            if (ActiveTab != -1)
            {
               var rcTab = GetTabArea(ActiveTab);
               g.DrawLine(Pens.Black, 0, rc.Bottom - 1, rcTab.Left, rc.Bottom - 1);
               g.DrawLine(Pens.Black, rcTab.Right, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
            }
         }
      }

      protected override void OnSizeChanged(EventArgs e)
      {
         // Only recomputes TabLeft here, with no extra Refresh.
         RecalcLayout(false);
         base.OnSizeChanged(e);
      }

      private void RecalcLayout(bool refresh = true)
      {
         // Derives TabLeft from the client width and the total width of all tabs so the row sits
         // centered.
         TabLeft = ClientRectangle.HalfWidth() - (TabCount * TabWidth).Half();
         if (refresh)
         {
            Refresh();
         }
      }

      public void SetAutoControls(IEnumerable<Control> controls)
      {
         // Names keep the order of controls, so the control at position i belongs to tab i.
         var names = new string[controls.Count()];
         controls.Enum((c, index) => names[index] = c.Name);
         AutoControls = names;
      }

      private int TabLeft { get; set; }

      public string[]? Tabs
      {
         get => _tabs;
         set
         {
            _tabs = value;
            RecalcLayout(false);
            // When the new list no longer contains the active index, the first tab becomes active,
            // or none if the list is empty. This goes through ActiveTab, so auto controls and the
            // event follow.
            if (ActiveTab > TabCount - 1)
            {
               ActiveTab = TabCount > 0 ? 0 : -1;
            }
            Refresh();
         }
      }
      private string[]? _tabs;

      /// <summary>
      /// A null Tabs counts as zero tabs.
      /// </summary>
      private int TabCount => _tabs?.Length ?? 0;

      [DefaultValue(150)]
      public int TabWidth
      {
         get => _tabWidth;
         set
         {
            // Kept within 50..500; a change recenters the row and repaints.
            var widthRange = new CorrectedRange<int>(50, 500, value);
            if (Utility.SetValue(ref _tabWidth, widthRange.Value))
               RecalcLayout(true);
         }
      }

      [Browsable(false),
         DefaultValue(null),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override string? Text
      {
         // Always empty (Mono cannot create a window with a null caption); tab captions come from
         // Tabs, so the label's own text is never drawn.
         get => "";
         set { }
      }
   }
}
