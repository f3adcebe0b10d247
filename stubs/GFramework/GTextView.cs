// Stands in for GFramework: a GDI+ device context, a paint context over it, and a text view that lays
// out the text its markup formats in its bounds and paints it: <p> (wrap='none' keeps its lines
// unbroken), <br/>, <b>, <i>, <u>, <font color='...'> and the character entities; other tags are dropped.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;

namespace GFramework
{
    public enum ParagraphAlign { Left = 0, Center = 1, Right = 2, Justify = 3 }

    /// <summary>Draws on whatever Graphics is attached at the time.</summary>
    public class GGdiPlusDeviceContext
    {
        internal Graphics Graphics { get; private set; }
        public void Attach(Graphics graphics) { Graphics = graphics; }
        public void Detach() { Graphics = null; }
    }
}

namespace GFramework.View
{
    public class GPaintContext : IDisposable
    {
        public GPaintContext(GGdiPlusDeviceContext device) { Device = device; }
        internal GGdiPlusDeviceContext Device { get; }
        internal Graphics Graphics { get { return Device.Graphics; } }
        public void Dispose() { }
    }
}

namespace GFramework.View.Text
{
    using GFramework.View;

    public class GTextView
    {
        private string mText = "";

        public string Text { get { return mText; } set { mText = value ?? ""; } }
        private static readonly Font Font = SystemFonts.DefaultFont;
        private static readonly Dictionary<FontStyle, Font> Fonts = new Dictionary<FontStyle, Font>();
        private static readonly Regex Tag = new Regex(@"<(/?)(\w+)([^>]*)>");
        private static readonly Regex ColorAttr = new Regex(@"color\s*=\s*['""]?([^'""\s>]+)", RegexOptions.IgnoreCase);
        private static readonly Regex Word = new Regex(@"\S+\s*|\s+"), Whole = new Regex(".+");
        public RectangleF Bounds { get; private set; }

        public void SetBounds(RectangleF bounds) { Bounds = bounds; }
        public void SetBounds(Rectangle bounds) { SetBounds((RectangleF)bounds); }
        /// <summary>The text is laid out anew on every measuring and painting, so nothing is kept to drop.</summary>
        public void InvalidateLayout() { }

        /// <summary>A piece of the formatted text in one style, placed on its line.</summary>
        private class Piece
        {
            public string Text;
            public Font Font;
            public Color Color;
            public bool NoWrap;
            public bool LineBreak;
            public PointF At;
            public SizeF Size;
        }

        /// <summary>The formatted text's pieces in order; a line break is a piece of its own.</summary>
        private List<Piece> Parse()
        {
            var pieces = new List<Piece>();
            var colors = new Stack<Color>();
            colors.Push(SystemColors.ControlText);
            FontStyle style = FontStyle.Regular;
            bool noWrap = false;
            int pos = 0;
            Action<string> add = s =>
            {
                string[] lines = WebUtility.HtmlDecode(s).Replace("\r", "").Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0) pieces.Add(new Piece { LineBreak = true });
                    if (lines[i].Length > 0) pieces.Add(new Piece { Text = lines[i], Font = StyleFont(style), Color = colors.Peek(), NoWrap = noWrap });
                }
            };
            foreach (Match m in Tag.Matches(mText))
            {
                add(mText.Substring(pos, m.Index - pos));
                pos = m.Index + m.Length;
                bool close = m.Groups[1].Value == "/";
                string attrs = m.Groups[3].Value;
                switch (m.Groups[2].Value.ToLowerInvariant())
                {
                    case "b": style = close ? style & ~FontStyle.Bold : style | FontStyle.Bold; break;
                    case "i": style = close ? style & ~FontStyle.Italic : style | FontStyle.Italic; break;
                    case "u": style = close ? style & ~FontStyle.Underline : style | FontStyle.Underline; break;
                    case "br": pieces.Add(new Piece { LineBreak = true }); break;
                    case "p":
                        if (pieces.Count > 0) pieces.Add(new Piece { LineBreak = true });
                        noWrap = !close && Regex.IsMatch(attrs, @"wrap\s*=\s*['""]?none", RegexOptions.IgnoreCase);
                        break;
                    case "font":
                        if (close) { if (colors.Count > 1) colors.Pop(); break; }
                        Match c = ColorAttr.Match(attrs);
                        Color color = colors.Peek();
                        if (c.Success)
                        {
                            try { color = ColorTranslator.FromHtml(c.Groups[1].Value); }
                            catch (Exception) { }
                        }
                        colors.Push(color);
                        break;
                }
            }
            add(mText.Substring(pos));
            return pieces;
        }

        private static Font StyleFont(FontStyle style)
        {
            lock (Fonts)
            {
                Font f;
                if (!Fonts.TryGetValue(style, out f)) Fonts[style] = f = style == FontStyle.Regular ? Font : new Font(Font, style);
                return f;
            }
        }

        /// <summary>Places the pieces in lines no wider than width (a no-wrap paragraph's lines aside),
        /// breaking at spaces; the size the text takes.</summary>
        private List<Piece> Layout(Graphics g, float width, out SizeF size)
        {
            var placed = new List<Piece>();
            float x = 0, y = 0, lineHeight = 0, right = 0, bottom = 0;
            using (var format = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                foreach (Piece p in Parse())
                {
                    if (p.LineBreak)
                    {
                        y += lineHeight > 0 ? lineHeight : Font.GetHeight(g);
                        x = lineHeight = 0;
                        continue;
                    }
                    foreach (Match w in (p.NoWrap ? Whole : Word).Matches(p.Text))
                    {
                        SizeF s = g.MeasureString(w.Value, p.Font, PointF.Empty, format);
                        if (!p.NoWrap && x > 0 && x + s.Width > width && w.Value.Trim().Length > 0)
                        {
                            y += lineHeight;
                            x = lineHeight = 0;
                        }
                        placed.Add(new Piece { Text = w.Value, Font = p.Font, Color = p.Color, At = new PointF(x, y), Size = s });
                        x += s.Width;
                        lineHeight = Math.Max(lineHeight, p.Font.GetHeight(g));
                        right = Math.Max(right, x);
                        bottom = Math.Max(bottom, y + lineHeight);
                    }
                }
            }
            size = new SizeF(right, bottom);
            return placed;
        }

        /// <summary>Size of the text wrapped to the bounds' width (or to the given width when it is set).</summary>
        public SizeF GetPreferredSize(GGdiPlusDeviceContext device, SizeF proposed)
        {
            float width = proposed.Width > 0 ? proposed.Width : Bounds.Width > 0 ? Bounds.Width : float.MaxValue;
            SizeF size;
            if (device.Graphics != null) { Layout(device.Graphics, width, out size); return size; }
            using (var bmp = new Bitmap(1, 1)) using (Graphics g = Graphics.FromImage(bmp))
                Layout(g, width, out size);
            return size;
        }

        public void Paint(GPaintContext context)
        {
            Graphics g = context.Graphics;
            if (g == null || mText.Length == 0) return;
            SizeF size;
            List<Piece> pieces = Layout(g, Bounds.Width, out size);
            using (var format = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                Region clip = g.Clip;
                g.SetClip(Bounds, System.Drawing.Drawing2D.CombineMode.Intersect);
                foreach (Piece p in pieces)
                    using (var b = new SolidBrush(p.Color))
                        g.DrawString(p.Text, p.Font, b, Bounds.X + p.At.X, Bounds.Y + p.At.Y, format);
                g.Clip = clip;
            }
        }
    }
}
