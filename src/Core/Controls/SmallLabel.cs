/*
 * Gradient label with black text, a gray fill and the small font.
 */
using System.Drawing;

namespace Core.Controls
{
   public class SmallLabel : FancyLabelBase
   {
      public SmallLabel() : base(Color.Black, Color.LightGray, Color.DarkGray, false)
      {
      }
   }
}
