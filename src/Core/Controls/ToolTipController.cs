/*
 * Shows an info tooltip with a fixed title for one owner control, with no delay, animation or
 * fading. The tooltip is hidden whenever the pointer leaves the owner.
 */
using System.Windows.Forms;

namespace Core.Controls
{
   public class ToolTipController
   {
      public ToolTipController(Control owner, string title)
      {
         Owner = owner;
         ToolTip = new ToolTip
         {
            AutomaticDelay = 0,
            ToolTipIcon = ToolTipIcon.Info,
            ToolTipTitle = title,
            UseAnimation = false,
            UseFading = false
         };
         Owner.MouseLeave += (s, e) => Hide();
      }

      public void Hide()
      {
         ToolTip.Hide(Owner);
         // RemoveAll clears every text this ToolTip holds, not only the owner's.
         ToolTip.RemoveAll();
      }

      private Control Owner { get; }

      public void Show(string text)
      {
         if (ToolTip.GetToolTip(Owner) != text)
         {
            ToolTip.Show(text, Owner);
         }
      }

      public ToolTip ToolTip { get; }
   }
}
