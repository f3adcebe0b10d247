using System;
using System.Drawing;
using System.Drawing.Text;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Label whose text is simple markup (&lt;p&gt;, &lt;b&gt;, &lt;br/&gt;, &lt;font color='...'&gt;). It
    /// draws the text with the tags taken out, line breaks kept, in the first font colour the
    /// markup names (else ForeColor). Plain text put into markup goes through Normalize.
    /// </summary>
    public class GMarkupLabel : Control
    {
        private static readonly Regex LineBreak = new Regex(@"<br\s*/?>|</p>", RegexOptions.IgnoreCase);
        private static readonly Regex Tag = new Regex(@"<[^>]*>");
        private static readonly Regex FontColor = new Regex(@"<font[^>]*color\s*=\s*['""]([^'""]+)['""]", RegexOptions.IgnoreCase);

        private string mMarkup = "";

        public GMarkupLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            RenderingHint = TextRenderingHint.ClearTypeGridFit;
        }

        public TextRenderingHint RenderingHint { get; set; }

        /// <summary>The markup.</summary>
        public override string Text
        {
            get { return mMarkup; }
            set
            {
                mMarkup = value ?? "";
                Invalidate();
            }
        }

        /// <summary>The text as drawn.</summary>
        public string PlainText
        {
            get { return WebUtility.HtmlDecode(Tag.Replace(LineBreak.Replace(mMarkup, "\n"), "")).TrimEnd('\n'); }
        }

        /// <summary>Escapes the characters markup gives a meaning to.</summary>
        public static string Normalize(string text)
        {
            if (String.IsNullOrEmpty(text))
                return "";
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Fits the label in an area of the given size, inside the padding: full width, as high
        /// as the wrapped text with lineSpacing times the line height, at most maxHeight.
        /// </summary>
        public void SetNewSize(Size area, int padding, int maxHeight, double lineSpacing)
        {
            int width = Math.Max(1, area.Width - 2 * padding);
            Size text = TextRenderer.MeasureText(PlainText, Font, new Size(width, 0), TextFormatFlags.WordBreak);
            int lines = Math.Max(1, (int)Math.Round(text.Height / (double)Font.Height));
            int height = (int)Math.Ceiling(lines * Font.Height * lineSpacing);
            Location = new Point(padding, padding);
            Size = new Size(width, Math.Min(maxHeight, height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color color = ForeColor;
            Match m = FontColor.Match(mMarkup);
            if (m.Success)
            {
                try { color = ColorTranslator.FromHtml(m.Groups[1].Value); }
                catch (Exception) { }
            }
            e.Graphics.TextRenderingHint = RenderingHint;
            TextRenderer.DrawText(e.Graphics, PlainText, Font, ClientRectangle, color,
                TextFormatFlags.WordBreak | TextFormatFlags.Left | TextFormatFlags.Top);
        }
    }
}
