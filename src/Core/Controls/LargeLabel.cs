/*
 * Gradient label with white text, a blue fill and the large font.
 */
using System.Drawing;

namespace Core.Controls
{
   public class LargeLabel : FancyLabelBase
   {
      public LargeLabel() : base(Color.White, Color.FromArgb(89, 135, 214), Color.FromArgb(4, 57, 148), true)
      {
      }
   }
}
