// Stand-in for Syncfusion.Pdf in this build: graphics, fonts, brushes, pens and text elements.
// Drawing calls are recorded and replayed onto PdfSharpCore pages when the document is saved,
// so page numbers and the page count are known by then.
using System;
using System.Collections.Generic;
using System.Linq;
using PdfSharpCore.Drawing;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    /// <summary>
    /// Where a recorded drawing is replayed: the PdfSharpCore graphics of one output page, the
    /// origin of the drawing surface on it, and that page's number and the document's page count.
    /// </summary>
    internal sealed class PdfCanvas
    {
        internal XGraphics Graphics;
        internal double X;
        internal double Y;
        internal int PageNumber;
        internal int PageCount;
    }

    public class PdfGraphics
    {
        internal readonly List<Action<PdfCanvas>> Operations = new List<Action<PdfCanvas>>();

        internal PdfGraphics(SizeF clientSize)
        {
            ClientSize = clientSize;
        }

        public SizeF ClientSize { get; }

        public void DrawRectangle(PdfBrush brush, RectangleF rectangle)
        {
            Operations.Add(c => c.Graphics.DrawRectangle(brush.XBrush, c.X + rectangle.Left, c.Y + rectangle.Top, rectangle.Width, rectangle.Height));
        }

        /// <summary>
        /// The point is the top left of the text; each "\n" starts a new line below.
        /// </summary>
        public void DrawString(string s, PdfFont font, PdfBrush brush, PointF point)
        {
            Operations.Add(c => DrawLines(c, s, font, brush, point.X, point.Y));
        }

        internal static void DrawLines(PdfCanvas c, string s, PdfFont font, PdfBrush brush, float x, float y)
        {
            string[] lines = s.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                c.Graphics.DrawString(lines[i], font.XFont, brush.XBrush, new XRect(c.X + x, c.Y + y + i * font.LineHeight, 0, 0), XStringFormats.TopLeft);
            }
        }
    }

    public enum PdfFontFamily
    {
        Helvetica
    }

    public abstract class PdfFont
    {
        static readonly XGraphics measureContext = XGraphics.CreateMeasureContext(new XSize(595, 842), XGraphicsUnit.Point, XPageDirection.Downwards);

        internal readonly XFont XFont;

        internal PdfFont(string familyName, float size)
        {
            XFont = new XFont(familyName, size);
        }

        internal float LineHeight => (float)XFont.GetHeight();

        public SizeF MeasureString(string text)
        {
            string[] lines = text.Split('\n');
            return new SizeF((float)lines.Max(l => measureContext.MeasureString(l, XFont).Width), lines.Length * LineHeight);
        }
    }

    /// <summary>
    /// Helvetica is drawn with DejaVu Sans (Debian's fonts-dejavu-core), which PdfSharpCore's own
    /// font resolver finds among the installed fonts and embeds in the file. Without it, that
    /// resolver takes the first installed font; with no font installed it throws.
    /// </summary>
    public class PdfStandardFont : PdfFont
    {
        public PdfStandardFont(PdfFontFamily fontFamily, float size)
            : base("DejaVu Sans", size)
        {
        }
    }

    public struct PdfColor
    {
        internal readonly XColor XColor;

        public PdfColor(byte red, byte green, byte blue)
        {
            XColor = XColor.FromArgb(red, green, blue);
        }

        public PdfColor(Color color)
            : this(color.R, color.G, color.B)
        {
        }

        public static implicit operator PdfColor(Color color)
        {
            return new PdfColor(color);
        }
    }

    public abstract class PdfBrush
    {
        internal abstract XBrush XBrush { get; }
    }

    public class PdfSolidBrush : PdfBrush
    {
        readonly XSolidBrush brush;

        public PdfSolidBrush(PdfColor color)
        {
            brush = new XSolidBrush(color.XColor);
        }

        internal override XBrush XBrush => brush;
    }

    public static class PdfBrushes
    {
        public static PdfBrush White => new PdfSolidBrush(new PdfColor(255, 255, 255));
        public static PdfBrush Black => new PdfSolidBrush(new PdfColor(0, 0, 0));
        public static PdfBrush DarkGray => new PdfSolidBrush(new PdfColor(169, 169, 169));
    }

    /// <summary>
    /// Nothing in this stand-in strokes lines (the light table draws no cell borders), so a pen
    /// only carries its colour.
    /// </summary>
    public class PdfPen
    {
        public PdfColor Color { get; set; }
    }

    public static class PdfPens
    {
        public static PdfPen Transparent => new PdfPen();
    }

    public class PdfTextElement
    {
        readonly string text;
        readonly PdfFont font;

        public PdfTextElement(string text, PdfFont font)
        {
            this.text = text;
            this.font = font;
        }

        public PdfBrush Brush { get; set; } = PdfBrushes.Black;

        public void Draw(PdfPage page, PointF location)
        {
            page.Graphics.DrawString(text, font, Brush, location);
        }
    }

    public enum PdfTextAlignment
    {
        Center
    }

    public enum PdfVerticalAlignment
    {
        Middle
    }

    public class PdfStringFormat
    {
        public PdfTextAlignment Alignment { get; set; }
        public PdfVerticalAlignment LineAlignment { get; set; }

        internal XStringFormat XFormat => new XStringFormat
        {
            Alignment = Alignment == PdfTextAlignment.Center ? XStringAlignment.Center : XStringAlignment.Near,
            LineAlignment = LineAlignment == PdfVerticalAlignment.Middle ? XLineAlignment.Center : XLineAlignment.Near
        };
    }
}
