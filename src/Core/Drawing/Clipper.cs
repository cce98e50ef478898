/*
 * Applies a clip to a Graphics for a scope and undoes it on dispose. It saves the current clip,
 * then combines a rectangle, path or region with it, intersecting by default. Disposing puts the
 * saved clip back with Replace.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Core.Patterns;

namespace Core.Drawing
{
    public class Clipper : DisposableObject
    {
        private Clipper(Graphics g)
        {
            Graphics = g;
            // Graphics.Clip returns a new Region, so this instance owns it and disposes it after
            // restoring.
            OldRegion = g.Clip;
        }

        public Clipper(Graphics g, Rectangle r, CombineMode combineMode = CombineMode.Intersect) : this(g)
        {
            Graphics.SetClip(r, combineMode);
        }

        public Clipper(Graphics g, GraphicsPath path, CombineMode combineMode = CombineMode.Intersect) : this(g)
        {
            Graphics.SetClip(path, combineMode);
        }

        public Clipper(Graphics g, Region region, CombineMode combineMode = CombineMode.Intersect) : this(g)
        {
            Graphics.SetClip(region, combineMode);
        }

        protected override void OnDisposing()
        {
            // OldRegion is disposed and cleared after restoring, so a second dispose does nothing.
            if (OldRegion != null)
            {
                // Replace makes the clip exactly the saved one again, undoing the combine.
                Graphics.SetClip(OldRegion, CombineMode.Replace);
                OldRegion.Dispose();
                OldRegion = null;
                Graphics = null;
            }
        }

        private Graphics Graphics { get; set; }

        private Region OldRegion { get; set; }
    }
}
