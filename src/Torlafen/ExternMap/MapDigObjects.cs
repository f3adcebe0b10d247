/*
 * Holds the in-memory model of the overlay: longitude/latitude points and rectangles, one abstract
 * object type with a subclass per shape, and the layers. Each subclass sets its Type in its
 * constructor and supplies Bounds, which the loader uses to compute the map extent and to pick the
 * objects to draw. Points and rectangles are mutable reference types, so a rectangle handed out as
 * Bounds can be the very instance the object stores.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Torlafen.ExternMap
{
    /// <summary>A point of the digital map: X is the longitude, Y the latitude.</summary>
    public class PointD
    {
        /// <summary>
        /// Longitude.
        /// </summary>
        public double X;
        /// <summary>
        /// Latitude.
        /// </summary>
        public double Y;

        public PointD()
        {
        }

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>A longitude/latitude rectangle: upper left and lower right corners.</summary>
    public class RectangleD
    {
        /// <summary>
        /// The upper corner has the larger latitude, so for a well-formed rectangle
        /// LeftUperCorner.Y is at least RightDownCorner.Y.
        /// </summary>
        public PointD LeftUperCorner = new PointD();
        public PointD RightDownCorner = new PointD();

        /// <summary>True when the two rectangles share any point.</summary>
        public bool IntersectsWith(RectangleD r)
        {
            // Y comparisons are reversed relative to X because latitude decreases downward. For
            // example, (10,55)-(12,54) and (12,56)-(14,55) share the corner (12,55), so the method
            // returns true.
            return LeftUperCorner.X <= r.RightDownCorner.X && r.LeftUperCorner.X <= RightDownCorner.X
                && RightDownCorner.Y <= r.LeftUperCorner.Y && r.RightDownCorner.Y <= LeftUperCorner.Y;
        }
    }

    public enum MapDigObjectTypes
    {
        Line,
        Circle,
        Elipse,
        PolyLine,
        Arc,
        TextObject,
    }

    /// <summary>One drawn object of a layer of the digital map.</summary>
    public abstract class MapDigObject
    {
        public int ID;
        public int LayerID;
        /// <summary>
        /// Set by each subclass constructor, so it always matches the concrete class.
        /// </summary>
        public MapDigObjectTypes Type;
        public Color Color = Color.Black;
        public float Width = 1;
        public DashStyle LineType = DashStyle.Solid;
        /// <summary>Least zoom at which the object is shown.</summary>
        public int MinZoom;

        /// <summary>The rectangle that holds the object.</summary>
        public abstract RectangleD Bounds { get; }

        /// <summary>
        /// Grows a rectangle from the first point outward. For example, points (10,54) and (12,55)
        /// give upper-left (10,55) and lower-right (12,54). With no points the result is an empty
        /// rectangle at (0,0), which still counts as intersecting any rectangle that covers that
        /// point.
        /// </summary>
        protected static RectangleD BoundsOf(IEnumerable<PointD> points)
        {
            RectangleD r = null;
            foreach (PointD p in points)
            {
                if (r == null)
                {
                    r = new RectangleD();
                    r.LeftUperCorner = new PointD(p.X, p.Y);
                    r.RightDownCorner = new PointD(p.X, p.Y);
                    continue;
                }
                if (p.X < r.LeftUperCorner.X) r.LeftUperCorner.X = p.X;
                if (p.X > r.RightDownCorner.X) r.RightDownCorner.X = p.X;
                if (p.Y > r.LeftUperCorner.Y) r.LeftUperCorner.Y = p.Y;
                if (p.Y < r.RightDownCorner.Y) r.RightDownCorner.Y = p.Y;
            }
            return r ?? new RectangleD();
        }
    }

    public class LineDigObject : MapDigObject
    {
        public PointD Start = new PointD();
        public PointD Stop = new PointD();

        public LineDigObject()
        {
            Type = MapDigObjectTypes.Line;
        }

        /// <summary>
        /// A fresh rectangle is built on every call, so changing it does not move the line.
        /// </summary>
        public override RectangleD Bounds { get { return BoundsOf(new[] { Start, Stop }); } }
    }

    public class PolyLineDigObject : MapDigObject
    {
        public List<PointD> Points = new List<PointD>();

        public PolyLineDigObject()
        {
            Type = MapDigObjectTypes.PolyLine;
        }

        /// <summary>
        /// Recomputed from Points on each call, so points added later are taken into account.
        /// </summary>
        public override RectangleD Bounds { get { return BoundsOf(Points); } }
    }

    /// <summary>Objects placed in a rectangle (ellipse, circle, arc, text).</summary>
    public class RectDigObject : MapDigObject
    {
        public RectangleD Rect = new RectangleD();

        /// <summary>
        /// Returns Rect itself, not a copy, so anything that changes the returned corners moves the
        /// object.
        /// </summary>
        public override RectangleD Bounds { get { return Rect; } }
    }

    public class EllipseDigObject : RectDigObject
    {
        public EllipseDigObject()
        {
            Type = MapDigObjectTypes.Elipse;
        }
    }

    public class CircleDigObject : RectDigObject
    {
        public CircleDigObject()
        {
            Type = MapDigObjectTypes.Circle;
        }
    }

    public class ArcDigObject : RectDigObject
    {
        /// <summary>
        /// Angles are in the units of the file's start and sweep attributes; the loader leaves them
        /// at 0 when those are absent.
        /// </summary>
        public float StartAngle;
        public float SweepAngle;

        public ArcDigObject()
        {
            Type = MapDigObjectTypes.Arc;
        }
    }

    public class TextDigObject : RectDigObject
    {
        public string Text = "";

        public TextDigObject()
        {
            Type = MapDigObjectTypes.TextObject;
        }
    }

    /// <summary>A layer of the digital map; the map panels switch layers on and off.</summary>
    public class MapDigLayer
    {
        public int ID;
        public string Name = "";
        public bool Visible = true;

        public MapDigLayer()
        {
        }

        /// <summary>
        /// Copies the fields, so Visible can be switched on the copy without changing the source
        /// layer.
        /// </summary>
        public MapDigLayer(MapDigLayer layer)
        {
            ID = layer.ID;
            Name = layer.Name;
            Visible = layer.Visible;
        }
    }
}
