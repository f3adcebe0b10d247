/*
 * Draws and fills rounded rectangles on the Graphics given to the constructor. Each call builds
 * one closed GraphicsPath of four corner arcs and disposes it after drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Torlafen.MapControl
{
    /// <summary>
    /// Rounded rectangles on a Graphics, as the frame renderers draw the caption frames.
    /// </summary>
    public class ExtendedGraphics
    {
        private readonly Graphics mGraphics;

        public ExtendedGraphics(Graphics graphics)
        {
            mGraphics = graphics;
        }

        public void FillRoundRectangle(Brush brush, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath path = RoundRectangle(x, y, width, height, radius))
                mGraphics.FillPath(brush, path);
        }

        public void DrawRoundRectangle(Pen pen, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath path = RoundRectangle(x, y, width, height, radius))
                mGraphics.DrawPath(pen, path);
        }

        private static GraphicsPath RoundRectangle(float x, float y, float width, float height, float radius)
        {
            // Each corner arc sits in a square of twice the radius. For x=0, y=0, width 100,
            // height 40 and radius 5, the squares start at (0,0), (90,0), (90,30) and (0,30), each
            // 10 by 10.
            float d = 2 * radius;
            GraphicsPath path = new GraphicsPath();
            // The arcs go clockwise from the top-left, so CloseFigure only has to join the last
            // arc back to the first.
            path.AddArc(x, y, d, d, 180, 90);
            path.AddArc(x + width - d, y, d, d, 270, 90);
            path.AddArc(x + width - d, y + height - d, d, d, 0, 90);
            path.AddArc(x, y + height - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
