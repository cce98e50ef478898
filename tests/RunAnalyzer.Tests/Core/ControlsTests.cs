/*
 * Exercises three WinForms controls, using test subclasses that expose protected event raisers:
 * MouseDragDrop following mouse moves over a panel, a WebLinkLabel click with the browser turned
 * off, and the designer serialization rule for TabStrip.TabWidth.
 */
using System.ComponentModel;
using Core.Controls;
using Core.DragDrop;
using Core.Drawing;

namespace RunAnalyzer.Tests.CoreTests
{
    public class ControlsTests
    {
        private class TestPanel : Panel
        {
            /// <summary>
            /// Raises a mouse move with the left button held, with no real input needed.
            /// </summary>
            public void MoveMouse(int x, int y) => OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
        }

        private class TestLinkLabel : WebLinkLabel
        {
            /// <summary>
            /// A null link is enough to raise LinkClicked.
            /// </summary>
            public void ClickLink() => OnLinkClicked(new LinkLabelLinkClickedEventArgs(null));
        }

        [Fact]
        public void MouseDragMovesTheImageAndReportsHotTracking()
        {
            using var form = new Form();
            var panel = new TestPanel { Size = new(100, 100) };
            form.Controls.Add(panel);
            var tracked = new List<string>();

            using var drag = new MouseDragDrop(panel, new Location(20, 20), new Rectangle(10, 10, 20, 20),
                hotTrackingCallback: (operation, location) => tracked.Add(location.ToString()));
            panel.MoveMouse(50, 40);
            // Kept inside the control: the 20-pixel image cannot start past 80.
            panel.MoveMouse(95, 40);

            // Hot tracking reports the raw mouse positions, not the kept-inside ones.
            Assert.Equal(new[] { "50,40", "95,40" }, tracked);
            // The image starts 10 pixels up and left of the mouse, as (10,10) does from (20,20);
            // at (95,40) its left edge would be 85, but 100 minus the 20-pixel width caps it at
            // 80, giving (80,30).
            Assert.Equal(new Point(80, 30), drag.DragImageLocation);
        }

        [Fact]
        public void LinkClickedReachesHandlersWithoutTheBrowser()
        {
            using var label = new TestLinkLabel { AutoLaunchBrowser = false, Url = "example.com" };
            var clicks = 0;
            label.LinkClicked += (sender, e) => clicks++;

            label.ClickLink();

            Assert.Equal(1, clicks);
            Assert.Equal(new Uri("http://example.com"), label.GetUri());
        }

        [Fact]
        public void TabStripDesignerKeepsATabWidthOtherThanItsInitialOne()
        {
            using var strip = new TabStrip();
            var tabWidth = TypeDescriptor.GetProperties(strip)["TabWidth"];
            // While TabWidth keeps its initial value the designer does not write it out; any other
            // value makes ShouldSerializeValue true.
            Assert.False(tabWidth.ShouldSerializeValue(strip));

            strip.TabWidth = 100;
            Assert.True(tabWidth.ShouldSerializeValue(strip));
        }
    }
}
